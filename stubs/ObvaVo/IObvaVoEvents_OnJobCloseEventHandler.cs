using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

#pragma warning disable

namespace ObvaVo9 {
    // This stub was generated from a typelibinfo.
    // ComTypes.TYPELIBATTR typelibAttr.guid: 60A9C20E-DE24-420D-B22E-C43286CC9AA6

    [Serializable()]
    public delegate void IObvaVoEvents_OnJobCloseEventHandler();
}
