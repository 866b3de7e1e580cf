/*
 * Shows byte 0 of the caller's array in a 0 to 255 spin box and, on OK, stores the chosen value
 * back into that same array; Cancel leaves the array alone.
 */
using System;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// Edits the one engineering register byte; OK writes it back into the caller's array.
    /// </summary>
    public class Arran_ENG : Form
    {
        private byte[] myENG;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.NumericUpDown engValue;
        private System.Windows.Forms.Label label1;

        public Arran_ENG(byte[] eng)
        {
            InitializeComponent();
            this.Text = Branding.Instance.SETAppName() + " ENG Register Control";
            myENG = eng;
            // The array must hold at least one element; any byte value fits the spin box's 0 to
            // 255 range.
            engValue.Value = myENG[0];
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Runs before the OK result closes the form, and the spin box's 0 to 255 limit keeps
            // the byte cast from wrapping.
            myENG[0] = (byte)engValue.Value;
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
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.engValue = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.engValue)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Text = "ENG register";
            // 
            // engValue
            // 
            this.engValue.Location = new System.Drawing.Point(120, 15);
            this.engValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.engValue.Name = "engValue";
            this.engValue.Size = new System.Drawing.Size(80, 20);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(12, 50);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 29);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(112, 50);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 29);
            this.buttonCancel.Text = "Cancel";
            // 
            // Arran_ENG
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(220, 92);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.engValue);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Arran_ENG";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.engValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
