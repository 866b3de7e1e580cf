/*
 * Handles the form's device-selection buttons, emitter timing inputs, scope channel pickers and
 * the test-sequence start/stop button, all through the static Detector object. The U1 to U4
 * buttons mark one device green and switch Detector's Config to that device's five channel codes
 * only while ChangeDevice refills the CCP, AFE and WUP boxes, then hand the earlier Config back.
 * The five emitter Apply handlers share EmitterPeriod, EmitterOnTime and EmitterOffTime. Each
 * converts its own box's text, derives the other values so that on plus off equals the period, and
 * sends the two times with SetEmitterTimings. The scope combo handlers remember one index per
 * combo, refuse a channel another combo already shows, and write each accepted choice into Config
 * slots 0 to 4. fillChannelOptions reads DevicesAvailable, which buttonVisibilty sets, so the list
 * length and default picks follow the last device count read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool : Form
    {
        /// <summary>
        /// Static, so all instances of this form share one detector object; the handlers here reach
        /// the board only through it.
        /// </summary>
        private static PYDK_Asic_Arran_v01 Detector;

        /// <summary>
        /// Zeroed by the Start branch of buttonSequence_Click just before processTestSequence is
        /// called.
        /// </summary>
        public byte SequenceState;
        /// <summary>
        /// The typed file name without its last four characters and, when they parse to a non-zero
        /// number, without its trailing digits; see buttonSequence_Click.
        /// </summary>
        private String RootFilename;
        /// <summary>
        /// Number parsed from the digits that end the root name, 0 when there are none; it must be
        /// below 7 on a restricted board, or below 560 otherwise, for a sequence to start.
        /// </summary>
        private ushort FN;
        /// <summary>
        /// Device count from ReturnNumberOfDevices; it sizes the channel list at four names per
        /// device and decides which of button1 to button4 are visible.
        /// </summary>
        private byte DevicesAvailable = 0;
        /// <summary>
        /// Board type last read by updateBoardNumberText and shown in label15.
        /// </summary>
        private byte BoardConnected = 0;
        /// <summary>
        /// Zero-based index of the device whose button is green: 0 for U1 up to 3 for U4.
        /// </summary>
        public byte DeviceSelected = 0;
        /// <summary>
        /// Last accepted SelectedIndex of comboBox1 to comboBox5, one field per combo; a change
        /// refused as a duplicate puts the combo back to this value.
        /// </summary>
        private int Scope1Index = 0;
        private int Scope2Index = 0;
        private int Scope3Index = 0;
        private int Scope4Index = 0;
        private int Scope5Index = 0;
        /// <summary>
        /// While true, clicks on the U1 to U4 buttons do nothing.
        /// </summary>
        private bool MultiProgrammingMode = false;

        private System.Windows.Forms.Panel panel0;
        private System.Windows.Forms.TextBox textFileName;
        private System.Windows.Forms.Label labelCountdownT;
        private System.Windows.Forms.Label labelCountdownD;
        private System.Windows.Forms.Button buttonSequence;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelChopper;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox DutyCyclePercentageInputBox;
        private System.Windows.Forms.TextBox DutyCycleOffTime;
        private System.Windows.Forms.TextBox DutyCycleOnTime;
        private System.Windows.Forms.TextBox FrequencyInputBox;
        private System.Windows.Forms.Label EmitterStateDisplay;
        private System.Windows.Forms.TextBox EmitterPeriodInputBox;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label22;

        // The five scopes, created by the constructor; scope N plots frame channel Config[N].
        private OscilloscopeWindow Osc0;
        private OscilloscopeWindow Osc1;
        private OscilloscopeWindow Osc2;
        private OscilloscopeWindow Osc3;
        private OscilloscopeWindow Osc4;
        private ConvertSamples_Arran toShorts;
        private static ConvertSamplesToMixedTypeArray_Arran toMixed;
        private ezPyroTestNoiseDataSettleCheck SettleCheck;
        private DataWindowing DataWindow;
        private WindowedDataAverageDriftRemoval RemoveMeanDrift;

        // Capture state: noSamplesLeft is -1 while no capture runs.
        private System.IO.StreamWriter outFile;
        private uint SampleTime;
        private int SamplesReceived;
        private bool FreqLocked = true;
        private DateTime startTime = DateTime.MinValue;
        private int noSamplesLeft = -1;
        private int NumSamples;
        private int OutputCounter;
        /// <summary>
        /// 8192 entries of five values each; DateAndTime, FrameCt and EmitterState below have the
        /// same 8192 length.
        /// </summary>
        private uint[,] ChannelValue = new uint[8192, 5];
        private double[] Sum = new double[5];
        private uint[] MaxValue = new uint[5];
        private uint[] MinValue = new uint[5];
        private uint[] DateAndTime = new uint[8192];
        private uint[] FrameCt = new uint[8192];
        private byte[] EmitterState = new byte[8192];

        // Test sequence and optical chopper.
        private bool MC2000Present = false;
        private System.IO.Ports.SerialPort MC2000Port = null;
        private string Freq;
        private string PrevFreq;
        private string FeedbackCap;
        private string HighPass;
        private string Transconductant;
        private string LowPass;
        private bool ChopperTestComplete;
        private byte LockingDeadtime;
        private byte SequencedAFEP;
        private byte SequencedCCP;
        private byte CCPSequenceCtr;
        private byte SequencedFreq;

        // View layout: one of the three is set.
        private bool DetailedView = false;
        private bool MultipleSinglePixelSensorView = true;
        private bool Single2x2SensorView = false;

        // Register copies: AFE byte 0 shared plus one per device, five CCP bytes per device, six WUP
        // bytes per device.
        private byte[] regAFECopy = new byte[5];
        private byte[,] regCCPCopy = new byte[4, 5];
        private byte[] regWUPCopy = new byte[24];

        private string DefaultConfigFilePath;
        private bool wasActive;
        private byte watchdog = 0;
        // Counted down by the 250 ms watchdog tick, so 8 shows a saturation for 2 s.
        private const byte SaturationDisplayTime = 8;
        private byte[] SaturationCounter = new byte[5];
        private bool ApplyAllClicked;
        private int WarningCounter;
        private int TestVar;

        // CSV capture.
        private System.Windows.Forms.CheckBox SuppressCSVSaturationWarning = new System.Windows.Forms.CheckBox();
        private char tempSplit = ',';
        private bool TimedWriteToCSV;
        private uint TotalTimePeriod;
        private uint WaitCSVWritingCounter;
        private uint WriteCSVWritingCounter;

        private string OldRegSetting;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxRegisters;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button buttonWUP;
        private System.Windows.Forms.TextBox textBoxWUP5;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Button buttonRefreshWUP;
        private System.Windows.Forms.Button buttonApplyWUP;
        private System.Windows.Forms.TextBox textBoxWUP0;
        private System.Windows.Forms.TextBox textBoxWUP1;
        private System.Windows.Forms.TextBox textBoxWUP2;
        private System.Windows.Forms.TextBox textBoxWUP3;
        private System.Windows.Forms.TextBox textBoxWUP4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button buttonAFE;
        private System.Windows.Forms.Button buttonRefreshAFE;
        private System.Windows.Forms.Button buttonApplyAFE;
        private System.Windows.Forms.TextBox textBoxAFE0;
        private System.Windows.Forms.TextBox textBoxAFE1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonCCP;
        private System.Windows.Forms.Button buttonRefreshCCP;
        private System.Windows.Forms.Button buttonApplyCCP;
        private System.Windows.Forms.TextBox textBoxCCP0;
        private System.Windows.Forms.TextBox textBoxCCP1;
        private System.Windows.Forms.TextBox textBoxCCP2;
        private System.Windows.Forms.TextBox textBoxCCP3;
        private System.Windows.Forms.TextBox textBoxCCP4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button SaveDefault;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.Button MultiSensorViewSensor3Apply;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Button MultiViewSensor3WUP;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TextBox MultiViewSensor3WUP_WT_TextBox;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.TextBox MultiViewSensor3WUP_LLT_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor3WUP_Settings_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor3WUP_LHT_TextBox;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.TextBox MultiViewSensor3WUP_ULT_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor3WUP_UHT_TextBox;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.Button MultiViewSensor3CCP;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.TextBox MultiViewSensor3CCPTextBox;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.Button MultiViewSensor3AFE;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.TextBox MultiViewSensor3AFE0TextBox;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.TextBox MultiViewSensor3AFE1TextBox;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.Button MultiSensorViewSensor2Apply;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.Button MultiViewSensor2WUP;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TextBox MultiViewSensor2WUP_WT_TextBox;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox MultiViewSensor2WUP_LLT_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor2WUP_Settings_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor2WUP_LHT_TextBox;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.TextBox MultiViewSensor2WUP_ULT_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor2WUP_UHT_TextBox;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.Button MultiViewSensor2CCP;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.TextBox MultiViewSensor2CCPTextBox;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Button MultiViewSensor2AFE;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.TextBox MultiViewSensor2AFE0TextBox;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.TextBox MultiViewSensor2AFE1TextBox;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label Scope1SaturatedText;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label Scope2SaturatedText;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label Scope3SaturatedText;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label Scope4SaturatedText;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageFast;
        private System.Windows.Forms.Label radioSamples;
        private System.Windows.Forms.Label labelMultiStep;
        private System.Windows.Forms.TextBox textBoxMultiFast;
        private System.Windows.Forms.GroupBox groupBoxSaveAs;
        private System.Windows.Forms.Button buttonOpenFile;
        private System.Windows.Forms.Button buttonCapture;
        private System.Windows.Forms.TabPage tabPageTest;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox comboBoxMeasureType;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox textTest7Samp;
        private System.Windows.Forms.GroupBox groupBoxDirectory;
        private System.Windows.Forms.Button buttonOpenDir;
        private System.Windows.Forms.TextBox textBox_Test01Dir;
        private System.Windows.Forms.Button button_CaptureTest;
        private System.Windows.Forms.TextBox textTest06Com;
        private System.Windows.Forms.TextBox textTest04Pow;
        private System.Windows.Forms.TextBox textTest03Freq;
        private System.Windows.Forms.TextBox textTest02Num;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TabPage tabPageScope;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBoxScopeView;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupBoxScopeControl;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label_chart_maxmin;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.NumericUpDown numericUpDown_GridSpacing;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.NumericUpDown numericUpDown_PlotRangeX;
        private System.Windows.Forms.NumericUpDown numericUpDown_PlotMinY;
        private System.Windows.Forms.NumericUpDown numericUpDown_PlotMaxY;
        private System.Windows.Forms.Button button_PlotScaling;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button ApplyDutyCyclePercentageTextBox;
        private System.Windows.Forms.Button ApplyOffTimeDutyCycle;
        private System.Windows.Forms.Button ApplyOnTimeDutyCycle;
        private System.Windows.Forms.Button ApplyEmitterPeriod;
        private System.Windows.Forms.Button ApplyFrequency;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label DutyCyclePercentageOnLabel;
        private System.Windows.Forms.Label DutyCycleControlLabel;
        private System.Windows.Forms.Label OffTimeLabel;
        private System.Windows.Forms.Label OnTimeLabel;
        private System.Windows.Forms.Label FrequencyInputBoxLabel;
        private System.Windows.Forms.Button EmitterOnOffButton;
        private System.Windows.Forms.Label EmitterControlLabel;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPort;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelAsic;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVFileOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gasConcentrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rescanPortsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gUILayoutOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multipleSinglePixelSensorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem single2x2SensorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailedViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Timer timerFreq;
        private System.Windows.Forms.Timer timerCapture;
        private System.Windows.Forms.GroupBox groupBoxCommands;
        private System.Windows.Forms.Button buttonFIFOReset;
        private System.Windows.Forms.Button buttonResetHW;
        private System.Windows.Forms.Button buttonResetFull;
        private System.Windows.Forms.Button buttonResetSoft;
        private System.Windows.Forms.Button buttonWakeUp;
        private System.Windows.Forms.Button buttonGoToSleep;
        private System.Windows.Forms.GroupBox groupBox21;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Button MultiSensorViewSensor4Apply;
        private System.Windows.Forms.GroupBox groupBox22;
        private System.Windows.Forms.Button MultiViewSensor4WUP;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.TextBox MultiViewSensor4WUP_WT_TextBox;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.TextBox MultiViewSensor4WUP_LLT_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor4WUP_Settings_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor4WUP_LHT_TextBox;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.TextBox MultiViewSensor4WUP_ULT_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor4WUP_UHT_TextBox;
        private System.Windows.Forms.GroupBox groupBox23;
        private System.Windows.Forms.Button MultiViewSensor4CCP;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.TextBox MultiViewSensor4CCPTextBox;
        private System.Windows.Forms.GroupBox groupBox24;
        private System.Windows.Forms.Button MultiViewSensor4AFE;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.TextBox MultiViewSensor4AFE0TextBox;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.TextBox MultiViewSensor4AFE1TextBox;
        private System.Windows.Forms.GroupBox groupBox25;
        private System.Windows.Forms.GroupBox groupBoxStatus;
        private System.Windows.Forms.Label labelSampleRate;
        private System.Windows.Forms.Label labelAsicVer;
        private System.Windows.Forms.Label labelDataRate;
        private System.Windows.Forms.Label labelStLow;
        private System.Windows.Forms.Label labelStSleep;
        private System.Windows.Forms.Label labelStNorm;
        private System.Windows.Forms.Label labelStStream;
        private System.Windows.Forms.Label labelStConn;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.Button MultiSensorViewSensor1Apply;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Button MultiViewSensor1WUP;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox MultiViewSensor1WUP_WT_TextBox;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox MultiViewSensor1WUP_LLT_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor1WUP_Settings_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor1WUP_LHT_TextBox;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox MultiViewSensor1WUP_ULT_TextBox;
        private System.Windows.Forms.TextBox MultiViewSensor1WUP_UHT_TextBox;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox MultiViewSensor1CCPTextBox;
        private System.Windows.Forms.Button MultiViewSensor1CCP;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Button MultiViewSensor1AFEClick;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox MultiViewSensor1AFE0TextBox;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.TextBox MultiViewSensor1AFE1TextBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Timer timerWDog;
        private System.Windows.Forms.Timer timerCSV;
        private System.Windows.Forms.Label writeStatus;


        /// <summary>
        /// Start/stop toggle keyed on the button's own caption: the caption is the only thing that
        /// tells the two branches apart, so code that renames this button changes which branch the
        /// next click runs.
        /// </summary>
        private void buttonSequence_Click(object sender, EventArgs e)
        {
            try
            {
                if (buttonSequence.Text == "Stop Test Sequence")
                {
                    // Stop path: the output file is closed before testDataCaptureEnable hands back
                    // the normal capture controls.
                    closeOutFile();

                    toolStripStatusLabelChopper.Text = "";
                    buttonSequence.Text = "Start Test Sequence";
                    buttonSequence.ForeColor = System.Drawing.Color.Black;
                    labelCountdownT.Visible = false;
                    labelCountdownD.Visible = false;

                    testDataCaptureEnable();
                }
                else
                {
                    // Start path: an empty name is refused with the message below and no field is
                    // changed.
                    String InputFileName = textFileName.Text;

                    if (InputFileName != null && InputFileName != "")
                    {
                        FN = 0;
                        // Drops the last four characters, the extension part, so "run012.csv"
                        // gives "run012". A name shorter than four characters throws here, and the
                        // catch below reports it.
                        RootFilename = InputFileName.Substring(0, InputFileName.Length - 4);

                        int I = 0;
                        while (true)
                        {
                            string num = RootFilename.Substring(RootFilename.Length - I - 1, I + 1);

                            int myInt;
                            // Digits only: a hyphen before the number is part of the root name.
                            bool isNum = int.TryParse(num, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out myInt);
                            if (!isNum) break;

                            FN = (ushort)myInt;
                            I++;
                        };

                        // Only a non-zero number is stripped: "run012" leaves the root "run", but
                        // "run000" keeps its digits because FN ends at 0, and the sequence is
                        // started with file number 0.
                        if (FN != 0) RootFilename = RootFilename.Substring(0, RootFilename.Length - I);
                        // Reset before processTestSequence runs, so the new sequence begins from
                        // state 0 rather than from a value an earlier run left.
                        SequenceState = 0;

                        // The allowed file numbers depend on the board mode: 0 to 6 with
                        // RestrictedPerformance, 0 to 559 otherwise. For example, "run007.csv" on
                        // a restricted board gets "Invalid File number".
                        if (FN < (Detector.RestrictedPerformance ? 7 : 560))
                        {
                            // The sample multiplier is read before streaming stops and a file
                            // opens: text that is not a number ends here, in the message below.
                            Convert.ToInt32(textBoxMultiFast.Text);
                            // The caption and colour change only after processTestSequence
                            // returns. If it throws, the catch reports the error, the button still
                            // reads Start, and capture stays enabled.
                            processTestSequence(FN);
                            buttonSequence.Text = "Stop Test Sequence";
                            buttonSequence.ForeColor = System.Drawing.Color.Red;

                            testDataCaptureDisable();
                        }
                        else
                        {
                            MessageBox.Show("Invalid File number", "Error!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid File path", "Error!");
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from either branch shows its full text here, including bad
                // multiplier text or a failing board call. Fields set before the throw, such as FN
                // and RootFilename, keep the values they had reached.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Points Detector at device Ux and refills the register text boxes from that device's CCP
        /// and AFE registers, plus its WUP registers when performance isn't restricted. The U1 to
        /// U4 handlers set Config around this call.
        /// </summary>
        private void ChangeDevice(byte Ux)
        {
            Detector.SelectedDevice = Ux;
            fillCCP(Detector.reg_CCP);
            fillAFE(Detector.reg_AFE);
            if (!Detector.RestrictedPerformance) fillWUP(Detector.reg_WUP);
        }

        private void U1DeviceSelected_Click(object sender, EventArgs e)
        {
            // U1's five channel codes, 1 to 5, are the numbers channelAssignmentFromString gives
            // "Device U1 - Channel 1" to "Channel 5". The other buttons use 6 to 10, 11 to 15 and
            // 16 to 20, that is 5×index+1 to 5×index+5, and each array ends in two zero bytes.
            byte[] CC = { 1, 2, 3, 4, 5, 0, 0 };
            byte[] preserve = new byte[7];

            // The current Config is read before it is overwritten and is passed back to
            // UpdateConfigSetting after ChangeDevice, so the scope channel choices are set again
            // once the registers have been read.
            preserve = Detector.Config;

            if (!MultiProgrammingMode)
            {
                // Crimson marks a device that is not selected, so clicking the button that is
                // already green does not reload its registers.
                if (button1.BackColor == System.Drawing.Color.Crimson)
                {
                    button1.BackColor = System.Drawing.Color.Green;
                    button2.BackColor = System.Drawing.Color.Crimson;
                    button3.BackColor = System.Drawing.Color.Crimson;
                    button4.BackColor = System.Drawing.Color.Crimson;
                    DeviceSelected = 0;
                    Detector.UpdateConfigSetting(CC);
                    ChangeDevice(DeviceSelected);
                    Detector.UpdateConfigSetting(preserve);
                }
            }
        }

        /// <summary>
        /// Same steps as the U1 handler, with device index 1 and channel codes 6 to 10.
        /// </summary>
        private void U2DeviceSelected_Click(object sender, EventArgs e)
        {
            byte[] CC = { 6, 7, 8, 9, 10, 0, 0 };
            byte[] preserve = new byte[7];

            preserve = Detector.Config;

            if (!MultiProgrammingMode)
            {
                if (button2.BackColor == System.Drawing.Color.Crimson)
                {
                    button1.BackColor = System.Drawing.Color.Crimson;
                    button2.BackColor = System.Drawing.Color.Green;
                    button3.BackColor = System.Drawing.Color.Crimson;
                    button4.BackColor = System.Drawing.Color.Crimson;
                    DeviceSelected = 1;
                    Detector.UpdateConfigSetting(CC);
                    ChangeDevice(DeviceSelected);
                    Detector.UpdateConfigSetting(preserve);
                }
            }
        }

        /// <summary>
        /// Same steps as the U1 handler, with device index 2 and channel codes 11 to 15.
        /// </summary>
        private void U3DeviceSelected_Click(object sender, EventArgs e)
        {
            byte[] CC = { 11, 12, 13, 14, 15, 0, 0 };
            byte[] preserve = new byte[7];

            preserve = Detector.Config;

            if (!MultiProgrammingMode)
            {
                if (button3.BackColor == System.Drawing.Color.Crimson)
                {
                    button1.BackColor = System.Drawing.Color.Crimson;
                    button2.BackColor = System.Drawing.Color.Crimson;
                    button3.BackColor = System.Drawing.Color.Green;
                    button4.BackColor = System.Drawing.Color.Crimson;
                    DeviceSelected = 2;
                    Detector.UpdateConfigSetting(CC);
                    ChangeDevice(DeviceSelected);
                    Detector.UpdateConfigSetting(preserve);
                }
            }
        }

        /// <summary>
        /// Same steps as the U1 handler, with device index 3 and channel codes 16 to 20.
        /// </summary>
        private void U4DeviceSelected_Click(object sender, EventArgs e)
        {
            byte[] CC = { 16, 17, 18, 19, 20, 0, 0 };
            byte[] preserve = new byte[7];

            preserve = Detector.Config;

            if (!MultiProgrammingMode)
            {
                if (button4.BackColor == System.Drawing.Color.Crimson)
                {
                    button1.BackColor = System.Drawing.Color.Crimson;
                    button2.BackColor = System.Drawing.Color.Crimson;
                    button3.BackColor = System.Drawing.Color.Crimson;
                    button4.BackColor = System.Drawing.Color.Green;
                    DeviceSelected = 3;
                    Detector.UpdateConfigSetting(CC);
                    ChangeDevice(DeviceSelected);
                    Detector.UpdateConfigSetting(preserve);
                }
            }
        }

        /// <summary>
        /// Asks the board for its type on every call and shows the number as received in label15.
        /// </summary>
        void updateBoardNumberText()
        {
            BoardConnected = Detector.ReturnBoardType();
            label15.Text = "Board Number Connected = " + BoardConnected;
        }

        void buttonVisibilty()
        {
            // Visibility is updated only when GetNumberOfArrans reports true; otherwise
            // DevicesAvailable and the four buttons keep their previous state.
            if (Detector.GetNumberOfArrans())
            {
                DevicesAvailable = Detector.ReturnNumberOfDevices();

                // Button k shows when at least k devices are present. With 2 devices, button1 and
                // button2 show while button3 and button4 hide, and any count above 4 shows all
                // four.
                if (DevicesAvailable == (byte)0 || DevicesAvailable == (byte)1 || DevicesAvailable == (byte)2 || DevicesAvailable == (byte)3)
                {
                    button4.Visible = false;
                }
                else
                {
                    button4.Visible = true;
                }
                // DoEvents processes queued window messages after each change. This lets the
                // buttons repaint, but it can also let other handlers run partway through this
                // method.
                System.Windows.Forms.Application.DoEvents();
                if (DevicesAvailable == (byte)0 || DevicesAvailable == (byte)1 || DevicesAvailable == (byte)2)
                {
                    button3.Visible = false;
                }
                else
                {
                    button3.Visible = true;
                }
                System.Windows.Forms.Application.DoEvents();
                if (DevicesAvailable == (byte)0 || DevicesAvailable == (byte)1)
                {
                    button2.Visible = false;
                }
                else
                {
                    button2.Visible = true;
                }
                System.Windows.Forms.Application.DoEvents();
                if (DevicesAvailable == (byte)0)
                {
                    button1.Visible = false;
                }
                else
                {
                    button1.Visible = true;
                }
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// The form's own record of the emitter, starting off; each click flips it and sends it,
        /// and it is not read back from the board.
        /// </summary>
        private bool Emitter_ON_OFF_State = false;
        /// <summary>
        /// Each click flips the stored flag, updates the label, then passes the new flag to
        /// SetEmitterState with a second argument of true.
        /// </summary>
        private void emitterONOFF_Click(object sender, EventArgs e)
        {

            if (Emitter_ON_OFF_State == false)
            {
                Emitter_ON_OFF_State = true;
                EmitterStateDisplay.Text = "Emitter = On ";
                Detector.SetEmitterState(Emitter_ON_OFF_State, true);
            }
            else
            {
                Emitter_ON_OFF_State = false;
                EmitterStateDisplay.Text = "Emitter = Off ";
                Detector.SetEmitterState(Emitter_ON_OFF_State, true);

            }

        }

        /// <summary>
        /// Shading the box ControlLight marks text typed but not yet applied. A successful Apply
        /// sets it back to Window; a failed conversion leaves it shaded. The other emitter boxes
        /// follow the same pattern.
        /// </summary>
        private void frequencyInputBox_ValueEntered(object sender, EventArgs e)
        {
            FrequencyInputBox.BackColor = SystemColors.ControlLight;
        }

        private void frequencyInputBoxApplyValue_Click(object sender, EventArgs e)
        {
            // Text containing a '.' is refused and replaced by the last applied frequency. Other
            // non-integer text reaches Convert.ToInt16 and is swallowed by the empty catch, which
            // leaves every field unchanged.
            if (FrequencyInputBox.Text.Contains('.'))
            {
                MessageBox.Show("Only Enter Integer Values");
                FrequencyInputBox.Text = EmitterFrequency.ToString("N3");
                return;
            }

            float tempFloat = 0;
            try
            {
                // Convert.ToInt16 in base 10 accepts a leading minus sign, so negative entries are
                // clamped up to 2 below. Values outside the short range throw and end in the
                // catch.
                EmitterFrequency = Convert.ToInt16(FrequencyInputBox.Text, 10);

                // Frequency is clamped to 2..500 before the period is derived, so each half of the
                // period fits the board's one-byte on and off times.
                if (EmitterFrequency < 2)
                {
                    EmitterFrequency = 2;
                    tempFloat = (1000 / EmitterFrequency);

                }
                else if (EmitterFrequency > 500)
                {
                    EmitterFrequency = 500;
                    tempFloat = (1000 / EmitterFrequency);
                }
                else
                {
                    tempFloat = (1000 / EmitterFrequency);
                }

                // The period is the whole number of milliseconds per cycle, truncated, and the
                // frequency is recomputed from it so that the box shows what the board will run.
                // Entering 3 gives 1000/3 = 333.33, a period of 333 and a frequency of 3.003.
                EmitterPeriod = (int)tempFloat;
                EmitterFrequency = 1000f / EmitterPeriod;

                FrequencyInputBox.Text = EmitterFrequency.ToString("N3");
                EmitterPeriodInputBox.Text = EmitterPeriod.ToString("N0");
                FrequencyInputBox.BackColor = SystemColors.Window;

                // Applying a frequency resets the duty cycle to half, and integer division gives
                // the odd millisecond to the off time: 333 becomes 166 on and 167 off, and 500
                // becomes 250 and 250.
                EmitterOnTime = EmitterPeriod / 2;
                EmitterOffTime = EmitterPeriod - EmitterOnTime;

                DutyCycleOnTime.Text = EmitterOnTime.ToString("N0");
                DutyCycleOffTime.Text = EmitterOffTime.ToString("N0");

                // EmitterOnTime is a float, so this is a float division: 166/333×100 = 49.8498.
                DutyCycleOnTimePercentage = (EmitterOnTime / EmitterPeriod) * 100;
                DutyCyclePercentageInputBox.Text = DutyCycleOnTimePercentage.ToString("N4");

                Detector.SetEmitterTimings((byte)EmitterOnTime, (byte)EmitterOffTime);

            }
            catch (Exception)
            {
            }
        }

        private void emitterPeriodInputBox_ValueEntered(object sender, EventArgs e)
        {
            EmitterPeriodInputBox.BackColor = SystemColors.ControlLight;
        }


        private void emitterPeriodInputBoxApplyValue_Click(object sender, EventArgs e)
        {
            float tempFloat = 0;
            float tempFloat2 = 0;

            // Same '.' refusal as the frequency box; the box is reset from the stored period.
            if (EmitterPeriodInputBox.Text.Contains('.'))
            {
                MessageBox.Show("Only Enter Integer Values");
                EmitterPeriodInputBox.Text = EmitterPeriod.ToString("N3");
                return;
            }

            try
            {
                EmitterPeriod = Convert.ToInt16(EmitterPeriodInputBox.Text, 10);
                // As for the frequency, the period is kept to 2..500 ms.
                EmitterPeriod = Math.Max(2, Math.Min(500, EmitterPeriod));

                // tempFloat is the period in seconds and tempFloat2 is its reciprocal, the
                // frequency in hertz. A period of 250 ms gives 0.25 s and 4 Hz, shown as 4.0000.
                tempFloat = (EmitterPeriod / 1000f);

                if (tempFloat < 2)
                {
                    // Stores the frequency and writes the clamped period back into its box, so an
                    // entry of 1000 is shown as 500.
                    EmitterFrequency = 1000f / EmitterPeriod;
                    EmitterPeriodInputBox.Text = Convert.ToString(EmitterPeriod);
                    tempFloat2 = 1 / tempFloat;

                }
                else if (tempFloat > 1000)
                {
                    tempFloat = 1000;
                    FrequencyInputBox.Text = Convert.ToString(EmitterFrequency);
                    tempFloat2 = 1 / tempFloat;
                }
                else
                {
                    tempFloat2 = 1 / tempFloat;
                }

                FrequencyInputBox.Text = tempFloat2.ToString("N4");
                FrequencyInputBox.BackColor = SystemColors.Window;

                // Applying a period also resets the duty cycle to half, with the odd millisecond
                // going to the off time, and drops any earlier on/off split.
                EmitterOnTime = EmitterPeriod / 2;
                EmitterOffTime = EmitterPeriod - EmitterOnTime;

                DutyCycleOnTime.Text = EmitterOnTime.ToString("N0");
                DutyCycleOffTime.Text = EmitterOffTime.ToString("N0");

                DutyCycleOnTimePercentage = (EmitterOnTime / EmitterPeriod) * 100;
                DutyCyclePercentageInputBox.Text = DutyCycleOnTimePercentage.ToString("N4");

                Detector.SetEmitterTimings((byte)EmitterOnTime, (byte)EmitterOffTime);
            }
            catch (Exception)
            {
            }
        }

        private void emitterOnTime_ValueEntered(object sender, EventArgs e)
        {
            DutyCycleOnTime.BackColor = SystemColors.ControlLight;
        }

        private void emitterOnTimeInputBoxApplyValue_Click(object sender, EventArgs e)
        {
            // Only whole milliseconds are accepted; decimal text is refused and the box is reset
            // to the stored on time.
            if (DutyCycleOnTime.Text.Contains('.'))
            {
                MessageBox.Show("Only Enter Integer Values");
                DutyCycleOnTime.Text = EmitterOnTime.ToString("N3");
                return;
            }

            try
            {
                EmitterOnTime = Convert.ToInt16(DutyCycleOnTime.Text, 10);

                // The on time is kept within 1 to period−1, so neither phase is ever zero. With a
                // period of 100, an entry of 100 or more gives 99 on and 1 off, 0 or below gives 1
                // and 99, and 30 gives 30 and 70 (30.0000 %).
                if (EmitterOnTime >= EmitterPeriod)
                {
                    EmitterOnTime = EmitterPeriod - 1;
                    EmitterOffTime = 1;
                    DutyCycleOnTime.Text = EmitterOnTime.ToString("N0");

                }
                else if (EmitterOnTime <= 0)
                {
                    EmitterOnTime = 1;
                    EmitterOffTime = EmitterPeriod - 1;
                    DutyCycleOnTime.Text = EmitterOnTime.ToString("N0");
                }
                else
                {
                    EmitterOffTime = EmitterPeriod - EmitterOnTime;
                    DutyCycleOnTime.Text = EmitterOnTime.ToString("N0");
                }

                DutyCycleOffTime.Text = EmitterOffTime.ToString("N0");
                DutyCycleOnTime.BackColor = SystemColors.Window;

                DutyCycleOnTimePercentage = (EmitterOnTime / EmitterPeriod) * 100;
                DutyCyclePercentageInputBox.Text = DutyCycleOnTimePercentage.ToString("N4");

                Detector.SetEmitterTimings((byte)EmitterOnTime, (byte)EmitterOffTime);
            }
            catch (Exception)
            {
            }

        }

        private void emitterOffTime_ValueEntered(object sender, EventArgs e)
        {
            DutyCycleOffTime.BackColor = SystemColors.ControlLight;
        }

        private void emitterOffTimeInputBoxApplyValue_Click(object sender, EventArgs e)
        {
            // Same '.' refusal as the on-time box, restoring the stored off time.
            if (DutyCycleOffTime.Text.Contains('.'))
            {
                MessageBox.Show("Only Enter Integer Values");
                DutyCycleOffTime.Text = EmitterOffTime.ToString("N3");
                return;
            }
            try
            {
                EmitterOffTime = Convert.ToInt16(DutyCycleOffTime.Text, 10);

                // Mirror of the on-time rule: the off time is limited to 1 to period−1 and the on
                // time takes the rest. With a period of 100, an entry of 250 gives 99 off and 1
                // on.
                if (EmitterOffTime >= EmitterPeriod)
                {
                    EmitterOffTime = EmitterPeriod - 1;
                    EmitterOnTime = 1;
                    DutyCycleOffTime.Text = EmitterOffTime.ToString("N0");

                }
                else if (EmitterOffTime <= 0)
                {
                    EmitterOffTime = 1;
                    EmitterOnTime = EmitterPeriod - 1;
                    DutyCycleOffTime.Text = EmitterOffTime.ToString("N0");

                }
                else
                {
                    EmitterOnTime = EmitterPeriod - EmitterOffTime;
                    DutyCycleOffTime.Text = EmitterOffTime.ToString("N4");
                }

                // The percentage is always derived from the on time, so it shows the split after
                // clamping.
                DutyCycleOnTimePercentage = (EmitterOnTime / EmitterPeriod) * 100;
                DutyCyclePercentageInputBox.Text = DutyCycleOnTimePercentage.ToString("N4");
                DutyCycleOnTime.Text = EmitterOnTime.ToString("N0");
                DutyCycleOffTime.BackColor = SystemColors.Window;

                Detector.SetEmitterTimings((byte)EmitterOnTime, (byte)EmitterOffTime);
            }
            catch (Exception)
            {
            }

        }



        /// <summary>
        /// Channel names offered to the scope combos; only the first DevicesAvailable×4 entries are
        /// used.
        /// </summary>
        private String[] ChannelList;
        /// <summary>
        /// Extra last item in each combo meaning "no channel". It maps to channel code 0 and is the
        /// only item that several combos may show at once.
        /// </summary>
        private String UnassignedChannelString;
        /// <summary>
        /// Emitter settings shared by all the emitter handlers and redisplayed by
        /// tabSelected_Click. The frequency is 1000/period, so the period is in milliseconds when
        /// the frequency is in hertz.
        /// </summary>
        private float EmitterFrequency;
        private int EmitterPeriod;
        /// <summary>
        /// These hold whole numbers but are floats, so on/period is a float division; as ints,
        /// 166/333 would give 0 and the percentage would be 0.
        /// </summary>
        private float EmitterOnTime;
        private float EmitterOffTime;
        /// <summary>
        /// On time as a percentage of the period; each handler recomputes it from EmitterOnTime
        /// after any change.
        /// </summary>
        private float DutyCycleOnTimePercentage;

        /// <summary>
        /// Builds each combo's items from the first four channel names per device plus the
        /// unassigned entry, then presets the visible combos. comboBox1, panel0 and label22 are
        /// hidden in both branches, so only four scopes are offered.
        /// </summary>
        void fillChannelOptions()
        {
            // With 2 devices this copies 8 names, giving each combo 9 items with the unassigned
            // entry last.
            string[] ChannelListTemp = new string[DevicesAvailable * 4];

            for (int i = 0; i < DevicesAvailable * 4; i++)
            {
                ChannelListTemp[i] = ChannelList[i];
            }

            comboBox1.Items.Clear();
            comboBox1.Items.AddRange(ChannelListTemp);
            comboBox1.Items.Add(UnassignedChannelString);

            comboBox2.Items.Clear();
            comboBox2.Items.AddRange(ChannelListTemp);
            comboBox2.Items.Add(UnassignedChannelString);

            comboBox3.Items.Clear();
            comboBox3.Items.AddRange(ChannelListTemp);
            comboBox3.Items.Add(UnassignedChannelString);

            comboBox4.Items.Clear();
            comboBox4.Items.AddRange(ChannelListTemp);
            comboBox4.Items.Add(UnassignedChannelString);

            comboBox5.Items.Clear();
            comboBox5.Items.AddRange(ChannelListTemp);
            comboBox5.Items.Add(UnassignedChannelString);
			

			// Default picks: with more than one device, the four visible combos take items 1 to 4
			// and item 0 is left free; with one device they take items 0 to 3. The remembered
			// indexes are set to match, so a later refused change restores these picks.
			if (DevicesAvailable > 1)
            {
                comboBox1.Visible = false;
                panel0.Visible = false;
                label22.Visible = false;

                comboBox2.SelectedIndex = 1;
                Scope2Index = 1;

                comboBox3.SelectedIndex = 2;
                Scope3Index = 2;

                comboBox4.SelectedIndex = 3;
                Scope4Index = 3;

                comboBox5.SelectedIndex = 4;
                Scope5Index = 4;
            }
            else
            {
                comboBox1.Visible = false;
                panel0.Visible = false;
                label22.Visible = false;

                comboBox2.SelectedIndex = 0;
                Scope2Index = 0;

                comboBox3.SelectedIndex = 1;
                Scope3Index = 1;

                comboBox4.SelectedIndex = 2;
                Scope4Index = 2;

                comboBox5.SelectedIndex = 3;
                Scope5Index = 3;
            }
        }

        /// <summary>
        /// Maps a combo caption to its channel code, 5×(device−1)+channel: "Device U3 - Channel 2"
        /// gives 5×2+2 = 12. Matching is exact and case-sensitive, and the unassigned string or any
        /// other text gives 0. These are the same codes found in the CC arrays of the U1 to U4
        /// handlers.
        /// </summary>
        byte channelAssignmentFromString(String input)
        {
            if (input == UnassignedChannelString) {
                return 0;
            }
            if (input == "Device U1 - Channel 1") {
                return 1;
            }
            if (input == "Device U1 - Channel 2") {
                return 2;
            }
            if (input == "Device U1 - Channel 3") {
                return 3;
            }
            if (input == "Device U1 - Channel 4") {
                return 4;
            }
            if (input == "Device U1 - Channel 5") {
                return 5;
            }

            if (input == "Device U2 - Channel 1") {
                return 6;
            }
            if (input == "Device U2 - Channel 2") {
                return 7;
            }
            if (input == "Device U2 - Channel 3") {
                return 8;
            }
            if (input == "Device U2 - Channel 4") {
                return 9;
            }
            if (input == "Device U2 - Channel 5") {
                return 10;
            }

            if (input == "Device U3 - Channel 1") {
                return 11;
            }
            if (input == "Device U3 - Channel 2") {
                return 12;
            }
            if (input == "Device U3 - Channel 3") {
                return 13;
            }
            if (input == "Device U3 - Channel 4") {
                return 14;
            }
            if (input == "Device U3 - Channel 5") {
                return 15;
            }

            if (input == "Device U4 - Channel 1") {
                return 16;
            }
            if (input == "Device U4 - Channel 2") {
                return 17;
            }
            if (input == "Device U4 - Channel 3") {
                return 18;
            }
            if (input == "Device U4 - Channel 4") {
                return 19;
            }
            if (input == "Device U4 - Channel 5") {
                return 20;
            }
            return 0;
        }

        /// <summary>
        /// Removes, in place, every one of the first DevicesAvailable×4 entries equal to any of the
        /// four Check strings by shifting later entries one slot left, and returns the same array.
        /// The last slot is not cleared, so [A,B,C,D] with Check1 = B becomes [A,C,D,D]. After a
        /// shift, the entry moved into slot i is still tested against the later Checks before i
        /// advances.
        /// </summary>
        private String[] updateChannelListScope1(String[] InputArray,
            String Check1, String Check2, String Check3, String Check4)
        {
            for (int i = 0; i < DevicesAvailable * 4; i++)
            {
                if (InputArray[i] == Check1)
                {
                    for (int j = i; j < DevicesAvailable * 4 - 1; j++)
                    {
                        InputArray[j] = InputArray[j + 1];
                    }
                }

                if (InputArray[i] == Check2)
                {
                    for (int j = i; j < DevicesAvailable * 4 - 1; j++)
                    {
                        InputArray[j] = InputArray[j + 1];
                    }
                }

                if (InputArray[i] == Check3)
                {
                    for (int j = i; j < DevicesAvailable * 4 - 1; j++)
                    {
                        InputArray[j] = InputArray[j + 1];
                    }
                }

                if (InputArray[i] == Check4)
                {
                    for (int j = i; j < DevicesAvailable * 4 - 1; j++)
                    {
                        InputArray[j] = InputArray[j + 1];
                    }
                }
            }
            return InputArray;
        }


        /// <summary>
        /// When true, the next refused combo change is reverted without a message. Each refusal
        /// clears it again, so it silences at most one refusal at a time.
        /// </summary>
        private bool SuppressScopeWarningOnScreenChange = false;
        void scope1ChannelIndexChanged(object sender, EventArgs e)
        {

            // ConfigCopy is replaced by whatever Detector.Config returns; only slot 0 is changed,
            // and the array is then assigned back through the property.
            byte[] ConfigCopy = new byte[7];

            // A change is accepted when no other combo has the same index, or when this combo
            // shows the unassigned entry, which several scopes may share. For example, with
            // comboBox2 at 1, changing comboBox1 to 1 is refused, but changing it to the
            // unassigned item is accepted.
            if ((comboBox1.SelectedIndex != comboBox2.SelectedIndex &&
                comboBox1.SelectedIndex != comboBox3.SelectedIndex &&
                comboBox1.SelectedIndex != comboBox4.SelectedIndex &&
                comboBox1.SelectedIndex != comboBox5.SelectedIndex) ||
                comboBox1.Text == UnassignedChannelString)
            {
                Scope1Index = comboBox1.SelectedIndex;

                ConfigCopy = Detector.Config;
                // comboBoxN owns Config slot N−1, so comboBox1 writes slot 0; returnScopeChoice
                // turns the caption into the byte stored there.
                ConfigCopy[0] = returnScopeChoice(comboBox1.Text);
                Detector.Config = ConfigCopy;
            }
            else
            {
                // The warnings number scopes one below their combo, so comboBox2 is scope 1 and
                // comboBox5 is scope 4, matching the hidden comboBox1.
                if (SuppressScopeWarningOnScreenChange == false && comboBox1.Text != UnassignedChannelString)
                {
                    //Check if Overlay is on other scopes.
                    if (comboBox1.SelectedIndex == comboBox2.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 1");
                    }
                    else if (comboBox1.SelectedIndex == comboBox3.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 2");
                    }
                    else if (comboBox1.SelectedIndex == comboBox4.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 3");
                    }
                    else if (comboBox1.SelectedIndex == comboBox5.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 4");
                    }
                }
                SuppressScopeWarningOnScreenChange = false;

                //Restore the previous index as an override.
                comboBox1.SelectedIndex = Scope1Index;
            }
        }


        /// <summary>
        /// Same rules as scope1ChannelIndexChanged, applied to comboBox2, its remembered
        /// Scope2Index and Config slot 1.
        /// </summary>
        void scope2ChannelIndexChanged(object sender, EventArgs e)
        {

            byte[] ConfigCopy = new byte[7];

            if ((comboBox2.SelectedIndex != comboBox1.SelectedIndex &&
                comboBox2.SelectedIndex != comboBox3.SelectedIndex &&
                comboBox2.SelectedIndex != comboBox4.SelectedIndex &&
                comboBox2.SelectedIndex != comboBox5.SelectedIndex) ||
                comboBox2.Text == UnassignedChannelString)
            {
                Scope2Index = comboBox2.SelectedIndex;
                ConfigCopy = Detector.Config;
                ConfigCopy[1] = returnScopeChoice(comboBox2.Text);
                Detector.Config = ConfigCopy;
            }
            else
            {
                if (SuppressScopeWarningOnScreenChange == false && comboBox2.Text != UnassignedChannelString)
                {
                    //Check if Overlay is on other scopes.
                    if (comboBox2.SelectedIndex == comboBox1.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 1");
                    }
                    else if (comboBox2.SelectedIndex == comboBox3.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 2");
                    }
                    else if (comboBox2.SelectedIndex == comboBox4.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 3");
                    }
                    else if (comboBox2.SelectedIndex == comboBox5.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 4");
                    }
                }
                SuppressScopeWarningOnScreenChange = false;

                //Restore the previous index as an override.
                comboBox2.SelectedIndex = Scope2Index;
            }
        }

        /// <summary>
        /// Same rules as scope1ChannelIndexChanged, applied to comboBox3, Scope3Index and Config
        /// slot 2.
        /// </summary>
        void scope3ChannelIndexChanged(object sender, EventArgs e)
        {

            byte[] ConfigCopy = new byte[7];

            if ((comboBox3.SelectedIndex != comboBox1.SelectedIndex &&
                comboBox3.SelectedIndex != comboBox2.SelectedIndex &&
                comboBox3.SelectedIndex != comboBox4.SelectedIndex &&
                comboBox3.SelectedIndex != comboBox5.SelectedIndex) ||
                comboBox3.Text == UnassignedChannelString)
            {
                Scope3Index = comboBox3.SelectedIndex;

                ConfigCopy = Detector.Config;
                ConfigCopy[2] = returnScopeChoice(comboBox3.Text);
                Detector.Config = ConfigCopy;
            }
            else
            {
                if (SuppressScopeWarningOnScreenChange == false && comboBox3.Text != UnassignedChannelString)
                {
                    //Check if Overlay is on other scopes.
                    if (comboBox3.SelectedIndex == comboBox1.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 1");
                    }
                    else if (comboBox3.SelectedIndex == comboBox2.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 1");
                    }
                    else if (comboBox3.SelectedIndex == comboBox4.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 3");
                    }
                    else if (comboBox3.SelectedIndex == comboBox5.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 4");
                    }
                }
                SuppressScopeWarningOnScreenChange = false;

                //Restore the previous index as an override.
                comboBox3.SelectedIndex = Scope3Index;
            }
        }

        /// <summary>
        /// Same rules as scope1ChannelIndexChanged, applied to comboBox4, Scope4Index and Config
        /// slot 3.
        /// </summary>
        void scope4ChannelIndexChanged(object sender, EventArgs e)
        {

            byte[] ConfigCopy = new byte[7];

            if ((comboBox4.SelectedIndex != comboBox1.SelectedIndex &&
                comboBox4.SelectedIndex != comboBox2.SelectedIndex &&
                comboBox4.SelectedIndex != comboBox3.SelectedIndex &&
                comboBox4.SelectedIndex != comboBox5.SelectedIndex) ||
                comboBox4.Text == UnassignedChannelString)
            {
                Scope4Index = comboBox4.SelectedIndex;

                ConfigCopy = Detector.Config;
                ConfigCopy[3] = returnScopeChoice(comboBox4.Text);
                Detector.Config = ConfigCopy;
            }
            else
            {
                if (SuppressScopeWarningOnScreenChange == false && comboBox4.Text != UnassignedChannelString)
                {
                    //Check if Overlay is on other scopes.
                    if (comboBox4.SelectedIndex == comboBox1.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 1");
                    }
                    else if (comboBox4.SelectedIndex == comboBox2.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 1");
                    }
                    else if (comboBox4.SelectedIndex == comboBox3.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 2");
                    }
                    else if (comboBox4.SelectedIndex == comboBox5.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 4");
                    }
                }
                SuppressScopeWarningOnScreenChange = false;

                //Restore the previous index as an override.
                comboBox4.SelectedIndex = Scope4Index;
            }
        }

        /// <summary>
        /// Same rules as scope1ChannelIndexChanged, applied to comboBox5, Scope5Index and Config
        /// slot 4.
        /// </summary>
        void scope5ChannelIndexChanged(object sender, EventArgs e)
        {

            byte[] ConfigCopy = new byte[7];

            if ((comboBox5.SelectedIndex != comboBox1.SelectedIndex &&
                comboBox5.SelectedIndex != comboBox2.SelectedIndex &&
                comboBox5.SelectedIndex != comboBox3.SelectedIndex &&
                comboBox5.SelectedIndex != comboBox4.SelectedIndex) ||
                comboBox5.Text == UnassignedChannelString)
            {
                Scope5Index = comboBox5.SelectedIndex;

                ConfigCopy = Detector.Config;
                ConfigCopy[4] = returnScopeChoice(comboBox5.Text);
                Detector.Config = ConfigCopy;
            }
            else
            {
                if (SuppressScopeWarningOnScreenChange == false && comboBox5.Text != UnassignedChannelString)
                {
                    //Check if Overlay is on other scopes.
                    if (comboBox5.SelectedIndex == comboBox1.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 1");
                    }
                    else if (comboBox5.SelectedIndex == comboBox2.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 1");
                    }
                    else if (comboBox5.SelectedIndex == comboBox3.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 2");
                    }
                    else if (comboBox5.SelectedIndex == comboBox4.SelectedIndex)
                    {
                        MessageBox.Show("Output is Already shown on scope 3");
                    }
                }
                SuppressScopeWarningOnScreenChange = false;

                //Restore the previous index as an override.
                comboBox5.SelectedIndex = Scope5Index;
            }
        }

        private void dutyCyclePercentageInputBox_ValueEntered(object sender, EventArgs e)
        {
            DutyCyclePercentageInputBox.BackColor = SystemColors.ControlLight;
        }

        private void dutyCyclePercentageInputBoxApplyValue_Click(object sender, EventArgs e)
        {
            // Same '.' refusal as the other emitter boxes, restoring the stored percentage.
            if (DutyCyclePercentageInputBox.Text.Contains('.'))
            {
                MessageBox.Show("Only Enter Integer Values");
                DutyCyclePercentageInputBox.Text = DutyCycleOnTimePercentage.ToString("N3");
                return;
            }

            try
            {
                // The percentage is not bounded here. With a period of 333, an entry of 30 gives
                // 99.9, truncated to 99 on and 234 off, and the stored percentage becomes 29.7297,
                // the split actually sent. An entry of 0 gives an on time of 0, and 100 gives an
                // off time of 0.
                DutyCycleOnTimePercentage = Convert.ToInt16(DutyCyclePercentageInputBox.Text, 10);

                EmitterOnTime = EmitterPeriod * (DutyCycleOnTimePercentage / 100);
                EmitterOnTime = (int)EmitterOnTime;
                EmitterOffTime = EmitterPeriod - (int)EmitterOnTime;
                DutyCycleOffTime.Text = EmitterOffTime.ToString("N0");
                DutyCycleOnTime.Text = EmitterOnTime.ToString("N0");

                DutyCycleOnTimePercentage = (EmitterOnTime / EmitterPeriod) * 100;
                DutyCyclePercentageInputBox.Text = DutyCycleOnTimePercentage.ToString("N4");

                Detector.SetEmitterTimings((byte)EmitterOnTime, (byte)EmitterOffTime);
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Rewrites all five emitter boxes from the stored values, so typed text that was never
		/// applied is dropped whenever this runs. Box shading is not reset here.
		/// </summary>
		void tabSelected_Click(object sender, System.EventArgs e)
		{
			FrequencyInputBox.Text = EmitterFrequency.ToString("N4");
			EmitterPeriodInputBox.Text = EmitterPeriod.ToString("N0");
			DutyCycleOffTime.Text = EmitterOffTime.ToString();
			DutyCycleOnTime.Text = EmitterOnTime.ToString();
			DutyCyclePercentageInputBox.Text = DutyCycleOnTimePercentage.ToString("N4");
		}
		
    }
}
