/*
 * Edits one device's six-byte slice of a WUP register array: five numeric bytes, plus a sixth byte
 * packed from three drop-down choices. The constructor decodes the slice into the controls and
 * embeds an OscilloscopeWindow that plots the five values. Apply fetches the array from
 * ezPyro_Evaluation_Tool, clamps the thresholds through checkUpperWUP and checkLowerWUP, repacks
 * byte 5, writes the array back, sets config byte 5 from the chosen active channel, and replots.
 * Apply And Close does the same but refuses to commit or close when clamping changed an entry.
 * Sleep and Wake swap the detector config for the device's channel codes around the tool's sleep
 * or wake call, then restore it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// A device index selects both a six-byte slice in myWUP and a five-slot block in the detector
    /// config, and every handler uses both layouts.
    /// </summary>
    public class Arran_WUP : Form
    {
        private static int ScopeToWUP = 0;                                                                      // Holds the state of the oscilloscope (CTRLW) values when showing this window.
        private static Branding Brand = Branding.Instance;                                                      // Configuration class instance

        /// <summary>
        /// Holds six bytes per device starting at Device * 6: bytes 0-4 mirror wupB0..wupB4, and
        /// byte 5 packs setB02 in bits 0-2, setB35 in bits 3-5 and setB6 in bit 6.
        /// </summary>
        public byte[] myWUP;
        /// <summary>
        /// Built as each instance is constructed, so it takes ScopeToWUP as it stands at that
        /// moment.
        /// </summary>
        public OscilloscopeWindow ScopeWindow = new OscilloscopeWindow(ScopeToWUP, 0);                          // Reflects the state of the oscilloscope CTRLW, includes the device flag.
        /// <summary>
        /// Offset base for every slice access after construction; it is assigned only when Device
        /// is below 4.
        /// </summary>
        private int SelectedDevice;
        /// <summary>
        /// Set by either Apply button; Cancel checks it to decide whether to re-encode the controls
        /// into myWUP before closing.
        /// </summary>
        public bool ApplyClicked;
        /// <summary>
        /// Starts true and is cleared when clamping alters an entered threshold; it is reset to
        /// true after a refusal, so the next attempt is judged afresh.
        /// </summary>
        public bool WUPValsAccepted = true;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApplyAndClose;
        private System.Windows.Forms.NumericUpDown wupB0;
        private System.Windows.Forms.NumericUpDown wupB1;
        private System.Windows.Forms.NumericUpDown wupB2;
        private System.Windows.Forms.NumericUpDown wupB3;
        private System.Windows.Forms.NumericUpDown wupB4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox setB6;
        private System.Windows.Forms.ComboBox setB02;
        private System.Windows.Forms.ComboBox setB35;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button Button_GoToSleep;
        private System.Windows.Forms.Button Button_Wake_Up;

        /// <summary>
        /// linker is stored as myWUP itself, so the controls are filled from the caller's array.
        /// </summary>
        public Arran_WUP(byte[] linker, int Device)
        {
            if (Device < 4)
            {

                SelectedDevice = Device;
                // Must run before addOSWinToPanel and the control writes below, because it creates
                // panel1 and the inputs.
                InitializeComponent();

                // Check branding and set APP Title
                this.Text = Brand.SETAppName() + " WUP Register Control";

                addOSWinToPanel(ScopeWindow, panel1);
                myWUP = linker;

                // Each byte fits the 0-255 NumericUpDown range set in InitializeComponent, so
                // these assignments stay in range.
                wupB0.Value = (Decimal)myWUP[Device * 6 + 0];
                wupB1.Value = (Decimal)myWUP[Device * 6 + 1];

                wupB2.Value = (Decimal)myWUP[Device * 6 + 2];
                wupB3.Value = (Decimal)myWUP[Device * 6 + 3];

                wupB4.Value = (Decimal)myWUP[Device * 6 + 4];

                // Any three-bit value with bit 2 set (4 to 7) collapses to index 4, the single
                // "(1XX)" entry. For example, byte 5 = 0x06 gives 0x06 & 0x04 = 4, while 0x03
                // gives index 3.
                if ((myWUP[SelectedDevice * 6 + 5] & 0x04) == 0x04)                                            // Masks to avoid undefined states in the register
                {
                    this.setB02.SelectedIndex = Convert.ToInt32(myWUP[SelectedDevice * 6 + 5] & 0x04);
                }
                else
                {
                    this.setB02.SelectedIndex = Convert.ToInt32((myWUP[SelectedDevice * 6 + 5] & 0x07));
                }

                // Same decoding for bits 3-5: with byte 5 = 0x28, 0x28 >> 3 = 5 has bit 2 set, so
                // the index is 4.
                if ((myWUP[SelectedDevice * 6 + 5] >> 3 & 0x04) == 0x04)
                {
                    this.setB35.SelectedIndex = Convert.ToInt32(((myWUP[SelectedDevice * 6 + 5] >> 3) & 0x04));
                }
                else
                {
                    this.setB35.SelectedIndex = Convert.ToInt32(((myWUP[SelectedDevice * 6 + 5] >> 3) & 0x07));
                }

                // Bit 6 chooses between the two sleep mode entries.
                this.setB6.SelectedIndex = Convert.ToInt32((myWUP[SelectedDevice * 6 + 5] >> 6) & 0x01);

            }

            byte[] cfg = ezPyro_Evaluation_Tool.getDetectorConfig();

            // Config byte 5 numbers channels 1-based in blocks of five per device; device 2 with
            // "Channel 3" gives 2 * 5 + 4 = 14.
            cfg[5] = (byte)(SelectedDevice * 5 + returnChannelChoice(setB02.Text));
                                        
            ezPyro_Evaluation_Tool.setDetectorConfig(cfg);

            // OSC update         

            ScopeWindow.Plot_WUP(Convert.ToInt32(myWUP[Device * 6 + 0]), Convert.ToInt32(myWUP[Device * 6 + 1]), Convert.ToInt32(myWUP[Device * 6 + 2]), Convert.ToInt32(myWUP[Device * 6 + 3]), Convert.ToInt32(myWUP[Device * 6 + 4]));                                                                                                                                     // Pass WUP Values to the Plots through the OscilloscopeWindow Class.

        }

        /// <summary>
        /// After an Apply, this re-encodes the current controls into myWUP but sends nothing
        /// through setDetectorWUP; the button's DialogResult is Cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (ApplyClicked == true)
            {
                myWUP[SelectedDevice * 6 + 0] = (byte)wupB0.Value;
                myWUP[SelectedDevice * 6 + 1] = (byte)wupB1.Value;
                myWUP[SelectedDevice * 6 + 2] = (byte)wupB2.Value;
                myWUP[SelectedDevice * 6 + 3] = (byte)wupB3.Value;
                myWUP[SelectedDevice * 6 + 4] = (byte)wupB4.Value;
                // Byte 5 is zeroed first so the three ORs below build it from scratch; indexes 2,
                // 4 and 1 give 2 | 32 | 64 = 98.
                myWUP[SelectedDevice * 6 + 5] = (byte)0;                                            // Masks to avoid undefined states in the register
                myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte(setB02.SelectedIndex)));
                myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte((setB35.SelectedIndex) << 3)));
                myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte(setB6.SelectedIndex) << 6));
                
            }

            Close();
        }

    
        /// <summary>
        /// Fetches a fresh WUP array before editing, so only the selected device's slice is
        /// replaced.
        /// </summary>
        private void buttonApply_ClickAndClose(object sender, EventArgs e)
        {
            byte[] tempA = new byte[2];

            myWUP = ezPyro_Evaluation_Tool.getDetectorWUP();

                tempA = ezPyro_Evaluation_Tool.checkUpperWUP((byte)wupB0.Value, (byte)wupB1.Value);               // Check the limits for any bias against the hardware.

                // The && with WUPValsAccepted chains the two checks, so the lower pass cannot undo
                // a failure from the upper pass.
                if (tempA[0] == (byte)wupB0.Value && tempA[1] == (byte)wupB1.Value && WUPValsAccepted != false)
                {
                    WUPValsAccepted = true;
                }
                else
                {
                    WUPValsAccepted = false;
                }

                // Clamped values are stored even on failure, so Refresh_GUI can show the user what
                // the checks returned.
                myWUP[SelectedDevice * 6 + 0] = tempA[0];
                myWUP[SelectedDevice * 6 + 1] = tempA[1];

                tempA = ezPyro_Evaluation_Tool.checkLowerWUP((byte)wupB2.Value, (byte)wupB3.Value);

                if (tempA[0] == (byte)wupB2.Value && tempA[1] == (byte)wupB3.Value && WUPValsAccepted != false)
                {
                    WUPValsAccepted = true;                                                                 // The bias values have been accepted.
                }
                else
                {
                    WUPValsAccepted = false;
                }

                myWUP[SelectedDevice * 6 + 2] = tempA[0];
                myWUP[SelectedDevice * 6 + 3] = tempA[1];
            
            myWUP[SelectedDevice * 6 + 4] = (byte)wupB4.Value;
            myWUP[SelectedDevice * 6 + 5] = (byte)0;
            myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte(setB02.SelectedIndex)));
            myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte((setB35.SelectedIndex) << 3)));
            myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte(setB6.SelectedIndex) << 6));            

            // Rewrites the controls from myWUP, so clamped thresholds and the collapsed channel
            // index appear before the commit or the error box.
            Refresh_GUI();

            if (WUPValsAccepted)                                // If TRUE then continue as normal
            {

                ApplyClicked = true;
                // Commits the whole array, including other devices' slices, before the config and
                // plot updates.
                ezPyro_Evaluation_Tool.setDetectorWUP(myWUP);

                byte[] cfg = ezPyro_Evaluation_Tool.getDetectorConfig();

                cfg[5] = (byte)(SelectedDevice*5 + returnChannelChoice(setB02.Text));
                                
                ezPyro_Evaluation_Tool.setDetectorConfig(cfg);

                // OSC update         

                ScopeWindow.Plot_WUP(Convert.ToInt32(myWUP[SelectedDevice * 6 + 0]), Convert.ToInt32(myWUP[SelectedDevice * 6 + 1]), Convert.ToInt32(myWUP[SelectedDevice * 6 + 2]), Convert.ToInt32(myWUP[SelectedDevice * 6 + 3]), Convert.ToInt32(myWUP[SelectedDevice * 6 + 4]));       // Pass WUP Values to the Plots through the OscilloscopeWindow Class.

                Close();                                        // Do not close the window if the bias values are out of range.
            }
            else
            {                
                MessageBox.Show("WUP values not accepted.", "Error");           // Message Box giving feedback to user.
                WUPValsAccepted = true;                                         // Return to default to avoid confusion.
            }
        }

        /// <summary>
        /// Uses the same encoding and commit as Apply And Close, but always commits the clamped
        /// values and leaves the window open.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {


            // Set first, so a later Cancel re-encodes the controls into myWUP.
            ApplyClicked = true;

            myWUP = ezPyro_Evaluation_Tool.getDetectorWUP();

            byte[] tempB = new byte[2];

            tempB = ezPyro_Evaluation_Tool.checkUpperWUP((byte)wupB0.Value, (byte)wupB1.Value);

            myWUP[SelectedDevice * 6 + 0] = tempB[0];
            myWUP[SelectedDevice * 6 + 1] = tempB[1];

            tempB = ezPyro_Evaluation_Tool.checkLowerWUP((byte)wupB2.Value, (byte)wupB3.Value);

            myWUP[SelectedDevice * 6 + 2] = tempB[0];
            myWUP[SelectedDevice * 6 + 3] = tempB[1];

            myWUP[SelectedDevice * 6 + 4] = (byte)wupB4.Value;
            myWUP[SelectedDevice * 6 + 5] = (byte)0;
            myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte(setB02.SelectedIndex)));
            myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte((setB35.SelectedIndex) << 3)));
            myWUP[SelectedDevice * 6 + 5] = (byte)(myWUP[SelectedDevice * 6 + 5] | (Convert.ToByte(setB6.SelectedIndex) << 6));
            

            Refresh_GUI();

            ezPyro_Evaluation_Tool.setDetectorWUP(myWUP);

            byte[] cfg = ezPyro_Evaluation_Tool.getDetectorConfig();

            cfg[5] = (byte)(SelectedDevice*5 + returnChannelChoice(setB02.Text));
                                        
            ezPyro_Evaluation_Tool.setDetectorConfig(cfg);

            // OSC update         

            ScopeWindow.Plot_WUP(Convert.ToInt32(myWUP[SelectedDevice * 6 + 0]), Convert.ToInt32(myWUP[SelectedDevice * 6 + 1]), Convert.ToInt32(myWUP[SelectedDevice * 6 + 2]), Convert.ToInt32(myWUP[SelectedDevice * 6 + 3]), Convert.ToInt32(myWUP[SelectedDevice * 6 + 4]));       // Pass WUP Values to the Plots through the OscilloscopeWindow Class.
        }

        /// <summary>
        /// Embeds a Form inside the panel. TopLevel must be false before Controls.Add, which
        /// rejects top-level forms. The axis limits go on propertiesForm before Show.
        /// </summary>
        private void addOSWinToPanel(OscilloscopeWindow osWind, Panel pan)
        {
            osWind.TopLevel = false;
            osWind.Size = pan.Size;

            osWind.propertiesForm.yMax = 18000;
            osWind.propertiesForm.yMin = -18000;

            osWind.propertiesForm.xMax = 400;

            osWind.propertiesForm.gridSpacing = 4000;
            pan.Controls.Add(osWind);
            osWind.Show();
        }

        private void setB02_SelectedIndexChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Maps a channel entry's text to 1-5 for the config block; text matching no entry returns
        /// 0, so the device's block base alone would be used.
        /// </summary>
        private byte returnChannelChoice(string ChannelChoice)
        {
            byte choice = 0;

            switch (ChannelChoice)
            {
                case "Channel 0  - (000)":
                    {
                        choice = Convert.ToByte(1);
                        break;
                    }
                case "Channel 1  - (001)":
                    {
                        choice = Convert.ToByte(2);
                        break;
                    }
                case "Channel 2  - (010)":
                    {
                        choice = Convert.ToByte(3);
                        break;
                    }
                case "Channel 3  - (011)":
                    {
                        choice = Convert.ToByte(4);
                        break;
                    }
                case "Channel 4  - (1XX)":
                    {
                        choice = Convert.ToByte(5);
                        break;
                    }
            }

            return choice;
        }

        /// <summary>
        /// Installs a seven-byte config made of the device's five channel codes (device 1: 6 to 10)
        /// and two zeros, calls the tool's sleep routine, then restores the previous config.
        /// </summary>
        private void Button_GoToSleep_Click(object sender, EventArgs e)
        {
                        byte[] tempB;
            byte[] cfg = {(byte)(SelectedDevice * 5 + 1), (byte)(SelectedDevice * 5 + 2), (byte)(SelectedDevice * 5 + 3), (byte)(SelectedDevice * 5 + 4), (byte)(SelectedDevice * 5 + 5), 0, 0};
            tempB = new byte[7];
            // Captured before setDetectorConfig so the prior config can be put back after the
            // call.
            tempB = ezPyro_Evaluation_Tool.getDetectorConfig();
            ezPyro_Evaluation_Tool.setDetectorConfig(cfg);
            ezPyro_Evaluation_Tool.sleepFromOtherForm();
            ezPyro_Evaluation_Tool.setDetectorConfig(tempB);
        }

        /// <summary>
        /// Performs the same save, swap and restore as the sleep handler, around the tool's wake-up
        /// call.
        /// </summary>
        private void Button_Wake_Up_Click(object sender, EventArgs e)
        {
            byte[] tempB;
            byte[] cfg = { (byte)(SelectedDevice * 5 + 1), (byte)(SelectedDevice * 5 + 2), (byte)(SelectedDevice * 5 + 3), (byte)(SelectedDevice * 5 + 4), (byte)(SelectedDevice * 5 + 5), 0, 0 };

            tempB = new byte[7];

            tempB = ezPyro_Evaluation_Tool.getDetectorConfig();
            ezPyro_Evaluation_Tool.setDetectorConfig(cfg);
            ezPyro_Evaluation_Tool.wakeupFromOtherForm();
            ezPyro_Evaluation_Tool.setDetectorConfig(tempB);
        }

        /// <summary>
        /// Repeats the constructor's decoding from the current myWUP, including the collapse of
        /// values 4-7 to index 4.
        /// </summary>
        private void Refresh_GUI()
        {
            int Device = SelectedDevice;
            wupB0.Value = (Decimal)myWUP[Device * 6 + 0];
            wupB1.Value = (Decimal)myWUP[Device * 6 + 1];

            wupB2.Value = (Decimal)myWUP[Device * 6 + 2];
            wupB3.Value = (Decimal)myWUP[Device * 6 + 3];

            wupB4.Value = (Decimal)myWUP[Device * 6 + 4];

            if ((myWUP[SelectedDevice * 6 + 5] & 0x04) == 0x04)                                            // Masks to avoid undefined states in the register
            {
                this.setB02.SelectedIndex = Convert.ToInt32(myWUP[SelectedDevice * 6 + 5] & 0x04);
            }
            else
            {
                this.setB02.SelectedIndex = Convert.ToInt32((myWUP[SelectedDevice * 6 + 5] & 0x07));
            }

            if ((myWUP[SelectedDevice * 6 + 5] >> 3 & 0x04) == 0x04)
            {
                this.setB35.SelectedIndex = Convert.ToInt32(((myWUP[SelectedDevice * 6 + 5] >> 3) & 0x04));
            }
            else
            {
                this.setB35.SelectedIndex = Convert.ToInt32(((myWUP[SelectedDevice * 6 + 5] >> 3) & 0x07));
            }

            this.setB6.SelectedIndex = Convert.ToInt32((myWUP[SelectedDevice * 6 + 5] >> 6) & 0x01);


        }

        // Tells this window what state the oscilloscope window was in at the time
        // the user opened the register control.
        public static void setWUPScopeSetting(int PassedScopeSetting)
        {
            // Affects only windows constructed afterwards; an open window keeps the setting it was
            // built with.
            Arran_WUP.ScopeToWUP = PassedScopeSetting;
        }

        public static int getWUPScopeSetting()
        {
            return Arran_WUP.ScopeToWUP;
        }

        /// <summary>
        /// Releases the designer components, then lets Form dispose its controls, including the
        /// ScopeWindow held in panel1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. ControlBox is false and CancelButton is buttonCancel, so Escape or the
        /// buttons are the ways to close the window.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApplyAndClose = new System.Windows.Forms.Button();
            this.wupB0 = new System.Windows.Forms.NumericUpDown();
            this.wupB1 = new System.Windows.Forms.NumericUpDown();
            this.wupB2 = new System.Windows.Forms.NumericUpDown();
            this.wupB3 = new System.Windows.Forms.NumericUpDown();
            this.wupB4 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.setB6 = new System.Windows.Forms.ComboBox();
            this.setB02 = new System.Windows.Forms.ComboBox();
            this.setB35 = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonApply = new System.Windows.Forms.Button();
            this.Button_GoToSleep = new System.Windows.Forms.Button();
            this.Button_Wake_Up = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.wupB0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wupB1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wupB2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wupB3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wupB4)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(144, 252);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(112, 29);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApplyAndClose
            // 
            this.buttonApplyAndClose.Location = new System.Drawing.Point(242, 310);
            this.buttonApplyAndClose.Name = "buttonApplyAndClose";
            this.buttonApplyAndClose.Size = new System.Drawing.Size(112, 29);
            this.buttonApplyAndClose.TabIndex = 2;
            this.buttonApplyAndClose.Text = "Apply And Close";
            this.buttonApplyAndClose.UseVisualStyleBackColor = true;
            this.buttonApplyAndClose.Click += new System.EventHandler(this.buttonApply_ClickAndClose);
            // 
            // wupB0
            // 
            this.wupB0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wupB0.Location = new System.Drawing.Point(180, 22);
            this.wupB0.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.wupB0.Name = "wupB0";
            this.wupB0.Size = new System.Drawing.Size(76, 20);
            this.wupB0.TabIndex = 4;
            // 
            // wupB1
            // 
            this.wupB1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wupB1.Location = new System.Drawing.Point(180, 48);
            this.wupB1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.wupB1.Name = "wupB1";
            this.wupB1.Size = new System.Drawing.Size(76, 20);
            this.wupB1.TabIndex = 5;
            // 
            // wupB2
            // 
            this.wupB2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wupB2.Location = new System.Drawing.Point(180, 87);
            this.wupB2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.wupB2.Name = "wupB2";
            this.wupB2.Size = new System.Drawing.Size(76, 20);
            this.wupB2.TabIndex = 6;
            // 
            // wupB3
            // 
            this.wupB3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wupB3.Location = new System.Drawing.Point(180, 113);
            this.wupB3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.wupB3.Name = "wupB3";
            this.wupB3.Size = new System.Drawing.Size(76, 20);
            this.wupB3.TabIndex = 7;
            // 
            // wupB4
            // 
            this.wupB4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wupB4.Location = new System.Drawing.Point(180, 157);
            this.wupB4.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.wupB4.Name = "wupB4";
            this.wupB4.Size = new System.Drawing.Size(76, 20);
            this.wupB4.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.label1.Location = new System.Drawing.Point(29, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Upper High Wake Threshold";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.label2.Location = new System.Drawing.Point(31, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(141, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Upper Low Wake Threshold";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(255)))), ((int)(((byte)(213)))));
            this.label3.Location = new System.Drawing.Point(31, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Lower High Wake Threshold";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(255)))), ((int)(((byte)(213)))));
            this.label4.Location = new System.Drawing.Point(31, 115);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(141, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Lower Low Wake Threshold";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.DodgerBlue;
            this.label5.Location = new System.Drawing.Point(43, 159);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(129, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Wake Up Time Threshold";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(299, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Dark Pixel Channel";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(292, 50);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(104, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Active Pixel Channel";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(308, 134);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "Sleep ModeType";
            // 
            // setB6
            // 
            this.setB6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setB6.FormattingEnabled = true;
            this.setB6.Items.AddRange(new object[] {
            "One Channel (Active Pixel only)",
            "Two Channel (Active - Dark Pixels)"});
            this.setB6.Location = new System.Drawing.Point(402, 131);
            this.setB6.Name = "setB6";
            this.setB6.Size = new System.Drawing.Size(123, 21);
            this.setB6.TabIndex = 17;
            // 
            // setB02
            // 
            this.setB02.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setB02.FormattingEnabled = true;
            this.setB02.Items.AddRange(new object[] {
            "Channel 0  - (000)",
            "Channel 1  - (001)",
            "Channel 2  - (010)",
            "Channel 3  - (011)",
            "Channel 4  - (1XX)"});
            this.setB02.Location = new System.Drawing.Point(402, 47);
            this.setB02.Name = "setB02";
            this.setB02.Size = new System.Drawing.Size(123, 21);
            this.setB02.TabIndex = 18;
            this.setB02.SelectedIndexChanged += new System.EventHandler(this.setB02_SelectedIndexChanged);
            // 
            // setB35
            // 
            this.setB35.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.setB35.FormattingEnabled = true;
            this.setB35.Items.AddRange(new object[] {
            "Channel 0  - (000)",
            "Channel 1  - (001)",
            "Channel 2  - (010)",
            "Channel 3  - (011)",
            "Channel 4  - (1XX)"});
            this.setB35.Location = new System.Drawing.Point(402, 89);
            this.setB35.Name = "setB35";
            this.setB35.Size = new System.Drawing.Size(123, 21);
            this.setB35.TabIndex = 19;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(580, 36);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(485, 389);
            this.panel1.TabIndex = 20;
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(144, 207);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(112, 29);
            this.buttonApply.TabIndex = 21;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // Button_GoToSleep
            // 
            this.Button_GoToSleep.Location = new System.Drawing.Point(339, 207);
            this.Button_GoToSleep.Name = "Button_GoToSleep";
            this.Button_GoToSleep.Size = new System.Drawing.Size(112, 29);
            this.Button_GoToSleep.TabIndex = 22;
            this.Button_GoToSleep.Text = "Go To Sleep";
            this.Button_GoToSleep.UseVisualStyleBackColor = true;
            this.Button_GoToSleep.Click += new System.EventHandler(this.Button_GoToSleep_Click);
            // 
            // Button_Wake_Up
            // 
            this.Button_Wake_Up.Location = new System.Drawing.Point(339, 252);
            this.Button_Wake_Up.Name = "Button_Wake_Up";
            this.Button_Wake_Up.Size = new System.Drawing.Size(112, 29);
            this.Button_Wake_Up.TabIndex = 23;
            this.Button_Wake_Up.Text = "Wake Up";
            this.Button_Wake_Up.UseVisualStyleBackColor = true;
            this.Button_Wake_Up.Click += new System.EventHandler(this.Button_Wake_Up_Click);
            // 
            // Arran_WUP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1113, 466);
            this.ControlBox = false;
            this.Controls.Add(this.Button_Wake_Up);
            this.Controls.Add(this.Button_GoToSleep);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.setB35);
            this.Controls.Add(this.setB02);
            this.Controls.Add(this.setB6);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.wupB4);
            this.Controls.Add(this.wupB3);
            this.Controls.Add(this.wupB2);
            this.Controls.Add(this.wupB1);
            this.Controls.Add(this.wupB0);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApplyAndClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Arran_WUP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ezPyro Evaluation Tool WUP Register Control";
            ((System.ComponentModel.ISupportInitialize)(this.wupB0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wupB1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wupB2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wupB3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wupB4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
