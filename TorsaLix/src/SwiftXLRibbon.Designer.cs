namespace TorsaLix
{
    public partial class SwiftXlRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
       
        System.ComponentModel.IContainer components;

        public SwiftXlRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ObvaVo = this.Factory.CreateRibbonTab();
            this.connectionGroup = this.Factory.CreateRibbonGroup();
            this.ConnectButton = this.Factory.CreateRibbonButton();
            this.UnlinkButton = this.Factory.CreateRibbonButton();
            this.takeoffGroup = this.Factory.CreateRibbonGroup();
            this.AreaTakeoff = this.Factory.CreateRibbonButton();
            this.LinearTakeoff = this.Factory.CreateRibbonButton();
            this.SegmentTakeoff = this.Factory.CreateRibbonButton();
            this.CountTakeoff = this.Factory.CreateRibbonButton();
            this.digitizerGroup = this.Factory.CreateRibbonGroup();
            this.ContinueWithButton = this.Factory.CreateRibbonButton();
            this.NewSectionButton = this.Factory.CreateRibbonButton();
            this.utilitiesGroup = this.Factory.CreateRibbonGroup();
            this.GotoPageButton = this.Factory.CreateRibbonButton();
            this.SelectExistingItemButton = this.Factory.CreateRibbonButton();
            this.Export = this.Factory.CreateRibbonGroup();
            this.exportButton = this.Factory.CreateRibbonButton();
            Microsoft.Office.Tools.Ribbon.RibbonTab addInsTab = this.Factory.CreateRibbonTab();
            addInsTab.SuspendLayout();
            this.ObvaVo.SuspendLayout();
            this.connectionGroup.SuspendLayout();
            this.takeoffGroup.SuspendLayout();
            this.digitizerGroup.SuspendLayout();
            this.utilitiesGroup.SuspendLayout();
            this.Export.SuspendLayout();
            this.SuspendLayout();
            // 
            // addInsTab
            // 
            addInsTab.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            addInsTab.Label = "TabAddIns";
            addInsTab.Name = "SwiftXLTab";
            // 
            // ObvaVo
            // 
            this.ObvaVo.Groups.Add(this.connectionGroup);
            this.ObvaVo.Groups.Add(this.takeoffGroup);
            this.ObvaVo.Groups.Add(this.digitizerGroup);
            this.ObvaVo.Groups.Add(this.utilitiesGroup);
            this.ObvaVo.Groups.Add(this.Export);
            this.ObvaVo.Label = "ObvaVo";
            this.ObvaVo.Name = "ObvaVo";
            // 
            // connectionGroup
            // 
            this.connectionGroup.Items.Add(this.ConnectButton);
            this.connectionGroup.Items.Add(this.UnlinkButton);
            this.connectionGroup.Label = "Connection";
            this.connectionGroup.Name = "connectionGroup";
            // 
            // ConnectButton
            // 
            this.ConnectButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ConnectButton.Image = global::TorsaLix.Properties.Resources.OnOffGreen32;
            this.ConnectButton.Label = "Connect";
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.ShowImage = true;
            this.ConnectButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.connectButton_Click);
            // 
            // UnlinkButton
            // 
            this.UnlinkButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.UnlinkButton.Image = global::TorsaLix.Properties.Resources.Link32;
            this.UnlinkButton.Label = "Unlink";
            this.UnlinkButton.Name = "UnlinkButton";
            this.UnlinkButton.ShowImage = true;
            this.UnlinkButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.unlinkButton_Click);
            // 
            // takeoffGroup
            // 
            this.takeoffGroup.Items.Add(this.AreaTakeoff);
            this.takeoffGroup.Items.Add(this.LinearTakeoff);
            this.takeoffGroup.Items.Add(this.SegmentTakeoff);
            this.takeoffGroup.Items.Add(this.CountTakeoff);
            this.takeoffGroup.Label = "Takeoff";
            this.takeoffGroup.Name = "takeoffGroup";
            // 
            // AreaTakeoff
            // 
            this.AreaTakeoff.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.AreaTakeoff.Enabled = false;
            this.AreaTakeoff.Image = global::TorsaLix.Properties.Resources.Area32;
            this.AreaTakeoff.Label = "Area";
            this.AreaTakeoff.Name = "AreaTakeoff";
            this.AreaTakeoff.ShowImage = true;
            this.AreaTakeoff.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.area_Click);
            // 
            // LinearTakeoff
            // 
            this.LinearTakeoff.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.LinearTakeoff.Enabled = false;
            this.LinearTakeoff.Image = global::TorsaLix.Properties.Resources.Linear32;
            this.LinearTakeoff.Label = "Linear";
            this.LinearTakeoff.Name = "LinearTakeoff";
            this.LinearTakeoff.ShowImage = true;
            this.LinearTakeoff.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.linear_Click);
            // 
            // SegmentTakeoff
            // 
            this.SegmentTakeoff.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.SegmentTakeoff.Enabled = false;
            this.SegmentTakeoff.Image = global::TorsaLix.Properties.Resources.Segment32;
            this.SegmentTakeoff.Label = "Segment";
            this.SegmentTakeoff.Name = "SegmentTakeoff";
            this.SegmentTakeoff.ShowImage = true;
            this.SegmentTakeoff.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.segment_Click);
            // 
            // CountTakeoff
            // 
            this.CountTakeoff.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.CountTakeoff.Enabled = false;
            this.CountTakeoff.Image = global::TorsaLix.Properties.Resources.Count32;
            this.CountTakeoff.Label = "Count";
            this.CountTakeoff.Name = "CountTakeoff";
            this.CountTakeoff.ShowImage = true;
            this.CountTakeoff.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.count_Click);
            // 
            // digitizerGroup
            // 
            this.digitizerGroup.Items.Add(this.ContinueWithButton);
            this.digitizerGroup.Items.Add(this.NewSectionButton);
            this.digitizerGroup.Label = "Digitizer";
            this.digitizerGroup.Name = "digitizerGroup";
            // 
            // ContinueWithButton
            // 
            this.ContinueWithButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ContinueWithButton.Enabled = false;
            this.ContinueWithButton.Image = global::TorsaLix.Properties.Resources.Connect32;
            this.ContinueWithButton.Label = "Continue With";
            this.ContinueWithButton.Name = "ContinueWithButton";
            this.ContinueWithButton.ShowImage = true;
            this.ContinueWithButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.record_Click);
            // 
            // NewSectionButton
            // 
            this.NewSectionButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.NewSectionButton.Enabled = false;
            this.NewSectionButton.Image = global::TorsaLix.Properties.Resources.NewSection32;
            this.NewSectionButton.Label = "New Section";
            this.NewSectionButton.Name = "NewSectionButton";
            this.NewSectionButton.ShowImage = true;
            this.NewSectionButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.newSection_Click);
            // 
            // utilitiesGroup
            // 
            this.utilitiesGroup.Items.Add(this.GotoPageButton);
            this.utilitiesGroup.Items.Add(this.SelectExistingItemButton);
            this.utilitiesGroup.Label = "Utilities";
            this.utilitiesGroup.Name = "utilitiesGroup";
            // 
            // GotoPageButton
            // 
            this.GotoPageButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.GotoPageButton.Enabled = false;
            this.GotoPageButton.Image = global::TorsaLix.Properties.Resources.Page32;
            this.GotoPageButton.Label = "Go to Page";
            this.GotoPageButton.Name = "GotoPageButton";
            this.GotoPageButton.ShowImage = true;
            this.GotoPageButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.gotoPage_Click);
            // 
            // SelectExistingItemButton
            // 
            this.SelectExistingItemButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.SelectExistingItemButton.Enabled = false;
            this.SelectExistingItemButton.Image = global::TorsaLix.Properties.Resources.Existingtem32;
            this.SelectExistingItemButton.Label = "Select Existing Item";
            this.SelectExistingItemButton.Name = "SelectExistingItemButton";
            this.SelectExistingItemButton.ShowImage = true;
            this.SelectExistingItemButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.selectExisting_Click);
            // 
            // Export
            // 
            this.Export.Items.Add(this.exportButton);
            this.Export.Label = "Export";
            this.Export.Name = "Export";
            // 
            // exportButton
            // 
            this.exportButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.exportButton.Enabled = false;
            this.exportButton.Image = global::TorsaLix.Properties.Resources.Export32;
            this.exportButton.Label = "Export to ObvaVo";
            this.exportButton.Name = "exportButton";
            this.exportButton.ShowImage = true;
            this.exportButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.export_Click);
            // 
            // SwiftXlRibbon
            // 
            this.Name = "SwiftXlRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(addInsTab);
            this.Tabs.Add(this.ObvaVo);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.SwiftXLRibbon_Load);
            addInsTab.ResumeLayout(false);
            addInsTab.PerformLayout();
            this.ObvaVo.ResumeLayout(false);
            this.ObvaVo.PerformLayout();
            this.connectionGroup.ResumeLayout(false);
            this.connectionGroup.PerformLayout();
            this.takeoffGroup.ResumeLayout(false);
            this.takeoffGroup.PerformLayout();
            this.digitizerGroup.ResumeLayout(false);
            this.digitizerGroup.PerformLayout();
            this.utilitiesGroup.ResumeLayout(false);
            this.utilitiesGroup.PerformLayout();
            this.Export.ResumeLayout(false);
            this.Export.PerformLayout();
            this.ResumeLayout(false);
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonGroup connectionGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup takeoffGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup digitizerGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup utilitiesGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab ObvaVo;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup Export;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ConnectButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton UnlinkButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton AreaTakeoff;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton LinearTakeoff;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SegmentTakeoff;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton CountTakeoff;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ContinueWithButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton NewSectionButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton GotoPageButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SelectExistingItemButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton exportButton;
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal SwiftXlRibbon SwiftXLRibbon
        {
            get { return this.GetRibbon<SwiftXlRibbon>(); }
        }

        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory)
            : base(factory)
        {
        }
    }
}
