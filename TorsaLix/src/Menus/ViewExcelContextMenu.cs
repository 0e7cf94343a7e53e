/*
 * Builds the ObvaVo popup at the top of Excel's cell context menu and wires its buttons, plus
 * Excel's built-in Delete buttons, to the controller passed to the constructor. The constructor
 * stores the controller first because every command bar property reads through it. It then creates
 * the buttons, and only after that sets their captions, tags, icons and visibility. Button clicks
 * mostly forward to the controller, while the Delete handlers only set controller flags and let
 * Excel's own delete run. Whether the workbook is a template decides the popup caption and which
 * buttons show.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using TorsaLix.Controllers;
using TorsaLix.Helpers;
using TorsaLix.Properties;

namespace TorsaLix.Menus
{
    public partial class ViewExcelContextMenu
    {
        #region Constructors

        public ViewExcelContextMenu(ExcelContextMenuController menuController)
	    {
	        MenuController = menuController;

	        CreateObvavoContextMenu(menuController.IsWorkbookTemplate);
	    }

        #endregion

        #region Properties

        /// <summary>
        /// Each bar property reads the controller's current bar on every access instead of caching
        /// it.
        /// </summary>
        CommandBar ContextMenu { get { return MenuController.ContextMenu; } }
        CommandBar ColumnCommandBar { get { return MenuController.ColumnCommandBar; } }
        CommandBar RowCommandBar { get { return MenuController.RowCommandBar; } }
        ExcelContextMenuController MenuController { get; }
        
        // Command bar buttons
        CommandBarButton _areaButton;
        CommandBarButton _linearButton;
        CommandBarButton _segmentButton;
        CommandBarButton _countButton;
        CommandBarButton _goToPageButton;
        CommandBarButton _selectExistingItemButton;
        CommandBarButton _continueWithButton;
        /// <summary>
        /// Scratch storage overwritten by ButtonExists and CreatePopUpMenuSubItem, holding
        /// whichever button was last found or created.
        /// </summary>
        CommandBarButton _defaultButton;
        CommandBarButton _connectButton;
        CommandBarButton _unlinkButton;
        CommandBarButton _delColumnButton;
        CommandBarButton _delRowButton;
        CommandBarButton _deleteCellButton;
        CommandBarPopup _obvavoMenu;

        /// <summary>
        /// Counts popups added by CreateMenuPopUpButton; each goes in at position 1, so this is
        /// also how many leading cell menu controls belong to this menu.
        /// </summary>
        private int PopUpButtonCount { get; set; }

        #endregion

        /// <summary>
        /// Builds the ObvaVo popup with its buttons, each with its Click handler, and hooks the
        /// built-in Delete buttons of the Cell, Column and Row bars.
        /// </summary>
        private void InitializeDefaultContextMenu()
        {
            // The popup must exist before any GetCreateButton call, because new buttons are added
            // to _obvavoMenu.
            _obvavoMenu = GetParentButton();
            _continueWithButton = GetCreateButton(Resources.ContinueWithCaption);
            _continueWithButton.Click += ContinueWithButton_Click;
            _areaButton = GetCreateButton(Resources.AreaTakeoff);
            _linearButton = GetCreateButton(Resources.LinearTakeoff);
            _segmentButton = GetCreateButton(Resources.SegmentTakeoff);
            _countButton = GetCreateButton(Resources.CountTakeoff);
            // All four digitizer buttons share one handler, which tells them apart by their Tag.
            foreach (var digitizer in new[] { _areaButton, _linearButton, _segmentButton, _countButton })
                digitizer.Click += Digitizer_Click;
            _selectExistingItemButton = GetCreateButton(Resources.SelectExistingItem);
            _selectExistingItemButton.Click += SelectExistingItemButton_Click;
            _goToPageButton = GetCreateButton(Resources.ButtonCaptionGoToPage);
            _goToPageButton.Click += GoToPageButton_Click;
            _connectButton = GetCreateButton(Resources.ButtonCaptionConnect);
            _connectButton.Click += _connectButton_Click;
            _unlinkButton = GetCreateButton(Resources.ButtonCaptionUnlinkJobFromWorkbook);
            _unlinkButton.Click += _unlink_Click;

            // Excel's built-in Delete buttons: 292 on the cell menu, 293 on rows, 294 on columns.
            _deleteCellButton = (CommandBarButton)ContextMenu.FindControl(MsoControlType.msoControlButton, 292);
            _deleteCellButton.Click += _deleteCellButton_Click;
            _delRowButton = (CommandBarButton)RowCommandBar.FindControl(MsoControlType.msoControlButton, 293);
            _delRowButton.Click += DelColOrRange_Click;
            _delColumnButton = (CommandBarButton)ColumnCommandBar.FindControl(MsoControlType.msoControlButton, 294);
            _delColumnButton.Click += DelColOrRange_Click;
        }

        /// <summary>
        /// Reuses a button whose Tag matches the given string anywhere in the cell menu; otherwise
        /// it appends a new button to the end of the ObvaVo popup, so creation order is menu order.
        /// </summary>
        private CommandBarButton GetCreateButton(string caption)
        {
            return (CommandBarButton)ButtonExists(ContextMenu, caption) ?? CreatePopUpMenuSubItem(_obvavoMenu);
        }

        /// <summary>
        /// Shared by the row and column Delete buttons; any parent bar not named Column counts as a
        /// row delete. cancelDefault stays false, so Excel still deletes.
        /// </summary>
        private void DelColOrRange_Click(CommandBarButton ctrl, ref bool cancelDefault)
        {
            if (ctrl.Parent.Name == "Column")
            {
                MenuController.SetDeleteColumnFlag(true);
            }
            else
            {
                MenuController.SetDeleteRowFlag(true);
            }
        }

        private void CreateObvavoContextMenu(bool isExcelTemplate)
        {
            // Buttons are created first so the setters below have controls to configure.
            InitializeDefaultContextMenu();

            // For a template workbook, Continue With, Select Existing Item and Go To Page are
            // hidden, while the four digitizers and Connect always show.
            SetButtonValues(_continueWithButton, Resources.ContinueWithCaption, "ContinueWith", Resources.Connect16, !isExcelTemplate, Resources.Connect16Masked);
            SetButtonValues(_areaButton, Resources.AreaTakeoff, "Area", Resources.Area16, true, Resources.Area16Masked);
            SetButtonValues(_linearButton, Resources.LinearTakeoff, "Linear", Resources.Linear16, true, Resources.Linear16Masked);
            SetButtonValues(_segmentButton, Resources.SegmentTakeoff, "Segment", Resources.Segment16, true, Resources.Segment16Masked);
            SetButtonValues(_countButton, Resources.CountTakeoff, "Count", Resources.Count16, true, Resources.Count16Masked);
            // BeginGroup draws a separator above the button, splitting Continue With from the
            // digitizers.
            _areaButton.BeginGroup = true;

            SetButtonValues(_selectExistingItemButton, Resources.SelectExistingItem, "SelectExistingItem", Resources.Existingtem16, !isExcelTemplate, Resources.Existingtem16Mask);
            SetButtonValues(_goToPageButton, Resources.ButtonCaptionGoToPage, "GoToPage", Resources.Page16, !isExcelTemplate,
                Resources.Page16Masked);
            SetButtonValues(_connectButton, Resources.ButtonCaptionConnect, "Connect", Resources.OnOffGreen16, true, Resources.onoff16Mask);
            // Unlink is always created hidden here.
            SetButtonValues(_unlinkButton, Resources.ButtonCaptionUnlinkJobFromWorkbook, "UnlinkJob", Resources.Link16, false, Resources.Link16Masked);

            _unlinkButton.BeginGroup = true;
            _selectExistingItemButton.BeginGroup = true;
            // PopUpButtonCount counts the popups this menu created at the top of the cell menu, so
            // with one popup at position 1 this separates Controls[2], the control after it.
            ContextMenu.Controls[PopUpButtonCount + 1].BeginGroup = true;
        }

        private CommandBarPopup GetParentButton()
        {
            var parent = CreateMenuPopUpButton(ContextMenu);
            parent.Caption = MenuController.IsWorkbookTemplate ? Resources.ObvaVoTemplateDefinition : Resources.ObvaVoTakeoffDigitizerItems;
            parent.Tag = Resources.ObvavoTakeoff;
            return parent;
        }

        /// <summary>
        /// Casts to CommandBarButton and sets the fields in order; any exception is written to the
        /// console and leaves the fields after the failing one unset.
        /// </summary>
        public void SetButtonValues(CommandBarControl btn, string caption, string tag, System.Drawing.Image picture, bool visible = true, System.Drawing.Image masked = null)
        {
            try
            {
                var cmd = (CommandBarButton)btn;
                cmd.Caption = caption;
                cmd.Tag = tag;
                cmd.Visible = visible;

                cmd.Picture = IconHelper.GetIPictureDispFromImage(picture);
                if (masked != null)
                {
                    cmd.Mask = IconHelper.GetIPictureDispFromImage(masked);
                }
            }

            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
            }
        }

        private CommandBarControl ButtonExists(CommandBar menu, string tag)
        {
            // Missing for the id with Visible false searches controls whether shown or hidden, and
            // Recursive true also searches inside popups.
            _defaultButton = (CommandBarButton)menu.FindControl(MsoControlType.msoControlButton, Missing.Value, tag, false, true);
            return _defaultButton;
        }

        private CommandBarPopup CreateMenuPopUpButton(CommandBar cMenu)
        {
            // Each popup is inserted at position 1, ahead of existing controls, and is added as a
            // temporary control, which Office drops when Excel closes.
            PopUpButtonCount++;

            return cMenu.Controls.Add(MsoControlType.msoControlPopup, Missing.Value, Missing.Value,
             1, true) as CommandBarPopup;
        }

        private CommandBarButton CreatePopUpMenuSubItem(CommandBarPopup parent)
        {
            // Before = Count + 1 appends after the last sub-item, and the button is temporary like
            // its popup.
            _defaultButton = (CommandBarButton)parent.Controls.Add(MsoControlType.msoControlButton, System.Reflection.Missing.Value, System.Reflection.Missing.Value, parent.Controls.Count + 1, true);
            return _defaultButton;
        }

        #region Event Handlers

        private void _deleteCellButton_Click(CommandBarButton ctrl, ref bool cancelDefault)
        {
            // Only records the intent; cancelDefault is untouched, so Excel's own cell delete
            // still runs.
            MenuController.IsDeletingCell = true;
        }

        private void ContinueWithButton_Click(CommandBarButton ctrl, ref bool cancelDefault)
        {
            MenuController.ContinueWithObvaVoItem();
        }

        private void GoToPageButton_Click(CommandBarButton ctrl, ref bool cancelDefault)
        {
            MenuController.GoToPage();
        }

        private void SelectExistingItemButton_Click(CommandBarButton ctrl, ref bool cancelDefault)
        {
            MenuController.SelectExistingItem();
        }

        private void Digitizer_Click(CommandBarButton ctrl, ref bool cancelDefault)
        {
            // Tag carries the value set in CreateObvavoContextMenu, so the Area button passes
            // "Area" and the Count button passes "Count".
            MenuController.DigitizeObvaVoItem(ctrl.Tag);
        }

        private void _connectButton_Click(CommandBarButton ctrl, ref bool cancelDefault)
        {
            // Each click flips the connection state; there is no separate disconnect button.
            MenuController.IsConnected = !MenuController.IsConnected;
        }

        private void _unlink_Click(CommandBarButton ctrl, ref bool cancelDefault)
        {
            MenuController.UnlinkJobFromWorkbook();
            // Forced false after unlinking, so the next Connect click toggles it back to true.
            MenuController.IsConnected = false;
        }
        #endregion

    }
}
