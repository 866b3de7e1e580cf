/*
 * Shows a two-byte AFE setting as one spin box and seven drop-down lists, decoding the bytes in
 * the constructor and encoding them again in returnNewAFE. The caller's array is only read, and
 * the edited values come back as a new array, so the caller reads them through returnNewAFE after
 * the dialog closes with OK. Each list's selected index equals its bit field's value, which holds
 * because every item list is added in ascending code order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// Edits byte 0, the sample period less one, and byte 1, one device's AFE register: bit 0
    /// interrupt output, bit 1 channel 0 as temperature, bit 2 slave, bit 3 clock output, bits 4-5
    /// low-pass cutoff, bit 6 high-pass enable, bit 7 low power. returnNewAFE gives the edited bytes.
    /// </summary>
    public class Arran_AFE : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Shows byte 0 plus one, so its 1 to 256 range covers every byte value from 0 to 255.
        /// </summary>
        private System.Windows.Forms.NumericUpDown samplePeriod;
        private System.Windows.Forms.ComboBox comboBit0;
        public System.Windows.Forms.ComboBox comboBit1;
        private System.Windows.Forms.ComboBox comboBit2;
        private System.Windows.Forms.ComboBox comboBit3;
        private System.Windows.Forms.ComboBox comboBit45;
        private System.Windows.Forms.ComboBox comboBit6;
        private System.Windows.Forms.ComboBox comboBit7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;

        public Arran_AFE(byte[] afe)
        {
            InitializeComponent();
            this.Text = Branding.Instance.SETAppName() + " AFE Register Control";

            // Byte 0 is stored less one, so 0 displays as 1 and 255 as 256; afe needs at least two
            // elements or the indexing throws.
            samplePeriod.Value = afe[0] + 1;
            comboBit0.SelectedIndex = afe[1] & 0x01;
            comboBit1.SelectedIndex = (afe[1] >> 1) & 0x01;
            comboBit2.SelectedIndex = (afe[1] >> 2) & 0x01;
            comboBit3.SelectedIndex = (afe[1] >> 3) & 0x01;
            // Two-bit field: afe[1] = 0x35 (0011 0101) gives (0x35 >> 4) & 3 = 3, which selects
            // "11", while bits 0 and 2 read 1 and bits 1, 3, 6 and 7 read 0.
            comboBit45.SelectedIndex = (afe[1] >> 4) & 0x03;
            comboBit6.SelectedIndex = (afe[1] >> 6) & 0x01;
            comboBit7.SelectedIndex = (afe[1] >> 7) & 0x01;
        }

        /// <summary>
        /// Gives { sample period - 1, device AFE register } as the controls now show them.
        /// </summary>
        public byte[] returnNewAFE()
        {
            // Each index is shifted back to its bit position, the inverse of the constructor: for
            // the 0x35 example the fields 1, 0, 1, 0, 3, 0, 0 give 1 | 4 | 48 = 53 = 0x35.
            byte afe = (byte)(comboBit0.SelectedIndex
                              | (comboBit1.SelectedIndex << 1)
                              | (comboBit2.SelectedIndex << 2)
                              | (comboBit3.SelectedIndex << 3)
                              | (comboBit45.SelectedIndex << 4)
                              | (comboBit6.SelectedIndex << 6)
                              | (comboBit7.SelectedIndex << 7));
            // The spin box's 1 to 256 range keeps the byte cast in 0 to 255; for example, 256
            // gives 255.
            return new byte[] { (byte)(samplePeriod.Value - 1), afe };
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
        /// Places the label at the left and the control at x 200, with rows 28 pixels apart. Combo
        /// boxes become drop-down lists so only listed codes can be picked, which keeps each
        /// SelectedIndex a valid bit value.
        /// </summary>
        private void initRow(int row, Label label, string text, Control control)
        {
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, 18 + row * 28);
            label.Text = text;
            control.Location = new System.Drawing.Point(200, 15 + row * 28);
            control.Size = new System.Drawing.Size(130, 21);
            ComboBox combo = control as ComboBox;
            if (combo != null)
            {
                combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            }
            this.Controls.Add(label);
            this.Controls.Add(control);
        }

        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.samplePeriod = new System.Windows.Forms.NumericUpDown();
            this.comboBit0 = new System.Windows.Forms.ComboBox();
            this.comboBit1 = new System.Windows.Forms.ComboBox();
            this.comboBit2 = new System.Windows.Forms.ComboBox();
            this.comboBit3 = new System.Windows.Forms.ComboBox();
            this.comboBit45 = new System.Windows.Forms.ComboBox();
            this.comboBit6 = new System.Windows.Forms.ComboBox();
            this.comboBit7 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.samplePeriod)).BeginInit();
            this.SuspendLayout();
            // 
            // samplePeriod: readings summed per sample, 1 to 256
            // 
            this.samplePeriod.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.samplePeriod.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            this.samplePeriod.Name = "samplePeriod";
            initRow(0, label1, "Sample period", samplePeriod);
            // 
            // the device register, bit by bit
            // 
            this.comboBit0.Items.AddRange(new object[] { "Disabled (0)", "Enabled (1)" });
            initRow(1, label2, "Interrupt output (bit 0)", comboBit0);
            this.comboBit1.Items.AddRange(new object[] { "Channel (0)", "Temperature (1)" });
            initRow(2, label4, "Channel 0 (bit 1)", comboBit1);
            this.comboBit2.Items.AddRange(new object[] { "Master (0)", "Slave (1)" });
            initRow(3, label3, "Master / slave (bit 2)", comboBit2);
            this.comboBit3.Items.AddRange(new object[] { "Disabled (0)", "Enabled (1)" });
            initRow(4, label5, "Clock output (bit 3)", comboBit3);
            this.comboBit45.Items.AddRange(new object[] { "00", "01", "10", "11" });
            initRow(5, label6, "Low-pass cutoff (bits 4-5)", comboBit45);
            this.comboBit6.Items.AddRange(new object[] { "Disabled (0)", "Enabled (1)" });
            initRow(6, label7, "High-pass filter (bit 6)", comboBit6);
            this.comboBit7.Items.AddRange(new object[] { "Normal (0)", "Low power (1)" });
            initRow(7, label8, "Power mode (bit 7)", comboBit7);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(136, 245);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 29);
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(236, 245);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 29);
            this.buttonCancel.Text = "Cancel";
            // 
            // Arran_AFE
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(345, 290);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Arran_AFE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.samplePeriod)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
