/*
 * The suppress box starts from ezPyro_Evaluation_Tool.getSaturationChecked, and each button writes
 * its state back with setSaturationChecked before doing its own step. Continue then calls
 * setAllowWarningBox(false), while Stop Capture calls stopCaptureFromSaturationWarning and returns
 * Abort. Closing the dialog from the title bar runs neither handler, so nothing is written back.
 * No CancelButton is set, so Escape does not close it.
 */
using System;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// Shown while a CSV capture runs and a channel saturates. OK keeps warning on later
    /// saturations; closing it any other way suppresses them. "Stop Capture" ends the capture.
    /// </summary>
    public class SaturationWarning : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxSuppress;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonStopCapture;

        public SaturationWarning()
        {
            InitializeComponent();
            this.Text = "Saturation Warning";
            checkBoxSuppress.Checked = ezPyro_Evaluation_Tool.getSaturationChecked();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ezPyro_Evaluation_Tool.setSaturationChecked(checkBoxSuppress.Checked);
            ezPyro_Evaluation_Tool.setAllowWarningBox(false);
        }

        private void buttonStopCapture_Click(object sender, EventArgs e)
        {
            ezPyro_Evaluation_Tool.setSaturationChecked(checkBoxSuppress.Checked);
            // The suppress choice is stored first, so it is kept even though the capture ends.
            ezPyro_Evaluation_Tool.stopCaptureFromSaturationWarning();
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
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxSuppress = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonStopCapture = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "A channel saturated while the CSV file was being written.";
            // 
            // checkBoxSuppress
            // 
            this.checkBoxSuppress.AutoSize = true;
            this.checkBoxSuppress.Location = new System.Drawing.Point(15, 42);
            this.checkBoxSuppress.Name = "checkBoxSuppress";
            this.checkBoxSuppress.Text = "Suppress Saturation Warning Box";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(106, 75);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(110, 29);
            this.buttonOK.Text = "Continue";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonStopCapture
            // 
            this.buttonStopCapture.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buttonStopCapture.Location = new System.Drawing.Point(222, 75);
            this.buttonStopCapture.Name = "buttonStopCapture";
            this.buttonStopCapture.Size = new System.Drawing.Size(110, 29);
            this.buttonStopCapture.Text = "Stop Capture";
            this.buttonStopCapture.Click += new System.EventHandler(this.buttonStopCapture_Click);
            // 
            // SaturationWarning
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(345, 117);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxSuppress);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonStopCapture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaturationWarning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
