/*
 * Collects a CSV file name and a capture limit into public fields that the caller reads after the
 * dialog returns OK. buttonOK_Click fills those fields before the form closes. The FormClosing
 * handler then turns any other result, including closing the window, into Abort. Unless OK was
 * clicked, the fields keep their defaults of null, 0 and false.
 */
using System;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// Asks for a CSV file name and an optional limit. maxNoSamples is 0 for no limit, otherwise
    /// milliseconds when isTime is set and lines when it is not. Every way of cancelling returns
    /// Abort, since callers start a capture on any other result.
    /// </summary>
    public class CSVDialogueFile : Form
    {
        public string FileName;
        public int maxNoSamples;
        public bool isTime;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericLimit;
        private System.Windows.Forms.CheckBox checkBoxIsTime;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public CSVDialogueFile()
        {
            InitializeComponent();
            this.Text = "Save to CSV";
            // The time uses hyphens rather than colons, so 14:05:09 becomes 14-05-09 in the
            // suggested name.
            textBoxFileName.Text = "Data " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".csv";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            FileName = textBoxFileName.Text.Trim();
            // The extension check ignores case: "run" becomes "run.csv", "RUN.CSV" stays as it is,
            // and an empty box gives ".csv".
            if (!FileName.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
            {
                FileName += ".csv";
            }
            // The limit's 0 to int.MaxValue range keeps this cast from overflowing.
            maxNoSamples = (int)numericLimit.Value;
            isTime = checkBoxIsTime.Checked;
        }

        private void CSVDialogueFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the OK button sets OK before closing. The title bar's close gives Cancel, which
            // this maps to Abort along with every other non-OK result.
            if (this.DialogResult != DialogResult.OK)
            {
                this.DialogResult = DialogResult.Abort;
            }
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
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericLimit = new System.Windows.Forms.NumericUpDown();
            this.checkBoxIsTime = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericLimit)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Text = "File name";
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(120, 12);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(250, 20);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 45);
            this.label2.Name = "label2";
            this.label2.Text = "Limit (0 = none)";
            // 
            // numericLimit
            // 
            this.numericLimit.Location = new System.Drawing.Point(120, 42);
            this.numericLimit.Maximum = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
            this.numericLimit.Name = "numericLimit";
            this.numericLimit.Size = new System.Drawing.Size(120, 20);
            // 
            // checkBoxIsTime
            // 
            this.checkBoxIsTime.AutoSize = true;
            this.checkBoxIsTime.Location = new System.Drawing.Point(120, 70);
            this.checkBoxIsTime.Name = "checkBoxIsTime";
            this.checkBoxIsTime.Text = "Limit is a time (ms), not a number of lines";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(176, 100);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 29);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buttonCancel.Location = new System.Drawing.Point(276, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 29);
            this.buttonCancel.Text = "Cancel";
            // 
            // CSVDialogueFile
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(385, 142);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericLimit);
            this.Controls.Add(this.checkBoxIsTime);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSVDialogueFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CSVDialogueFile_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numericLimit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
