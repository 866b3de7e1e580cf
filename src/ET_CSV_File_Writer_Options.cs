/*
 * Edits the timed-burst settings handed in by the caller. The constructor passes them to
 * ezPyro_Evaluation_Tool.setCSVFileOptions and shows them in the controls, and only OK sends the
 * edited values back through getCSVFileOptions. Cancel calls neither method, so the tool keeps
 * what the constructor gave it.
 */
using System;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// The main form's CSV timing options: when used, the capture writes for a number of seconds
    /// once every period (hours, minutes, seconds). OK hands the choices to the main form;
    /// Cancel returns Abort.
    /// </summary>
    public class ET_CSV_File_Writer_Options : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkBoxUseTiming;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericHours;
        private System.Windows.Forms.NumericUpDown numericMinutes;
        private System.Windows.Forms.NumericUpDown numericSeconds;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericWriteTime;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// period holds hours, minutes and seconds; samples is how many seconds each burst writes.
        /// </summary>
        public ET_CSV_File_Writer_Options(bool useTiming, ushort[] period, uint samples)
        {
            InitializeComponent();
            this.Text = "CSV File Options";
            ezPyro_Evaluation_Tool.setCSVFileOptions(useTiming, period, samples);
            checkBoxUseTiming.Checked = useTiming;
            // period needs at least three entries, and each value must fit its control: minutes or
            // seconds above 59, hours above 9999 or samples above 99999 make the Value setter
            // throw ArgumentOutOfRangeException.
            numericHours.Value = period[0];
            numericMinutes.Value = period[1];
            numericSeconds.Value = period[2];
            numericWriteTime.Value = samples;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The controls cap hours at 9999 and write time at 99999, with a minimum of 0, so
            // these casts to ushort and uint never overflow.
            ushort[] period = { (ushort)numericHours.Value, (ushort)numericMinutes.Value, (ushort)numericSeconds.Value };
            ezPyro_Evaluation_Tool.getCSVFileOptions(checkBoxUseTiming.Checked, period, (uint)numericWriteTime.Value);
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
        /// Only the maximum is set; the minimum stays at the NumericUpDown default of 0, so no
        /// negative value can be entered.
        /// </summary>
        private void initNumeric(NumericUpDown numeric, string name, int left, int top, int maximum)
        {
            numeric.Location = new System.Drawing.Point(left, top);
            numeric.Maximum = maximum;
            numeric.Name = name;
            numeric.Size = new System.Drawing.Size(55, 20);
            this.Controls.Add(numeric);
        }

        private void InitializeComponent()
        {
            this.checkBoxUseTiming = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericHours = new System.Windows.Forms.NumericUpDown();
            this.numericMinutes = new System.Windows.Forms.NumericUpDown();
            this.numericSeconds = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numericWriteTime = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxUseTiming
            // 
            this.checkBoxUseTiming.AutoSize = true;
            this.checkBoxUseTiming.Location = new System.Drawing.Point(15, 12);
            this.checkBoxUseTiming.Name = "checkBoxUseTiming";
            this.checkBoxUseTiming.Text = "Write in timed bursts";
            // 
            // label1, hours, minutes, seconds
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 43);
            this.label1.Name = "label1";
            this.label1.Text = "Every (h, min, s)";
            initNumeric(numericHours, "numericHours", 130, 40, 9999);
            initNumeric(numericMinutes, "numericMinutes", 190, 40, 59);
            initNumeric(numericSeconds, "numericSeconds", 250, 40, 59);
            // 
            // label2, numericWriteTime
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 73);
            this.label2.Name = "label2";
            this.label2.Text = "Write for (s)";
            initNumeric(numericWriteTime, "numericWriteTime", 130, 70, 99999);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(111, 105);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 29);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buttonCancel.Location = new System.Drawing.Point(211, 105);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 29);
            this.buttonCancel.Text = "Cancel";
            // 
            // ET_CSV_File_Writer_Options
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(320, 147);
            this.Controls.Add(this.checkBoxUseTiming);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ET_CSV_File_Writer_Options";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
