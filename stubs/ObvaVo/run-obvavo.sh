#!/usr/bin/env bash
# Stand-in for the running ObvaVo program: the add-in checks that ObvaVo runs by looking for a
# process whose name holds PLANSW. This runs a copy of sleep under that name until it is killed.
dir=$(mktemp -d)
cp "$(command -v sleep)" "$dir/PLANSW"
exec "$dir/PLANSW" infinity
