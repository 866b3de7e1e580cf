/*
 * Decodes five CCP bytes into one row of controls per channel, a check box and three drop-down
 * lists, and encodes them back on OK. The dialog keeps the caller's array itself, so the OK click
 * handler writes the results straight into it and Cancel leaves it untouched. The constructor and
 * the handler build the same four control arrays in channel order, so index i stands for channel i
 * and ccp[i] in both directions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// Edits the CCP register of each of one device's five channels: bit 0 channel enable, bits 1-3
    /// gain code, bits 4-5 high-pass cutoff, bits 6-7 transconductance. OK writes the edited bytes
    /// back into the array the caller passed.
    /// </summary>
    public class Arran_CCP : Form
    {
        /// <summary>
        /// The caller's array reference; the dialog's only output is written here.
        /// </summary>
        private byte[] myCCP;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelEnable;
        private System.Windows.Forms.Label labelGain;
        private System.Windows.Forms.Label labelHighPass;
        private System.Windows.Forms.Label labelTransconductance;
        public System.Windows.Forms.CheckBox ch0Bit0;
        public System.Windows.Forms.ComboBox ch0Bit13;
        public System.Windows.Forms.ComboBox ch0Bit45;
        public System.Windows.Forms.ComboBox ch0Bit67;
        public System.Windows.Forms.CheckBox ch1Bit0;
        public System.Windows.Forms.ComboBox ch1Bit13;
        public System.Windows.Forms.ComboBox ch1Bit45;
        public System.Windows.Forms.ComboBox ch1Bit67;
        public System.Windows.Forms.CheckBox ch2Bit0;
        public System.Windows.Forms.ComboBox ch2Bit13;
        public System.Windows.Forms.ComboBox ch2Bit45;
        public System.Windows.Forms.ComboBox ch2Bit67;
        public System.Windows.Forms.CheckBox ch3Bit0;
        public System.Windows.Forms.ComboBox ch3Bit13;
        public System.Windows.Forms.ComboBox ch3Bit45;
        public System.Windows.Forms.ComboBox ch3Bit67;
        public System.Windows.Forms.CheckBox ch4Bit0;
        public System.Windows.Forms.ComboBox ch4Bit13;
        public System.Windows.Forms.ComboBox ch4Bit45;
        public System.Windows.Forms.ComboBox ch4Bit67;

        /// <summary>
        /// ccp holds one byte per channel, channel 0 (the test channel) first.
        /// </summary>
        public Arran_CCP(byte[] ccp)
        {
            InitializeComponent();
            this.Text = Branding.Instance.SETAppName() + " CCP Register Control ";
            myCCP = ccp;

            CheckBox[] enable = { ch0Bit0, ch1Bit0, ch2Bit0, ch3Bit0, ch4Bit0 };
            ComboBox[] gain = { ch0Bit13, ch1Bit13, ch2Bit13, ch3Bit13, ch4Bit13 };
            ComboBox[] highPass = { ch0Bit45, ch1Bit45, ch2Bit45, ch3Bit45, ch4Bit45 };
            ComboBox[] transconductance = { ch0Bit67, ch1Bit67, ch2Bit67, ch3Bit67, ch4Bit67 };
            // ccp needs at least five elements or this loop throws.
            for (int i = 0; i < 5; i++)
            {
                enable[i].Checked = (myCCP[i] & 0x01) == 0x01;
                // For ccp[i] = 0xCB (1100 1011): enable is 1, gain is (0xCB >> 1) & 7 = 5, which
                // selects "2 (101)", high pass is (0xCB >> 4) & 3 = 0, and transconductance is
                // (0xCB >> 6) & 3 = 3.
                gain[i].SelectedIndex = (myCCP[i] >> 1) & 0x07;
                highPass[i].SelectedIndex = (myCCP[i] >> 4) & 0x03;
                transconductance[i].SelectedIndex = (myCCP[i] >> 6) & 0x03;
            }
        }

        /// <summary>
        /// Runs on the OK click before the button's DialogResult closes the form, so the new bytes
        /// are in the caller's array once ShowDialog returns OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            CheckBox[] enable = { ch0Bit0, ch1Bit0, ch2Bit0, ch3Bit0, ch4Bit0 };
            ComboBox[] gain = { ch0Bit13, ch1Bit13, ch2Bit13, ch3Bit13, ch4Bit13 };
            ComboBox[] highPass = { ch0Bit45, ch1Bit45, ch2Bit45, ch3Bit45, ch4Bit45 };
            ComboBox[] transconductance = { ch0Bit67, ch1Bit67, ch2Bit67, ch3Bit67, ch4Bit67 };
            for (int i = 0; i < 5; i++)
            {
                // Inverse of the constructor's decode: the example fields 1, 5, 0, 3 give 1 | 10 |
                // 0 | 192 = 203 = 0xCB, and unused index ranges cannot spill into the next field.
                myCCP[i] = (byte)((enable[i].Checked ? 0x01 : 0x00)
                                  | (gain[i].SelectedIndex << 1)
                                  | (highPass[i].SelectedIndex << 4)
                                  | (transconductance[i].SelectedIndex << 6));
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

        /// <summary>
        /// Rows start at y 40 and are 30 pixels apart. The row number doubles as the channel number
        /// in the label text.
        /// </summary>
        private void initChannelRow(int row, Label label, CheckBox enable, ComboBox gain, ComboBox highPass, ComboBox transconductance)
        {
            int top = 40 + row * 30;
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, top + 3);
            label.Text = "Channel " + row;
            enable.Location = new System.Drawing.Point(100, top + 2);
            enable.Size = new System.Drawing.Size(20, 20);
            gain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // Eight entries, one per three-bit code in order, so the index equals the code; codes
            // 110 and 111 both show gain 1.
            gain.Items.AddRange(new object[] { "64 (000)", "32 (001)", "16 (010)", "8 (011)", "4 (100)", "2 (101)", "1 (110)", "1 (111)" });
            gain.Location = new System.Drawing.Point(150, top);
            gain.Size = new System.Drawing.Size(90, 21);
            highPass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // Filled in code order 00 to 11 so that the index is the field value.
            highPass.Items.AddRange(new object[] { "00", "01", "10", "11" });
            highPass.Location = new System.Drawing.Point(260, top);
            highPass.Size = new System.Drawing.Size(70, 21);
            transconductance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            transconductance.Items.AddRange(new object[] { "00", "01", "10", "11" });
            transconductance.Location = new System.Drawing.Point(350, top);
            transconductance.Size = new System.Drawing.Size(70, 21);
            this.Controls.AddRange(new Control[] { label, enable, gain, highPass, transconductance });
        }

        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelEnable = new System.Windows.Forms.Label();
            this.labelGain = new System.Windows.Forms.Label();
            this.labelHighPass = new System.Windows.Forms.Label();
            this.labelTransconductance = new System.Windows.Forms.Label();
            this.ch0Bit0 = new System.Windows.Forms.CheckBox();
            this.ch0Bit13 = new System.Windows.Forms.ComboBox();
            this.ch0Bit45 = new System.Windows.Forms.ComboBox();
            this.ch0Bit67 = new System.Windows.Forms.ComboBox();
            this.ch1Bit0 = new System.Windows.Forms.CheckBox();
            this.ch1Bit13 = new System.Windows.Forms.ComboBox();
            this.ch1Bit45 = new System.Windows.Forms.ComboBox();
            this.ch1Bit67 = new System.Windows.Forms.ComboBox();
            this.ch2Bit0 = new System.Windows.Forms.CheckBox();
            this.ch2Bit13 = new System.Windows.Forms.ComboBox();
            this.ch2Bit45 = new System.Windows.Forms.ComboBox();
            this.ch2Bit67 = new System.Windows.Forms.ComboBox();
            this.ch3Bit0 = new System.Windows.Forms.CheckBox();
            this.ch3Bit13 = new System.Windows.Forms.ComboBox();
            this.ch3Bit45 = new System.Windows.Forms.ComboBox();
            this.ch3Bit67 = new System.Windows.Forms.ComboBox();
            this.ch4Bit0 = new System.Windows.Forms.CheckBox();
            this.ch4Bit13 = new System.Windows.Forms.ComboBox();
            this.ch4Bit45 = new System.Windows.Forms.ComboBox();
            this.ch4Bit67 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // column headings
            // 
            this.labelEnable.AutoSize = true;
            this.labelEnable.Location = new System.Drawing.Point(90, 15);
            this.labelEnable.Text = "Enable";
            this.labelGain.AutoSize = true;
            this.labelGain.Location = new System.Drawing.Point(150, 15);
            this.labelGain.Text = "Gain (bits 1-3)";
            this.labelHighPass.AutoSize = true;
            this.labelHighPass.Location = new System.Drawing.Point(260, 15);
            this.labelHighPass.Text = "High pass (4-5)";
            this.labelTransconductance.AutoSize = true;
            this.labelTransconductance.Location = new System.Drawing.Point(350, 15);
            this.labelTransconductance.Text = "Transcond. (6-7)";
            this.Controls.AddRange(new Control[] { labelEnable, labelGain, labelHighPass, labelTransconductance });
            // 
            // one row per channel
            // 
            initChannelRow(0, label1, ch0Bit0, ch0Bit13, ch0Bit45, ch0Bit67);
            initChannelRow(1, label2, ch1Bit0, ch1Bit13, ch1Bit45, ch1Bit67);
            initChannelRow(2, label3, ch2Bit0, ch2Bit13, ch2Bit45, ch2Bit67);
            initChannelRow(3, label4, ch3Bit0, ch3Bit13, ch3Bit45, ch3Bit67);
            initChannelRow(4, label5, ch4Bit0, ch4Bit13, ch4Bit45, ch4Bit67);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(226, 200);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 29);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(326, 200);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 29);
            this.buttonCancel.Text = "Cancel";
            // 
            // Arran_CCP
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(440, 245);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Arran_CCP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
