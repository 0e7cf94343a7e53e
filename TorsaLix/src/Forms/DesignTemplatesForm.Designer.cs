namespace TorsaLix.Forms
{
    partial class DesignTemplatesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label0 = new System.Windows.Forms.Label();
            this.textBoxPropertyName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFormula = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxFolder = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonColor = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxFromCell = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxFromCell = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // label0
            // 
            this.label0.Location = new System.Drawing.Point(12, 15);
            this.label0.Size = new System.Drawing.Size(100, 20);
            this.label0.Text = "Name";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(115, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(200, 22);
            this.textBoxName.TabIndex = 0;
            this.Controls.Add(this.label0);
            this.Controls.Add(this.textBoxName);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 43);
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Property";
            // 
            // textBoxPropertyName
            // 
            this.textBoxPropertyName.Location = new System.Drawing.Point(115, 40);
            this.textBoxPropertyName.Name = "textBoxPropertyName";
            this.textBoxPropertyName.Size = new System.Drawing.Size(200, 22);
            this.textBoxPropertyName.TabIndex = 1;
            this.textBoxPropertyName.Text = "Qty";
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxPropertyName);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 71);
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Formula";
            // 
            // textBoxFormula
            // 
            this.textBoxFormula.Location = new System.Drawing.Point(115, 68);
            this.textBoxFormula.Name = "textBoxFormula";
            this.textBoxFormula.Size = new System.Drawing.Size(200, 22);
            this.textBoxFormula.TabIndex = 2;
            this.textBoxFormula.Text = "[Takeoff]";
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxFormula);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 99);
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(115, 96);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(200, 22);
            this.textBoxDescription.TabIndex = 3;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxDescription);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 127);
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.Text = "Target folder";
            // 
            // comboBoxFolder
            // 
            this.comboBoxFolder.Location = new System.Drawing.Point(115, 124);
            this.comboBoxFolder.Name = "comboBoxFolder";
            this.comboBoxFolder.Size = new System.Drawing.Size(200, 22);
            this.comboBoxFolder.TabIndex = 4;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBoxFolder);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 155);
            this.label5.Size = new System.Drawing.Size(100, 20);
            this.label5.Text = "Color";
            // 
            // buttonColor
            // 
            this.buttonColor.Location = new System.Drawing.Point(115, 152);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.Size = new System.Drawing.Size(200, 22);
            this.buttonColor.TabIndex = 5;
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonColor);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 183);
            this.label6.Size = new System.Drawing.Size(100, 20);
            this.label6.Text = "Name from cell";
            // 
            // checkBoxFromCell
            // 
            this.checkBoxFromCell.Location = new System.Drawing.Point(115, 180);
            this.checkBoxFromCell.Name = "checkBoxFromCell";
            this.checkBoxFromCell.Size = new System.Drawing.Size(200, 22);
            this.checkBoxFromCell.TabIndex = 6;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.checkBoxFromCell);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 211);
            this.label7.Size = new System.Drawing.Size(100, 20);
            this.label7.Text = "Cell";
            // 
            // textBoxFromCell
            // 
            this.textBoxFromCell.Location = new System.Drawing.Point(115, 208);
            this.textBoxFromCell.Name = "textBoxFromCell";
            this.textBoxFromCell.Size = new System.Drawing.Size(200, 22);
            this.textBoxFromCell.TabIndex = 7;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxFromCell);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(159, 240);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Text = "Ok";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(240, 240);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            // 
            // DesignTemplatesForm
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(330, 275);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DesignTemplatesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label0;
        private System.Windows.Forms.TextBox textBoxPropertyName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFormula;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxFolder;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonColor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxFromCell;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxFromCell;
        private System.Windows.Forms.Label label7;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
    }
}
