/*
 * Sends clicks on the ObvaVo ribbon tab's buttons to an assigned controller and sets which buttons
 * are enabled from state the caller passes in. The click handlers hold no logic of their own, and
 * the enable methods are called from outside this class. The designer part starts every button
 * except Connect and Unlink disabled, so nothing else is usable until SetRibbonButtons runs.
 */
using Microsoft.Office.Tools.Ribbon;
using TorsaLix.Controllers;
using System.Windows.Forms;

namespace TorsaLix
{
    public partial class SwiftXlRibbon
    {

        /// <summary>
        /// Must be assigned before any button is clicked, since every handler calls it without a
        /// null check.
        /// </summary>
        public SwiftXlRibbonController RibbonController { get; set; }


        /// <summary>
        /// Only the arguments decide the result, not the previous state. Example: not a template,
        /// connected, no token in the cell, with linked data gives the four takeoff buttons, Select
        /// Existing Item and Export enabled, and Continue With, New Section and Go to Page
        /// disabled.
        /// </summary>
        public void SetRibbonButtons (bool isTemplate, bool cellHasToken, bool isConnected, bool hasLinkedData)
        {
            if (!isTemplate)
            {
                ContinueWithButton.Enabled = cellHasToken && isConnected;
                NewSectionButton.Enabled = cellHasToken && isConnected;
                ConnectButton.Enabled = true;
                UnlinkButton.Enabled = true;
                GotoPageButton.Enabled = cellHasToken && isConnected;
                SelectExistingItemButton.Enabled = isConnected;
                exportButton.Enabled = isConnected && hasLinkedData;
                AreaTakeoff.Enabled = isConnected;
                LinearTakeoff.Enabled = isConnected;
                SegmentTakeoff.Enabled = isConnected;
                CountTakeoff.Enabled = isConnected;
            }
            else
            {
                // In a template only the four takeoff buttons stay enabled, whatever the other
                // flags say.
                ConnectButton.Enabled = false;
                UnlinkButton.Enabled = false;
                ContinueWithButton.Enabled = false;
                NewSectionButton.Enabled = false;
                GotoPageButton.Enabled =false;
                SelectExistingItemButton.Enabled =false;
                exportButton.Enabled =false;
                AreaTakeoff.Enabled = true;
                LinearTakeoff.Enabled = true;
                SegmentTakeoff.Enabled = true;
                CountTakeoff.Enabled = true;
            }
        }
        /// <summary>
        /// Also turns off Connect and Unlink, so all eleven buttons stay off until SetRibbonButtons
        /// is called again.
        /// </summary>
        public void DisableButtons()
        {
            ConnectButton.Enabled = false;
            UnlinkButton.Enabled = false;
            AreaTakeoff.Enabled = false;
            LinearTakeoff.Enabled = false;
            SegmentTakeoff.Enabled = false;
            CountTakeoff.Enabled = false;
            ContinueWithButton.Enabled = false;
            NewSectionButton.Enabled = false;
            GotoPageButton.Enabled = false;
            SelectExistingItemButton.Enabled = false;
            exportButton.Enabled = false;
        }
        private void SwiftXLRibbon_Load(object sender, RibbonUIEventArgs e)
        {
        }

        private void connectButton_Click(object sender, RibbonControlEventArgs e)
        {
                RibbonController.Connect();
        }

        private void unlinkButton_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.Unlink();
        }

        private void area_Click(object sender, RibbonControlEventArgs e)
        {
            // Each takeoff button passes its kind as a fixed string: "Area", "Linear", "Segment"
            // or "Count".
            RibbonController.DigitizeObvaVoItem("Area");
        }

        private void linear_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.DigitizeObvaVoItem("Linear");

        }

        private void segment_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.DigitizeObvaVoItem("Segment");

        }

        private void count_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.DigitizeObvaVoItem("Count");

        }

        private void record_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.ContinueWithObvaVoItem();
        }
        private void newSection_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.ContinueWithObvaVoItem();
        }

        private void gotoPage_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.GoToPage();
        }

        private void selectExisting_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.SelectExistingItem();
        }

        private void export_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonController.ExportTemplateToObvavo();
        }


    }
}
