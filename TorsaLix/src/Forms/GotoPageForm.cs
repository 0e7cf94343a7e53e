/*
 * Lists page names for the user to pick from, and exposes the value paired with the chosen name as
 * SelectedPageGuid.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorsaLix.Forms
{
    public partial class GotoPageForm : Form
    {
        private readonly SortedList<string, string> _pages;

        public GotoPageForm(SortedList<string, string> pages)
        {
            _pages = pages;
            InitializeComponent();
            foreach (var page in pages)
            {
                listBoxPages.Items.Add(page.Key);
            }
        }

        public string SelectedPageGuid { get; private set; }

        private void listBoxPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The keys were added to the list in SortedList order, so the list index maps directly
            // to Values at that index.
            SelectedPageGuid = _pages.Values[listBoxPages.SelectedIndex];
        }
    }
}
