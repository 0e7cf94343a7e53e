using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExcelConnectService;
using PsService.Helpers;

namespace TorsaLix.Forms
{
    /// <summary>
    /// The item a template cell stands for: name, property, formula, description, colour, the folder
    /// it goes into (one of the template's folders, or a new one typed in), and the cell its name is
    /// taken from, if any.
    /// </summary>
    public partial class DesignTemplatesForm : Form
    {
        private readonly ExcelService _excelService;

        public DesignTemplatesForm(ExcelService excelService, string itemType, List<string> folderNames)
        {
            _excelService = excelService;
            FormDigitizerType = itemType;
            InitializeComponent();
            Text = $"Template {itemType} Item";
            textBoxName.Text = $"New {itemType}";
            comboBoxFolder.Items.AddRange(folderNames.ToArray());
        }

        public string FormDigitizerType { get; }

        public string PropertyItemName => textBoxName.Text;

        public string PropertyName => textBoxPropertyName.Text;

        public string PropertyFormula => textBoxFormula.Text;

        public string PropertyDescription => textBoxDescription.Text;

        public string PropertyTargetFolder => comboBoxFolder.Text;

        public string PropertyCellColor => buttonColor.BackColor.ToDelphiColor();

        public bool FromCell => checkBoxFromCell.Checked;

        /// <summary>
        /// The absolute address (such as "$A$3") of the cell on the active sheet that names the item.
        /// </summary>
        public string FromCellAddress => FromCell ? _excelService.ActiveWorkSheet.Range[textBoxFromCell.Text].get_Address() : string.Empty;

        private void buttonColor_Click(object sender, EventArgs e)
        {
            using (var dialog = new ColorDialog { Color = buttonColor.BackColor })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    buttonColor.BackColor = dialog.Color;
                }
            }
        }
    }
}
