/*
 * Edits the static CSVPropertiesDefinition write flags through six check boxes. The constructor
 * copies each flag into its box, and only the OK handler copies the boxes back, so Cancel or
 * closing the window leaves every flag unchanged. The two concentration boxes are disabled unless
 * ConcentrationCalcVisible is set, and in that case OK stores false for both concentration flags
 * whatever their boxes show.
 */
using System;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// Chooses which files the gas screen's CSV capture writes, through the shared
    /// CSVPropertiesDefinition flags. The concentration file is offered only while
    /// ConcentrationCalcVisible is set.
    /// </summary>
    public class CSV_File_Writer_Options : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkBoxRawData;
        private System.Windows.Forms.CheckBox checkBoxRMSRolling;
        private System.Windows.Forms.CheckBox checkBoxRMSPerPeriod;
        private System.Windows.Forms.CheckBox checkBoxPeakToPeak;
        private System.Windows.Forms.CheckBox checkBoxConcentration;
        private System.Windows.Forms.CheckBox checkBoxConcentrationPerEmit;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public CSV_File_Writer_Options()
        {
            // The check box fields are created inside InitializeComponent, so they must not be
            // touched before this call.
            InitializeComponent();
            this.Text = "CSV File Options";
            checkBoxRawData.Checked = CSVPropertiesDefinition.RawDataWrite;
            checkBoxRMSRolling.Checked = CSVPropertiesDefinition.RMSRolling;
            checkBoxRMSPerPeriod.Checked = CSVPropertiesDefinition.RMSPerPeriod;
            checkBoxPeakToPeak.Checked = CSVPropertiesDefinition.PeakToPeak;
            checkBoxConcentration.Checked = CSVPropertiesDefinition.ConcentrationCalc;
            checkBoxConcentrationPerEmit.Checked = CSVPropertiesDefinition.ConcentrationDataPerEmit;
            // A disabled box still shows the stored flag; disabling only stops the user from
            // changing it.
            checkBoxConcentration.Enabled = CSVPropertiesDefinition.ConcentrationCalcVisible;
            checkBoxConcentrationPerEmit.Enabled = CSVPropertiesDefinition.ConcentrationCalcVisible;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            CSVPropertiesDefinition.RawDataWrite = checkBoxRawData.Checked;
            CSVPropertiesDefinition.RMSRolling = checkBoxRMSRolling.Checked;
            CSVPropertiesDefinition.RMSPerPeriod = checkBoxRMSPerPeriod.Checked;
            CSVPropertiesDefinition.PeakToPeak = checkBoxPeakToPeak.Checked;
            // Example: with ConcentrationCalcVisible false and ConcentrationCalc left true, the
            // disabled box still shows a tick, yet this line stores false.
            CSVPropertiesDefinition.ConcentrationCalc = CSVPropertiesDefinition.ConcentrationCalcVisible && checkBoxConcentration.Checked;
            CSVPropertiesDefinition.ConcentrationDataPerEmit = CSVPropertiesDefinition.ConcentrationCalcVisible && checkBoxConcentrationPerEmit.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places box row n at x 15, y 15 + 25n, so the sixth box (row 5) sits at y 140, above the
        /// buttons at y 170.
        /// </summary>
        private void initCheckBox(int row, CheckBox checkBox, string name, string text)
        {
            checkBox.AutoSize = true;
            checkBox.Location = new System.Drawing.Point(15, 15 + row * 25);
            checkBox.Name = name;
            checkBox.Text = text;
            this.Controls.Add(checkBox);
        }

        private void InitializeComponent()
        {
            this.checkBoxRawData = new System.Windows.Forms.CheckBox();
            this.checkBoxRMSRolling = new System.Windows.Forms.CheckBox();
            this.checkBoxRMSPerPeriod = new System.Windows.Forms.CheckBox();
            this.checkBoxPeakToPeak = new System.Windows.Forms.CheckBox();
            this.checkBoxConcentration = new System.Windows.Forms.CheckBox();
            this.checkBoxConcentrationPerEmit = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // one check box per file
            // 
            initCheckBox(0, checkBoxRawData, "checkBoxRawData", "Raw data");
            initCheckBox(1, checkBoxRMSRolling, "checkBoxRMSRolling", "RMS rolling (.rms)");
            initCheckBox(2, checkBoxRMSPerPeriod, "checkBoxRMSPerPeriod", "RMS per emitter period (.periodRMS)");
            initCheckBox(3, checkBoxPeakToPeak, "checkBoxPeakToPeak", "Peak to peak (.pp)");
            initCheckBox(4, checkBoxConcentration, "checkBoxConcentration", "Concentration (.Concentration)");
            initCheckBox(5, checkBoxConcentrationPerEmit, "checkBoxConcentrationPerEmit", "Concentration once per emitter period");
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(75, 170);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 29);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(175, 170);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 29);
            this.buttonCancel.Text = "Cancel";
            // 
            // CSV_File_Writer_Options
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(285, 212);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSV_File_Writer_Options";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
