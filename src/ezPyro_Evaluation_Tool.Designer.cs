using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jallatia {

public partial class ezPyro_Evaluation_Tool : Form {
	/// <summary>
	/// Designer layout; scope Y bounds allow -32767..32767, range 50..5000.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ezPyro_Evaluation_Tool));
		groupBoxRegisters = new GroupBox();
		groupBox8 = new GroupBox();
		buttonWUP = new Button();
		textBoxWUP5 = new TextBox();
		label64 = new Label();
		buttonRefreshWUP = new Button();
		buttonApplyWUP = new Button();
		textBoxWUP0 = new TextBox();
		textBoxWUP1 = new TextBox();
		textBoxWUP2 = new TextBox();
		textBoxWUP3 = new TextBox();
		textBoxWUP4 = new TextBox();
		label8 = new Label();
		label10 = new Label();
		label11 = new Label();
		label12 = new Label();
		label13 = new Label();
		groupBox5 = new GroupBox();
		buttonAFE = new Button();
		buttonRefreshAFE = new Button();
		buttonApplyAFE = new Button();
		textBoxAFE0 = new TextBox();
		textBoxAFE1 = new TextBox();
		label6 = new Label();
		label7 = new Label();
		groupBox2 = new GroupBox();
		buttonCCP = new Button();
		buttonRefreshCCP = new Button();
		buttonApplyCCP = new Button();
		textBoxCCP0 = new TextBox();
		textBoxCCP1 = new TextBox();
		textBoxCCP2 = new TextBox();
		textBoxCCP3 = new TextBox();
		textBoxCCP4 = new TextBox();
		label5 = new Label();
		label4 = new Label();
		label3 = new Label();
		label2 = new Label();
		label1 = new Label();
		groupBox1 = new GroupBox();
		SaveDefault = new Button();
		button6 = new Button();
		button5 = new Button();
		groupBox6 = new GroupBox();
		checkBox2 = new CheckBox();
		checkBox1 = new CheckBox();
		groupBox16 = new GroupBox();
		label80 = new Label();
		MultiSensorViewSensor3Apply = new Button();
		groupBox17 = new GroupBox();
		MultiViewSensor3WUP = new Button();
		label59 = new Label();
		label60 = new Label();
		label61 = new Label();
		label62 = new Label();
		MultiViewSensor3WUP_WT_TextBox = new TextBox();
		label63 = new Label();
		MultiViewSensor3WUP_LLT_TextBox = new TextBox();
		MultiViewSensor3WUP_Settings_TextBox = new TextBox();
		MultiViewSensor3WUP_LHT_TextBox = new TextBox();
		label65 = new Label();
		MultiViewSensor3WUP_ULT_TextBox = new TextBox();
		MultiViewSensor3WUP_UHT_TextBox = new TextBox();
		groupBox18 = new GroupBox();
		MultiViewSensor3CCP = new Button();
		label66 = new Label();
		MultiViewSensor3CCPTextBox = new TextBox();
		groupBox19 = new GroupBox();
		MultiViewSensor3AFE = new Button();
		label67 = new Label();
		MultiViewSensor3AFE0TextBox = new TextBox();
		label68 = new Label();
		MultiViewSensor3AFE1TextBox = new TextBox();
		groupBox20 = new GroupBox();
		groupBox11 = new GroupBox();
		label79 = new Label();
		MultiSensorViewSensor2Apply = new Button();
		groupBox12 = new GroupBox();
		MultiViewSensor2WUP = new Button();
		label50 = new Label();
		label51 = new Label();
		label52 = new Label();
		label53 = new Label();
		MultiViewSensor2WUP_WT_TextBox = new TextBox();
		label54 = new Label();
		MultiViewSensor2WUP_LLT_TextBox = new TextBox();
		MultiViewSensor2WUP_Settings_TextBox = new TextBox();
		MultiViewSensor2WUP_LHT_TextBox = new TextBox();
		label55 = new Label();
		MultiViewSensor2WUP_ULT_TextBox = new TextBox();
		MultiViewSensor2WUP_UHT_TextBox = new TextBox();
		groupBox13 = new GroupBox();
		MultiViewSensor2CCP = new Button();
		label56 = new Label();
		MultiViewSensor2CCPTextBox = new TextBox();
		groupBox14 = new GroupBox();
		MultiViewSensor2AFE = new Button();
		label57 = new Label();
		MultiViewSensor2AFE0TextBox = new TextBox();
		label58 = new Label();
		MultiViewSensor2AFE1TextBox = new TextBox();
		groupBox15 = new GroupBox();
		panel0 = new Panel();
		panel1 = new Panel();
		Scope1SaturatedText = new Label();
		panel2 = new Panel();
		Scope2SaturatedText = new Label();
		panel3 = new Panel();
		Scope3SaturatedText = new Label();
		panel4 = new Panel();
		Scope4SaturatedText = new Label();
		tabControl1 = new TabControl();
		tabPageFast = new TabPage();
		buttonSequence = new Button();
		radioSamples = new Label();
		labelCountdownT = new Label();
		labelCountdownD = new Label();
		labelMultiStep = new Label();
		textBoxMultiFast = new TextBox();
		groupBoxSaveAs = new GroupBox();
		buttonOpenFile = new Button();
		textFileName = new TextBox();
		buttonCapture = new Button();
		tabPageTest = new TabPage();
		label26 = new Label();
		label29 = new Label();
		comboBoxMeasureType = new ComboBox();
		label30 = new Label();
		label35 = new Label();
		textTest7Samp = new TextBox();
		groupBoxDirectory = new GroupBox();
		buttonOpenDir = new Button();
		textBox_Test01Dir = new TextBox();
		button_CaptureTest = new Button();
		textTest06Com = new TextBox();
		textTest04Pow = new TextBox();
		textTest03Freq = new TextBox();
		textTest02Num = new TextBox();
		label36 = new Label();
		label37 = new Label();
		label38 = new Label();
		label39 = new Label();
		label40 = new Label();
		tabPageScope = new TabPage();
		label41 = new Label();
		label25 = new Label();
		label24 = new Label();
		label23 = new Label();
		label22 = new Label();
		comboBox5 = new ComboBox();
		comboBox4 = new ComboBox();
		comboBox3 = new ComboBox();
		comboBox2 = new ComboBox();
		comboBox1 = new ComboBox();
		groupBoxScopeView = new GroupBox();
		radioButton2 = new RadioButton();
		radioButton1 = new RadioButton();
		groupBoxScopeControl = new GroupBox();
		label28 = new Label();
		label27 = new Label();
		label_chart_maxmin = new Label();
		label34 = new Label();
		numericUpDown_GridSpacing = new NumericUpDown();
		label33 = new Label();
		label32 = new Label();
		label31 = new Label();
		numericUpDown_PlotRangeX = new NumericUpDown();
		numericUpDown_PlotMinY = new NumericUpDown();
		numericUpDown_PlotMaxY = new NumericUpDown();
		button_PlotScaling = new Button();
		tabPage1 = new TabPage();
		ApplyDutyCyclePercentageTextBox = new Button();
		ApplyOffTimeDutyCycle = new Button();
		ApplyOnTimeDutyCycle = new Button();
		ApplyEmitterPeriod = new Button();
		ApplyFrequency = new Button();
		EmitterStateDisplay = new Label();
		label20 = new Label();
		EmitterPeriodInputBox = new TextBox();
		label21 = new Label();
		label19 = new Label();
		label18 = new Label();
		label17 = new Label();
		label16 = new Label();
		DutyCyclePercentageInputBox = new TextBox();
		DutyCyclePercentageOnLabel = new Label();
		DutyCycleControlLabel = new Label();
		DutyCycleOffTime = new TextBox();
		DutyCycleOnTime = new TextBox();
		FrequencyInputBox = new TextBox();
		OffTimeLabel = new Label();
		OnTimeLabel = new Label();
		FrequencyInputBoxLabel = new Label();
		EmitterOnOffButton = new Button();
		EmitterControlLabel = new Label();
		label15 = new Label();
		label14 = new Label();
		button4 = new Button();
		button3 = new Button();
		button2 = new Button();
		button1 = new Button();
		statusStrip1 = new StatusStrip();
		toolStripStatusLabel2 = new ToolStripStatusLabel();
		toolStripStatusLabelChopper = new ToolStripStatusLabel();
		toolStripStatusLabelPort = new ToolStripStatusLabel();
		toolStripStatusLabelAsic = new ToolStripStatusLabel();
		menuStrip1 = new MenuStrip();
		fileToolStripMenuItem = new ToolStripMenuItem();
		saveToCSVToolStripMenuItem = new ToolStripMenuItem();
		cSVFileOptionsToolStripMenuItem = new ToolStripMenuItem();
		gasConcentrationToolStripMenuItem = new ToolStripMenuItem();
		exitToolStripMenuItem = new ToolStripMenuItem();
		connectToolStripMenuItem = new ToolStripMenuItem();
		rescanPortsToolStripMenuItem = new ToolStripMenuItem();
		disconnectToolStripMenuItem = new ToolStripMenuItem();
		gUILayoutOptionsToolStripMenuItem = new ToolStripMenuItem();
		multipleSinglePixelSensorsToolStripMenuItem = new ToolStripMenuItem();
		single2x2SensorToolStripMenuItem = new ToolStripMenuItem();
		detailedViewToolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem1 = new ToolStripMenuItem();
		timerFreq = new System.Windows.Forms.Timer(components);
		timerCapture = new System.Windows.Forms.Timer(components);
		groupBoxCommands = new GroupBox();
		buttonFIFOReset = new Button();
		buttonResetHW = new Button();
		buttonResetFull = new Button();
		buttonResetSoft = new Button();
		buttonWakeUp = new Button();
		buttonGoToSleep = new Button();
		groupBox21 = new GroupBox();
		label81 = new Label();
		MultiSensorViewSensor4Apply = new Button();
		groupBox22 = new GroupBox();
		MultiViewSensor4WUP = new Button();
		label69 = new Label();
		label70 = new Label();
		label71 = new Label();
		label72 = new Label();
		MultiViewSensor4WUP_WT_TextBox = new TextBox();
		label73 = new Label();
		MultiViewSensor4WUP_LLT_TextBox = new TextBox();
		MultiViewSensor4WUP_Settings_TextBox = new TextBox();
		MultiViewSensor4WUP_LHT_TextBox = new TextBox();
		label74 = new Label();
		MultiViewSensor4WUP_ULT_TextBox = new TextBox();
		MultiViewSensor4WUP_UHT_TextBox = new TextBox();
		groupBox23 = new GroupBox();
		MultiViewSensor4CCP = new Button();
		label75 = new Label();
		MultiViewSensor4CCPTextBox = new TextBox();
		groupBox24 = new GroupBox();
		MultiViewSensor4AFE = new Button();
		label76 = new Label();
		MultiViewSensor4AFE0TextBox = new TextBox();
		label77 = new Label();
		MultiViewSensor4AFE1TextBox = new TextBox();
		groupBox25 = new GroupBox();
		groupBoxStatus = new GroupBox();
		labelSampleRate = new Label();
		labelAsicVer = new Label();
		labelDataRate = new Label();
		labelStLow = new Label();
		labelStSleep = new Label();
		labelStNorm = new Label();
		labelStStream = new Label();
		labelStConn = new Label();
		groupBox3 = new GroupBox();
		label78 = new Label();
		MultiSensorViewSensor1Apply = new Button();
		groupBox10 = new GroupBox();
		label47 = new Label();
		MultiViewSensor1WUP = new Button();
		label44 = new Label();
		label43 = new Label();
		label45 = new Label();
		MultiViewSensor1WUP_WT_TextBox = new TextBox();
		label46 = new Label();
		MultiViewSensor1WUP_LLT_TextBox = new TextBox();
		MultiViewSensor1WUP_Settings_TextBox = new TextBox();
		MultiViewSensor1WUP_LHT_TextBox = new TextBox();
		label42 = new Label();
		MultiViewSensor1WUP_ULT_TextBox = new TextBox();
		MultiViewSensor1WUP_UHT_TextBox = new TextBox();
		groupBox7 = new GroupBox();
		label9 = new Label();
		MultiViewSensor1CCPTextBox = new TextBox();
		MultiViewSensor1CCP = new Button();
		groupBox9 = new GroupBox();
		MultiViewSensor1AFEClick = new Button();
		label49 = new Label();
		MultiViewSensor1AFE0TextBox = new TextBox();
		label48 = new Label();
		MultiViewSensor1AFE1TextBox = new TextBox();
		groupBox4 = new GroupBox();
		timerWDog = new System.Windows.Forms.Timer(components);
		timerCSV = new System.Windows.Forms.Timer(components);
		writeStatus = new Label();
		groupBoxRegisters.SuspendLayout();
		groupBox8.SuspendLayout();
		groupBox5.SuspendLayout();
		groupBox2.SuspendLayout();
		groupBox1.SuspendLayout();
		groupBox6.SuspendLayout();
		groupBox16.SuspendLayout();
		groupBox17.SuspendLayout();
		groupBox18.SuspendLayout();
		groupBox19.SuspendLayout();
		groupBox11.SuspendLayout();
		groupBox12.SuspendLayout();
		groupBox13.SuspendLayout();
		groupBox14.SuspendLayout();
		panel1.SuspendLayout();
		panel2.SuspendLayout();
		panel3.SuspendLayout();
		panel4.SuspendLayout();
		tabControl1.SuspendLayout();
		tabPageFast.SuspendLayout();
		groupBoxSaveAs.SuspendLayout();
		tabPageTest.SuspendLayout();
		groupBoxDirectory.SuspendLayout();
		tabPageScope.SuspendLayout();
		groupBoxScopeView.SuspendLayout();
		groupBoxScopeControl.SuspendLayout();
		((ISupportInitialize)(numericUpDown_GridSpacing)).BeginInit();
		((ISupportInitialize)(numericUpDown_PlotRangeX)).BeginInit();
		((ISupportInitialize)(numericUpDown_PlotMinY)).BeginInit();
		((ISupportInitialize)(numericUpDown_PlotMaxY)).BeginInit();
		tabPage1.SuspendLayout();
		statusStrip1.SuspendLayout();
		menuStrip1.SuspendLayout();
		groupBoxCommands.SuspendLayout();
		groupBox21.SuspendLayout();
		groupBox22.SuspendLayout();
		groupBox23.SuspendLayout();
		groupBox24.SuspendLayout();
		groupBoxStatus.SuspendLayout();
		groupBox3.SuspendLayout();
		groupBox10.SuspendLayout();
		groupBox7.SuspendLayout();
		groupBox9.SuspendLayout();
		SuspendLayout();
		// 
		// groupBoxRegisters
		// 
		groupBoxRegisters.Controls.Add(groupBox8);
		groupBoxRegisters.Controls.Add(groupBox5);
		groupBoxRegisters.Controls.Add(groupBox2);
		groupBoxRegisters.Location = new Point(169, 39);
		groupBoxRegisters.Name = "groupBoxRegisters";
		groupBoxRegisters.Size = new Size(485, 386);
		groupBoxRegisters.TabIndex = 0;
		groupBoxRegisters.TabStop = false;
		groupBoxRegisters.Text = "Sensor Asic Registers";
		groupBoxRegisters.Visible = false;
		// 
		// groupBox8
		// 
		groupBox8.Controls.Add(buttonWUP);
		groupBox8.Controls.Add(textBoxWUP5);
		groupBox8.Controls.Add(label64);
		groupBox8.Controls.Add(buttonRefreshWUP);
		groupBox8.Controls.Add(buttonApplyWUP);
		groupBox8.Controls.Add(textBoxWUP0);
		groupBox8.Controls.Add(textBoxWUP1);
		groupBox8.Controls.Add(textBoxWUP2);
		groupBox8.Controls.Add(textBoxWUP3);
		groupBox8.Controls.Add(textBoxWUP4);
		groupBox8.Controls.Add(label8);
		groupBox8.Controls.Add(label10);
		groupBox8.Controls.Add(label11);
		groupBox8.Controls.Add(label12);
		groupBox8.Controls.Add(label13);
		groupBox8.Location = new Point(259, 27);
		groupBox8.Name = "groupBox8";
		groupBox8.Size = new Size(204, 213);
		groupBox8.TabIndex = 67;
		groupBox8.TabStop = false;
		groupBox8.Text = "Sleep Mode Register";
		// 
		// buttonWUP
		// 
		buttonWUP.Image = Properties.Resources.setting0;
		buttonWUP.Location = new Point(167, 25);
		buttonWUP.Name = "buttonWUP";
		buttonWUP.Size = new Size(26, 146);
		buttonWUP.TabIndex = 16;
		buttonWUP.UseVisualStyleBackColor = true;
		buttonWUP.Click += new EventHandler(buttonWUP_Click);
		// 
		// textBoxWUP5
		// 
		textBoxWUP5.Location = new Point(76, 151);
		textBoxWUP5.MaxLength = 8;
		textBoxWUP5.Name = "textBoxWUP5";
		textBoxWUP5.Size = new Size(80, 20);
		textBoxWUP5.TabIndex = 15;
		textBoxWUP5.TextChanged += new EventHandler(textBoxWUP_TextChanged);
		textBoxWUP5.Enter += new EventHandler(TextBox_Enter);
		textBoxWUP5.Leave += new EventHandler(TextBox_Leave);
		// 
		// label64
		// 
		label64.AutoSize = true;
		label64.Location = new Point(26, 154);
		label64.Name = "label64";
		label64.Size = new Size(45, 13);
		label64.TabIndex = 14;
		label64.Text = "Settings";
		// 
		// buttonRefreshWUP
		// 
		buttonRefreshWUP.Location = new Point(121, 180);
		buttonRefreshWUP.Name = "buttonRefreshWUP";
		buttonRefreshWUP.Size = new Size(72, 25);
		buttonRefreshWUP.TabIndex = 13;
		buttonRefreshWUP.Text = "Refresh";
		buttonRefreshWUP.UseVisualStyleBackColor = true;
		buttonRefreshWUP.Click += new EventHandler(buttonRefreshWUP_Click);
		// 
		// buttonApplyWUP
		// 
		buttonApplyWUP.Location = new Point(24, 180);
		buttonApplyWUP.Name = "buttonApplyWUP";
		buttonApplyWUP.Size = new Size(72, 25);
		buttonApplyWUP.TabIndex = 12;
		buttonApplyWUP.Text = "Apply";
		buttonApplyWUP.UseVisualStyleBackColor = true;
		buttonApplyWUP.Click += new EventHandler(buttonApplyWUP_Click);
		// 
		// textBoxWUP0
		// 
		textBoxWUP0.Location = new Point(76, 25);
		textBoxWUP0.MaxLength = 8;
		textBoxWUP0.Name = "textBoxWUP0";
		textBoxWUP0.Size = new Size(80, 20);
		textBoxWUP0.TabIndex = 7;
		textBoxWUP0.TextChanged += new EventHandler(textBoxWUP_TextChanged);
		textBoxWUP0.Enter += new EventHandler(TextBox_Enter);
		textBoxWUP0.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxWUP1
		// 
		textBoxWUP1.Location = new Point(76, 50);
		textBoxWUP1.MaxLength = 8;
		textBoxWUP1.Name = "textBoxWUP1";
		textBoxWUP1.Size = new Size(80, 20);
		textBoxWUP1.TabIndex = 8;
		textBoxWUP1.TextChanged += new EventHandler(textBoxWUP_TextChanged);
		textBoxWUP1.Enter += new EventHandler(TextBox_Enter);
		textBoxWUP1.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxWUP2
		// 
		textBoxWUP2.Location = new Point(76, 75);
		textBoxWUP2.MaxLength = 8;
		textBoxWUP2.Name = "textBoxWUP2";
		textBoxWUP2.Size = new Size(80, 20);
		textBoxWUP2.TabIndex = 9;
		textBoxWUP2.TextChanged += new EventHandler(textBoxWUP_TextChanged);
		textBoxWUP2.Enter += new EventHandler(TextBox_Enter);
		textBoxWUP2.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxWUP3
		// 
		textBoxWUP3.Location = new Point(76, 100);
		textBoxWUP3.MaxLength = 8;
		textBoxWUP3.Name = "textBoxWUP3";
		textBoxWUP3.Size = new Size(80, 20);
		textBoxWUP3.TabIndex = 10;
		textBoxWUP3.TextChanged += new EventHandler(textBoxWUP_TextChanged);
		textBoxWUP3.Enter += new EventHandler(TextBox_Enter);
		textBoxWUP3.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxWUP4
		// 
		textBoxWUP4.Location = new Point(76, 125);
		textBoxWUP4.MaxLength = 8;
		textBoxWUP4.Name = "textBoxWUP4";
		textBoxWUP4.Size = new Size(80, 20);
		textBoxWUP4.TabIndex = 11;
		textBoxWUP4.TextChanged += new EventHandler(textBoxWUP_TextChanged);
		textBoxWUP4.Enter += new EventHandler(TextBox_Enter);
		textBoxWUP4.Leave += new EventHandler(TextBox_Leave);
		// 
		// label8
		// 
		label8.AutoSize = true;
		label8.Location = new Point(26, 128);
		label8.Name = "label8";
		label8.Size = new Size(44, 13);
		label8.TabIndex = 4;
		label8.Text = "WT Thr";
		// 
		// label10
		// 
		label10.AutoSize = true;
		label10.Location = new Point(25, 103);
		label10.Name = "label10";
		label10.Size = new Size(45, 13);
		label10.TabIndex = 3;
		label10.Text = "LLT Thr";
		// 
		// label11
		// 
		label11.AutoSize = true;
		label11.Location = new Point(23, 78);
		label11.Name = "label11";
		label11.Size = new Size(47, 13);
		label11.TabIndex = 2;
		label11.Text = "LHT Thr";
		// 
		// label12
		// 
		label12.AutoSize = true;
		label12.Location = new Point(23, 53);
		label12.Name = "label12";
		label12.Size = new Size(47, 13);
		label12.TabIndex = 1;
		label12.Text = "ULT Thr";
		// 
		// label13
		// 
		label13.AutoSize = true;
		label13.Location = new Point(21, 28);
		label13.Name = "label13";
		label13.Size = new Size(49, 13);
		label13.TabIndex = 0;
		label13.Text = "UHT Thr";
		// 
		// groupBox5
		// 
		groupBox5.Controls.Add(buttonAFE);
		groupBox5.Controls.Add(buttonRefreshAFE);
		groupBox5.Controls.Add(buttonApplyAFE);
		groupBox5.Controls.Add(textBoxAFE0);
		groupBox5.Controls.Add(textBoxAFE1);
		groupBox5.Controls.Add(label6);
		groupBox5.Controls.Add(label7);
		groupBox5.Location = new Point(26, 254);
		groupBox5.Name = "groupBox5";
		groupBox5.Size = new Size(204, 116);
		groupBox5.TabIndex = 67;
		groupBox5.TabStop = false;
		groupBox5.Text = "Analogue FE Register";
		// 
		// buttonAFE
		// 
		buttonAFE.Image = Properties.Resources.setting0;
		buttonAFE.Location = new Point(166, 21);
		buttonAFE.Name = "buttonAFE";
		buttonAFE.Size = new Size(26, 45);
		buttonAFE.TabIndex = 16;
		buttonAFE.UseVisualStyleBackColor = true;
		buttonAFE.Click += new EventHandler(buttonAFE_Click);
		// 
		// buttonRefreshAFE
		// 
		buttonRefreshAFE.Location = new Point(120, 77);
		buttonRefreshAFE.Name = "buttonRefreshAFE";
		buttonRefreshAFE.Size = new Size(72, 25);
		buttonRefreshAFE.TabIndex = 15;
		buttonRefreshAFE.Text = "Refresh";
		buttonRefreshAFE.UseVisualStyleBackColor = true;
		buttonRefreshAFE.Click += new EventHandler(buttonRefreshAFE_Click);
		// 
		// buttonApplyAFE
		// 
		buttonApplyAFE.Location = new Point(18, 77);
		buttonApplyAFE.Name = "buttonApplyAFE";
		buttonApplyAFE.Size = new Size(72, 25);
		buttonApplyAFE.TabIndex = 14;
		buttonApplyAFE.Text = "Apply";
		buttonApplyAFE.UseVisualStyleBackColor = true;
		buttonApplyAFE.Click += new EventHandler(buttonApplyAFE_Click);
		// 
		// textBoxAFE0
		// 
		textBoxAFE0.Location = new Point(76, 21);
		textBoxAFE0.MaxLength = 8;
		textBoxAFE0.Name = "textBoxAFE0";
		textBoxAFE0.Size = new Size(80, 20);
		textBoxAFE0.TabIndex = 11;
		textBoxAFE0.TextChanged += new EventHandler(textBoxAFE_TextChanged);
		textBoxAFE0.Enter += new EventHandler(TextBox_Enter);
		textBoxAFE0.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxAFE1
		// 
		textBoxAFE1.Location = new Point(76, 46);
		textBoxAFE1.MaxLength = 8;
		textBoxAFE1.Name = "textBoxAFE1";
		textBoxAFE1.Size = new Size(80, 20);
		textBoxAFE1.TabIndex = 12;
		textBoxAFE1.TextChanged += new EventHandler(textBoxAFE_TextChanged);
		textBoxAFE1.Enter += new EventHandler(TextBox_Enter);
		textBoxAFE1.Leave += new EventHandler(TextBox_Leave);
		// 
		// label6
		// 
		label6.AutoSize = true;
		label6.Location = new Point(8, 49);
		label6.Name = "label6";
		label6.Size = new Size(61, 13);
		label6.TabIndex = 10;
		label6.Text = "FE Settings";
		// 
		// label7
		// 
		label7.AutoSize = true;
		label7.Location = new Point(8, 24);
		label7.Name = "label7";
		label7.Size = new Size(68, 13);
		label7.TabIndex = 9;
		label7.Text = "Sample Rate";
		// 
		// groupBox2
		// 
		groupBox2.Controls.Add(buttonCCP);
		groupBox2.Controls.Add(buttonRefreshCCP);
		groupBox2.Controls.Add(buttonApplyCCP);
		groupBox2.Controls.Add(textBoxCCP0);
		groupBox2.Controls.Add(textBoxCCP1);
		groupBox2.Controls.Add(textBoxCCP2);
		groupBox2.Controls.Add(textBoxCCP3);
		groupBox2.Controls.Add(textBoxCCP4);
		groupBox2.Controls.Add(label5);
		groupBox2.Controls.Add(label4);
		groupBox2.Controls.Add(label3);
		groupBox2.Controls.Add(label2);
		groupBox2.Controls.Add(label1);
		groupBox2.Location = new Point(26, 27);
		groupBox2.Name = "groupBox2";
		groupBox2.Size = new Size(204, 213);
		groupBox2.TabIndex = 66;
		groupBox2.TabStop = false;
		groupBox2.Text = "Channel Control Register";
		// 
		// buttonCCP
		// 
		buttonCCP.Image = Properties.Resources.setting0;
		buttonCCP.Location = new Point(166, 25);
		buttonCCP.Name = "buttonCCP";
		buttonCCP.Size = new Size(26, 120);
		buttonCCP.TabIndex = 14;
		buttonCCP.UseVisualStyleBackColor = true;
		buttonCCP.Click += new EventHandler(buttonCCP_Click);
		// 
		// buttonRefreshCCP
		// 
		buttonRefreshCCP.Location = new Point(120, 167);
		buttonRefreshCCP.Name = "buttonRefreshCCP";
		buttonRefreshCCP.Size = new Size(72, 25);
		buttonRefreshCCP.TabIndex = 13;
		buttonRefreshCCP.Text = "Refresh";
		buttonRefreshCCP.UseVisualStyleBackColor = true;
		buttonRefreshCCP.Click += new EventHandler(buttonRefreshCCP_Click);
		// 
		// buttonApplyCCP
		// 
		buttonApplyCCP.Location = new Point(18, 167);
		buttonApplyCCP.Name = "buttonApplyCCP";
		buttonApplyCCP.Size = new Size(72, 25);
		buttonApplyCCP.TabIndex = 12;
		buttonApplyCCP.Text = "Apply";
		buttonApplyCCP.UseVisualStyleBackColor = true;
		buttonApplyCCP.Click += new EventHandler(buttonApplyCCP_Click);
		// 
		// textBoxCCP0
		// 
		textBoxCCP0.Location = new Point(76, 25);
		textBoxCCP0.MaxLength = 8;
		textBoxCCP0.Name = "textBoxCCP0";
		textBoxCCP0.Size = new Size(80, 20);
		textBoxCCP0.TabIndex = 7;
		textBoxCCP0.Visible = false;
		textBoxCCP0.TextChanged += new EventHandler(textBoxCCP_TextChanged);
		textBoxCCP0.Enter += new EventHandler(TextBox_Enter);
		textBoxCCP0.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxCCP1
		// 
		textBoxCCP1.Location = new Point(76, 50);
		textBoxCCP1.MaxLength = 8;
		textBoxCCP1.Name = "textBoxCCP1";
		textBoxCCP1.Size = new Size(80, 20);
		textBoxCCP1.TabIndex = 8;
		textBoxCCP1.TextChanged += new EventHandler(textBoxCCP_TextChanged);
		textBoxCCP1.Enter += new EventHandler(TextBox_Enter);
		textBoxCCP1.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxCCP2
		// 
		textBoxCCP2.Location = new Point(76, 75);
		textBoxCCP2.MaxLength = 8;
		textBoxCCP2.Name = "textBoxCCP2";
		textBoxCCP2.Size = new Size(80, 20);
		textBoxCCP2.TabIndex = 9;
		textBoxCCP2.TextChanged += new EventHandler(textBoxCCP_TextChanged);
		textBoxCCP2.Enter += new EventHandler(TextBox_Enter);
		textBoxCCP2.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxCCP3
		// 
		textBoxCCP3.Location = new Point(76, 100);
		textBoxCCP3.MaxLength = 8;
		textBoxCCP3.Name = "textBoxCCP3";
		textBoxCCP3.Size = new Size(80, 20);
		textBoxCCP3.TabIndex = 10;
		textBoxCCP3.TextChanged += new EventHandler(textBoxCCP_TextChanged);
		textBoxCCP3.Enter += new EventHandler(TextBox_Enter);
		textBoxCCP3.Leave += new EventHandler(TextBox_Leave);
		// 
		// textBoxCCP4
		// 
		textBoxCCP4.Location = new Point(76, 125);
		textBoxCCP4.MaxLength = 8;
		textBoxCCP4.Name = "textBoxCCP4";
		textBoxCCP4.Size = new Size(80, 20);
		textBoxCCP4.TabIndex = 11;
		textBoxCCP4.TextChanged += new EventHandler(textBoxCCP_TextChanged);
		textBoxCCP4.Enter += new EventHandler(TextBox_Enter);
		textBoxCCP4.Leave += new EventHandler(TextBox_Leave);
		// 
		// label5
		// 
		label5.AutoSize = true;
		label5.Location = new Point(15, 128);
		label5.Name = "label5";
		label5.Size = new Size(55, 13);
		label5.TabIndex = 4;
		label5.Text = "Channel 4";
		// 
		// label4
		// 
		label4.AutoSize = true;
		label4.Location = new Point(15, 103);
		label4.Name = "label4";
		label4.Size = new Size(55, 13);
		label4.TabIndex = 3;
		label4.Text = "Channel 3";
		// 
		// label3
		// 
		label3.AutoSize = true;
		label3.Location = new Point(15, 78);
		label3.Name = "label3";
		label3.Size = new Size(55, 13);
		label3.TabIndex = 2;
		label3.Text = "Channel 2";
		// 
		// label2
		// 
		label2.AutoSize = true;
		label2.Location = new Point(15, 53);
		label2.Name = "label2";
		label2.Size = new Size(55, 13);
		label2.TabIndex = 1;
		label2.Text = "Channel 1";
		// 
		// label1
		// 
		label1.AutoSize = true;
		label1.Location = new Point(15, 28);
		label1.Name = "label1";
		label1.Size = new Size(55, 13);
		label1.TabIndex = 0;
		label1.Text = "Channel 0";
		label1.Visible = false;
		// 
		// groupBox1
		// 
		groupBox1.Controls.Add(SaveDefault);
		groupBox1.Controls.Add(button6);
		groupBox1.Controls.Add(button5);
		groupBox1.Location = new Point(16, 287);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new Size(131, 97);
		groupBox1.TabIndex = 69;
		groupBox1.TabStop = false;
		groupBox1.Text = "Save/Load Settings";
		// 
		// SaveDefault
		// 
		SaveDefault.Location = new Point(26, 46);
		SaveDefault.Name = "SaveDefault";
		SaveDefault.Size = new Size(81, 23);
		SaveDefault.TabIndex = 2;
		SaveDefault.Text = "Save Default";
		SaveDefault.UseVisualStyleBackColor = true;
		SaveDefault.Click += new EventHandler(SaveDefault_Click);
		// 
		// button6
		// 
		button6.Location = new Point(26, 71);
		button6.Name = "button6";
		button6.Size = new Size(81, 23);
		button6.TabIndex = 1;
		button6.Text = "Load";
		button6.UseVisualStyleBackColor = true;
		button6.Click += new EventHandler(loadSettingsClick);
		// 
		// button5
		// 
		button5.Location = new Point(26, 21);
		button5.Name = "button5";
		button5.Size = new Size(81, 23);
		button5.TabIndex = 0;
		button5.Text = "Save";
		button5.UseVisualStyleBackColor = true;
		button5.Click += new EventHandler(saveSettingsClick);
		// 
		// groupBox6
		// 
		groupBox6.Controls.Add(checkBox2);
		groupBox6.Controls.Add(checkBox1);
		groupBox6.Location = new Point(16, 224);
		groupBox6.Name = "groupBox6";
		groupBox6.Size = new Size(131, 57);
		groupBox6.TabIndex = 68;
		groupBox6.TabStop = false;
		groupBox6.Text = "Programming Mode";
		// 
		// checkBox2
		// 
		checkBox2.AutoSize = true;
		checkBox2.Location = new Point(18, 36);
		checkBox2.Name = "checkBox2";
		checkBox2.Size = new Size(79, 17);
		checkBox2.TabIndex = 12;
		checkBox2.Text = "All Devices";
		checkBox2.UseVisualStyleBackColor = true;
		checkBox2.CheckStateChanged += new EventHandler(programmingModeAllDevicesCheckStateChanged);
		// 
		// checkBox1
		// 
		checkBox1.AutoSize = true;
		checkBox1.Checked = true;
		checkBox1.CheckState = CheckState.Checked;
		checkBox1.Location = new Point(18, 19);
		checkBox1.Name = "checkBox1";
		checkBox1.Size = new Size(92, 17);
		checkBox1.TabIndex = 11;
		checkBox1.Text = "Single Device";
		checkBox1.UseVisualStyleBackColor = true;
		checkBox1.CheckStateChanged += new EventHandler(programmingModeSingleDeviceCheckStateChanged);
		// 
		// groupBox16
		// 
		groupBox16.Controls.Add(label80);
		groupBox16.Controls.Add(MultiSensorViewSensor3Apply);
		groupBox16.Controls.Add(groupBox17);
		groupBox16.Controls.Add(groupBox18);
		groupBox16.Controls.Add(groupBox19);
		groupBox16.Controls.Add(groupBox20);
		groupBox16.Location = new Point(780, 27);
		groupBox16.Name = "groupBox16";
		groupBox16.Size = new Size(250, 399);
		groupBox16.TabIndex = 12;
		groupBox16.TabStop = false;
		groupBox16.Text = "Sensor 3";
		// 
		// label80
		// 
		label80.AutoSize = true;
		label80.Location = new Point(62, 371);
		label80.Name = "label80";
		label80.Size = new Size(140, 13);
		label80.TabIndex = 14;
		label80.Text = "Scope - Sensor 3 Channel 2";
		// 
		// MultiSensorViewSensor3Apply
		// 
		MultiSensorViewSensor3Apply.Location = new Point(25, 345);
		MultiSensorViewSensor3Apply.Name = "MultiSensorViewSensor3Apply";
		MultiSensorViewSensor3Apply.Size = new Size(82, 23);
		MultiSensorViewSensor3Apply.TabIndex = 15;
		MultiSensorViewSensor3Apply.Text = "Apply";
		MultiSensorViewSensor3Apply.UseVisualStyleBackColor = true;
		MultiSensorViewSensor3Apply.Click += new EventHandler(multiSensorViewSensor3Apply_Click);
		// 
		// groupBox17
		// 
		groupBox17.Controls.Add(MultiViewSensor3WUP);
		groupBox17.Controls.Add(label59);
		groupBox17.Controls.Add(label60);
		groupBox17.Controls.Add(label61);
		groupBox17.Controls.Add(label62);
		groupBox17.Controls.Add(MultiViewSensor3WUP_WT_TextBox);
		groupBox17.Controls.Add(label63);
		groupBox17.Controls.Add(MultiViewSensor3WUP_LLT_TextBox);
		groupBox17.Controls.Add(MultiViewSensor3WUP_Settings_TextBox);
		groupBox17.Controls.Add(MultiViewSensor3WUP_LHT_TextBox);
		groupBox17.Controls.Add(label65);
		groupBox17.Controls.Add(MultiViewSensor3WUP_ULT_TextBox);
		groupBox17.Controls.Add(MultiViewSensor3WUP_UHT_TextBox);
		groupBox17.Location = new Point(6, 146);
		groupBox17.Name = "groupBox17";
		groupBox17.Size = new Size(238, 176);
		groupBox17.TabIndex = 0;
		groupBox17.TabStop = false;
		groupBox17.Text = "WUP register";
		// 
		// MultiViewSensor3WUP
		// 
		MultiViewSensor3WUP.Image = Properties.Resources.setting0;
		MultiViewSensor3WUP.Location = new Point(160, 22);
		MultiViewSensor3WUP.Name = "MultiViewSensor3WUP";
		MultiViewSensor3WUP.Size = new Size(64, 147);
		MultiViewSensor3WUP.TabIndex = 36;
		MultiViewSensor3WUP.UseVisualStyleBackColor = true;
		MultiViewSensor3WUP.Click += new EventHandler(multiViewSensor3WUP_Click);
		// 
		// label59
		// 
		label59.AutoSize = true;
		label59.Location = new Point(6, 26);
		label59.Name = "label59";
		label59.Size = new Size(49, 13);
		label59.TabIndex = 17;
		label59.Text = "UHT Thr";
		// 
		// label60
		// 
		label60.AutoSize = true;
		label60.Location = new Point(10, 101);
		label60.Name = "label60";
		label60.Size = new Size(45, 13);
		label60.TabIndex = 20;
		label60.Text = "LLT Thr";
		// 
		// label61
		// 
		label61.AutoSize = true;
		label61.Location = new Point(11, 126);
		label61.Name = "label61";
		label61.Size = new Size(44, 13);
		label61.TabIndex = 21;
		label61.Text = "WT Thr";
		// 
		// label62
		// 
		label62.AutoSize = true;
		label62.Location = new Point(8, 76);
		label62.Name = "label62";
		label62.Size = new Size(47, 13);
		label62.TabIndex = 19;
		label62.Text = "LHT Thr";
		// 
		// MultiViewSensor3WUP_WT_TextBox
		// 
		MultiViewSensor3WUP_WT_TextBox.Location = new Point(74, 122);
		MultiViewSensor3WUP_WT_TextBox.MaxLength = 8;
		MultiViewSensor3WUP_WT_TextBox.Name = "MultiViewSensor3WUP_WT_TextBox";
		MultiViewSensor3WUP_WT_TextBox.Size = new Size(80, 20);
		MultiViewSensor3WUP_WT_TextBox.TabIndex = 26;
		MultiViewSensor3WUP_WT_TextBox.TextChanged += new EventHandler(MultiViewSensor3WUP_TextBox_TextChanged);
		MultiViewSensor3WUP_WT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3WUP_WT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label63
		// 
		label63.AutoSize = true;
		label63.Location = new Point(8, 51);
		label63.Name = "label63";
		label63.Size = new Size(47, 13);
		label63.TabIndex = 18;
		label63.Text = "ULT Thr";
		// 
		// MultiViewSensor3WUP_LLT_TextBox
		// 
		MultiViewSensor3WUP_LLT_TextBox.Location = new Point(74, 97);
		MultiViewSensor3WUP_LLT_TextBox.MaxLength = 8;
		MultiViewSensor3WUP_LLT_TextBox.Name = "MultiViewSensor3WUP_LLT_TextBox";
		MultiViewSensor3WUP_LLT_TextBox.Size = new Size(80, 20);
		MultiViewSensor3WUP_LLT_TextBox.TabIndex = 25;
		MultiViewSensor3WUP_LLT_TextBox.TextChanged += new EventHandler(MultiViewSensor3WUP_TextBox_TextChanged);
		MultiViewSensor3WUP_LLT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3WUP_LLT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor3WUP_Settings_TextBox
		// 
		MultiViewSensor3WUP_Settings_TextBox.Location = new Point(74, 148);
		MultiViewSensor3WUP_Settings_TextBox.MaxLength = 8;
		MultiViewSensor3WUP_Settings_TextBox.Name = "MultiViewSensor3WUP_Settings_TextBox";
		MultiViewSensor3WUP_Settings_TextBox.Size = new Size(80, 20);
		MultiViewSensor3WUP_Settings_TextBox.TabIndex = 28;
		MultiViewSensor3WUP_Settings_TextBox.TextChanged += new EventHandler(MultiViewSensor3WUP_TextBox_TextChanged);
		MultiViewSensor3WUP_Settings_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3WUP_Settings_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor3WUP_LHT_TextBox
		// 
		MultiViewSensor3WUP_LHT_TextBox.Location = new Point(74, 73);
		MultiViewSensor3WUP_LHT_TextBox.MaxLength = 8;
		MultiViewSensor3WUP_LHT_TextBox.Name = "MultiViewSensor3WUP_LHT_TextBox";
		MultiViewSensor3WUP_LHT_TextBox.Size = new Size(80, 20);
		MultiViewSensor3WUP_LHT_TextBox.TabIndex = 24;
		MultiViewSensor3WUP_LHT_TextBox.TextChanged += new EventHandler(MultiViewSensor3WUP_TextBox_TextChanged);
		MultiViewSensor3WUP_LHT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3WUP_LHT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label65
		// 
		label65.AutoSize = true;
		label65.Location = new Point(11, 152);
		label65.Name = "label65";
		label65.Size = new Size(45, 13);
		label65.TabIndex = 27;
		label65.Text = "Settings";
		// 
		// MultiViewSensor3WUP_ULT_TextBox
		// 
		MultiViewSensor3WUP_ULT_TextBox.Location = new Point(74, 48);
		MultiViewSensor3WUP_ULT_TextBox.MaxLength = 8;
		MultiViewSensor3WUP_ULT_TextBox.Name = "MultiViewSensor3WUP_ULT_TextBox";
		MultiViewSensor3WUP_ULT_TextBox.Size = new Size(80, 20);
		MultiViewSensor3WUP_ULT_TextBox.TabIndex = 23;
		MultiViewSensor3WUP_ULT_TextBox.TextChanged += new EventHandler(MultiViewSensor3WUP_TextBox_TextChanged);
		MultiViewSensor3WUP_ULT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3WUP_ULT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor3WUP_UHT_TextBox
		// 
		MultiViewSensor3WUP_UHT_TextBox.Location = new Point(74, 22);
		MultiViewSensor3WUP_UHT_TextBox.MaxLength = 8;
		MultiViewSensor3WUP_UHT_TextBox.Name = "MultiViewSensor3WUP_UHT_TextBox";
		MultiViewSensor3WUP_UHT_TextBox.Size = new Size(80, 20);
		MultiViewSensor3WUP_UHT_TextBox.TabIndex = 22;
		MultiViewSensor3WUP_UHT_TextBox.TextChanged += new EventHandler(MultiViewSensor3WUP_TextBox_TextChanged);
		MultiViewSensor3WUP_UHT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3WUP_UHT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox18
		// 
		groupBox18.Controls.Add(MultiViewSensor3CCP);
		groupBox18.Controls.Add(label66);
		groupBox18.Controls.Add(MultiViewSensor3CCPTextBox);
		groupBox18.Location = new Point(6, 19);
		groupBox18.Name = "groupBox18";
		groupBox18.Size = new Size(238, 46);
		groupBox18.TabIndex = 0;
		groupBox18.TabStop = false;
		groupBox18.Text = "CCP Register";
		// 
		// MultiViewSensor3CCP
		// 
		MultiViewSensor3CCP.Image = Properties.Resources.setting0;
		MultiViewSensor3CCP.Location = new Point(160, 14);
		MultiViewSensor3CCP.Name = "MultiViewSensor3CCP";
		MultiViewSensor3CCP.Size = new Size(64, 28);
		MultiViewSensor3CCP.TabIndex = 16;
		MultiViewSensor3CCP.UseVisualStyleBackColor = true;
		MultiViewSensor3CCP.Click += new EventHandler(multiViewSensor3CCP_Click);
		// 
		// label66
		// 
		label66.AutoSize = true;
		label66.Location = new Point(6, 22);
		label66.Name = "label66";
		label66.Size = new Size(55, 13);
		label66.TabIndex = 13;
		label66.Text = "Channel 2";
		// 
		// MultiViewSensor3CCPTextBox
		// 
		MultiViewSensor3CCPTextBox.Location = new Point(74, 19);
		MultiViewSensor3CCPTextBox.MaxLength = 8;
		MultiViewSensor3CCPTextBox.Name = "MultiViewSensor3CCPTextBox";
		MultiViewSensor3CCPTextBox.Size = new Size(80, 20);
		MultiViewSensor3CCPTextBox.TabIndex = 12;
		MultiViewSensor3CCPTextBox.TextChanged += new EventHandler(MultiViewSensor3CCPTextBox_TextChanged);
		MultiViewSensor3CCPTextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3CCPTextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox19
		// 
		groupBox19.Controls.Add(MultiViewSensor3AFE);
		groupBox19.Controls.Add(label67);
		groupBox19.Controls.Add(MultiViewSensor3AFE0TextBox);
		groupBox19.Controls.Add(label68);
		groupBox19.Controls.Add(MultiViewSensor3AFE1TextBox);
		groupBox19.Location = new Point(6, 67);
		groupBox19.Name = "groupBox19";
		groupBox19.Size = new Size(238, 78);
		groupBox19.TabIndex = 0;
		groupBox19.TabStop = false;
		groupBox19.Text = "AFE register";
		// 
		// MultiViewSensor3AFE
		// 
		MultiViewSensor3AFE.Image = Properties.Resources.setting0;
		MultiViewSensor3AFE.Location = new Point(160, 27);
		MultiViewSensor3AFE.Name = "MultiViewSensor3AFE";
		MultiViewSensor3AFE.Size = new Size(64, 46);
		MultiViewSensor3AFE.TabIndex = 38;
		MultiViewSensor3AFE.UseVisualStyleBackColor = true;
		MultiViewSensor3AFE.Click += new EventHandler(multiViewSensor3AFE_Click);
		// 
		// label67
		// 
		label67.AutoSize = true;
		label67.Location = new Point(6, 30);
		label67.Name = "label67";
		label67.Size = new Size(68, 13);
		label67.TabIndex = 17;
		label67.Text = "Sample Rate";
		// 
		// MultiViewSensor3AFE0TextBox
		// 
		MultiViewSensor3AFE0TextBox.Location = new Point(74, 27);
		MultiViewSensor3AFE0TextBox.MaxLength = 8;
		MultiViewSensor3AFE0TextBox.Name = "MultiViewSensor3AFE0TextBox";
		MultiViewSensor3AFE0TextBox.Size = new Size(80, 20);
		MultiViewSensor3AFE0TextBox.TabIndex = 19;
		MultiViewSensor3AFE0TextBox.TextChanged += new EventHandler(MultiViewSensor3AFETextBox_TextChanged);
		MultiViewSensor3AFE0TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3AFE0TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label68
		// 
		label68.AutoSize = true;
		label68.Location = new Point(6, 55);
		label68.Name = "label68";
		label68.Size = new Size(61, 13);
		label68.TabIndex = 18;
		label68.Text = "FE Settings";
		// 
		// MultiViewSensor3AFE1TextBox
		// 
		MultiViewSensor3AFE1TextBox.Location = new Point(74, 52);
		MultiViewSensor3AFE1TextBox.MaxLength = 8;
		MultiViewSensor3AFE1TextBox.Name = "MultiViewSensor3AFE1TextBox";
		MultiViewSensor3AFE1TextBox.Size = new Size(80, 20);
		MultiViewSensor3AFE1TextBox.TabIndex = 20;
		MultiViewSensor3AFE1TextBox.TextChanged += new EventHandler(MultiViewSensor3AFETextBox_TextChanged);
		MultiViewSensor3AFE1TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor3AFE1TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox20
		// 
		groupBox20.Location = new Point(256, 8);
		groupBox20.Name = "groupBox20";
		groupBox20.Size = new Size(250, 376);
		groupBox20.TabIndex = 11;
		groupBox20.TabStop = false;
		groupBox20.Text = "groupBox20";
		// 
		// groupBox11
		// 
		groupBox11.Controls.Add(label79);
		groupBox11.Controls.Add(MultiSensorViewSensor2Apply);
		groupBox11.Controls.Add(groupBox12);
		groupBox11.Controls.Add(groupBox13);
		groupBox11.Controls.Add(groupBox14);
		groupBox11.Controls.Add(groupBox15);
		groupBox11.Location = new Point(524, 26);
		groupBox11.Name = "groupBox11";
		groupBox11.Size = new Size(250, 399);
		groupBox11.TabIndex = 12;
		groupBox11.TabStop = false;
		groupBox11.Text = "Sensor 2";
		// 
		// label79
		// 
		label79.AutoSize = true;
		label79.Location = new Point(59, 372);
		label79.Name = "label79";
		label79.Size = new Size(140, 13);
		label79.TabIndex = 13;
		label79.Text = "Scope - Sensor 2 Channel 2";
		// 
		// MultiSensorViewSensor2Apply
		// 
		MultiSensorViewSensor2Apply.Location = new Point(23, 345);
		MultiSensorViewSensor2Apply.Name = "MultiSensorViewSensor2Apply";
		MultiSensorViewSensor2Apply.Size = new Size(82, 23);
		MultiSensorViewSensor2Apply.TabIndex = 14;
		MultiSensorViewSensor2Apply.Text = "Apply";
		MultiSensorViewSensor2Apply.UseVisualStyleBackColor = true;
		MultiSensorViewSensor2Apply.Click += new EventHandler(multiSensorViewSensor2Apply_Click);
		// 
		// groupBox12
		// 
		groupBox12.Controls.Add(MultiViewSensor2WUP);
		groupBox12.Controls.Add(label50);
		groupBox12.Controls.Add(label51);
		groupBox12.Controls.Add(label52);
		groupBox12.Controls.Add(label53);
		groupBox12.Controls.Add(MultiViewSensor2WUP_WT_TextBox);
		groupBox12.Controls.Add(label54);
		groupBox12.Controls.Add(MultiViewSensor2WUP_LLT_TextBox);
		groupBox12.Controls.Add(MultiViewSensor2WUP_Settings_TextBox);
		groupBox12.Controls.Add(MultiViewSensor2WUP_LHT_TextBox);
		groupBox12.Controls.Add(label55);
		groupBox12.Controls.Add(MultiViewSensor2WUP_ULT_TextBox);
		groupBox12.Controls.Add(MultiViewSensor2WUP_UHT_TextBox);
		groupBox12.Location = new Point(7, 146);
		groupBox12.Name = "groupBox12";
		groupBox12.Size = new Size(236, 176);
		groupBox12.TabIndex = 0;
		groupBox12.TabStop = false;
		groupBox12.Text = "WUP register";
		// 
		// MultiViewSensor2WUP
		// 
		MultiViewSensor2WUP.Image = Properties.Resources.setting0;
		MultiViewSensor2WUP.Location = new Point(164, 22);
		MultiViewSensor2WUP.Name = "MultiViewSensor2WUP";
		MultiViewSensor2WUP.Size = new Size(64, 146);
		MultiViewSensor2WUP.TabIndex = 35;
		MultiViewSensor2WUP.UseVisualStyleBackColor = true;
		MultiViewSensor2WUP.Click += new EventHandler(multiViewSensor2WUP_Click);
		// 
		// label50
		// 
		label50.AutoSize = true;
		label50.Location = new Point(6, 26);
		label50.Name = "label50";
		label50.Size = new Size(49, 13);
		label50.TabIndex = 17;
		label50.Text = "UHT Thr";
		// 
		// label51
		// 
		label51.AutoSize = true;
		label51.Location = new Point(10, 101);
		label51.Name = "label51";
		label51.Size = new Size(45, 13);
		label51.TabIndex = 20;
		label51.Text = "LLT Thr";
		// 
		// label52
		// 
		label52.AutoSize = true;
		label52.Location = new Point(11, 126);
		label52.Name = "label52";
		label52.Size = new Size(44, 13);
		label52.TabIndex = 21;
		label52.Text = "WT Thr";
		// 
		// label53
		// 
		label53.AutoSize = true;
		label53.Location = new Point(8, 76);
		label53.Name = "label53";
		label53.Size = new Size(47, 13);
		label53.TabIndex = 19;
		label53.Text = "LHT Thr";
		// 
		// MultiViewSensor2WUP_WT_TextBox
		// 
		MultiViewSensor2WUP_WT_TextBox.Location = new Point(74, 122);
		MultiViewSensor2WUP_WT_TextBox.MaxLength = 8;
		MultiViewSensor2WUP_WT_TextBox.Name = "MultiViewSensor2WUP_WT_TextBox";
		MultiViewSensor2WUP_WT_TextBox.Size = new Size(80, 20);
		MultiViewSensor2WUP_WT_TextBox.TabIndex = 26;
		MultiViewSensor2WUP_WT_TextBox.TextChanged += new EventHandler(MultiViewSensor2WUP_TextBox_TextChanged);
		MultiViewSensor2WUP_WT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2WUP_WT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label54
		// 
		label54.AutoSize = true;
		label54.Location = new Point(8, 51);
		label54.Name = "label54";
		label54.Size = new Size(47, 13);
		label54.TabIndex = 18;
		label54.Text = "ULT Thr";
		// 
		// MultiViewSensor2WUP_LLT_TextBox
		// 
		MultiViewSensor2WUP_LLT_TextBox.Location = new Point(74, 97);
		MultiViewSensor2WUP_LLT_TextBox.MaxLength = 8;
		MultiViewSensor2WUP_LLT_TextBox.Name = "MultiViewSensor2WUP_LLT_TextBox";
		MultiViewSensor2WUP_LLT_TextBox.Size = new Size(80, 20);
		MultiViewSensor2WUP_LLT_TextBox.TabIndex = 25;
		MultiViewSensor2WUP_LLT_TextBox.TextChanged += new EventHandler(MultiViewSensor2WUP_TextBox_TextChanged);
		MultiViewSensor2WUP_LLT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2WUP_LLT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor2WUP_Settings_TextBox
		// 
		MultiViewSensor2WUP_Settings_TextBox.Location = new Point(74, 148);
		MultiViewSensor2WUP_Settings_TextBox.MaxLength = 8;
		MultiViewSensor2WUP_Settings_TextBox.Name = "MultiViewSensor2WUP_Settings_TextBox";
		MultiViewSensor2WUP_Settings_TextBox.Size = new Size(80, 20);
		MultiViewSensor2WUP_Settings_TextBox.TabIndex = 28;
		MultiViewSensor2WUP_Settings_TextBox.TextChanged += new EventHandler(MultiViewSensor2WUP_TextBox_TextChanged);
		MultiViewSensor2WUP_Settings_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2WUP_Settings_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor2WUP_LHT_TextBox
		// 
		MultiViewSensor2WUP_LHT_TextBox.Location = new Point(74, 73);
		MultiViewSensor2WUP_LHT_TextBox.MaxLength = 8;
		MultiViewSensor2WUP_LHT_TextBox.Name = "MultiViewSensor2WUP_LHT_TextBox";
		MultiViewSensor2WUP_LHT_TextBox.Size = new Size(80, 20);
		MultiViewSensor2WUP_LHT_TextBox.TabIndex = 24;
		MultiViewSensor2WUP_LHT_TextBox.TextChanged += new EventHandler(MultiViewSensor2WUP_TextBox_TextChanged);
		MultiViewSensor2WUP_LHT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2WUP_LHT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label55
		// 
		label55.AutoSize = true;
		label55.Location = new Point(11, 152);
		label55.Name = "label55";
		label55.Size = new Size(45, 13);
		label55.TabIndex = 27;
		label55.Text = "Settings";
		// 
		// MultiViewSensor2WUP_ULT_TextBox
		// 
		MultiViewSensor2WUP_ULT_TextBox.Location = new Point(74, 48);
		MultiViewSensor2WUP_ULT_TextBox.MaxLength = 8;
		MultiViewSensor2WUP_ULT_TextBox.Name = "MultiViewSensor2WUP_ULT_TextBox";
		MultiViewSensor2WUP_ULT_TextBox.Size = new Size(80, 20);
		MultiViewSensor2WUP_ULT_TextBox.TabIndex = 23;
		MultiViewSensor2WUP_ULT_TextBox.TextChanged += new EventHandler(MultiViewSensor2WUP_TextBox_TextChanged);
		MultiViewSensor2WUP_ULT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2WUP_ULT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor2WUP_UHT_TextBox
		// 
		MultiViewSensor2WUP_UHT_TextBox.Location = new Point(74, 22);
		MultiViewSensor2WUP_UHT_TextBox.MaxLength = 8;
		MultiViewSensor2WUP_UHT_TextBox.Name = "MultiViewSensor2WUP_UHT_TextBox";
		MultiViewSensor2WUP_UHT_TextBox.Size = new Size(80, 20);
		MultiViewSensor2WUP_UHT_TextBox.TabIndex = 22;
		MultiViewSensor2WUP_UHT_TextBox.TextChanged += new EventHandler(MultiViewSensor2WUP_TextBox_TextChanged);
		MultiViewSensor2WUP_UHT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2WUP_UHT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox13
		// 
		groupBox13.Controls.Add(MultiViewSensor2CCP);
		groupBox13.Controls.Add(label56);
		groupBox13.Controls.Add(MultiViewSensor2CCPTextBox);
		groupBox13.Location = new Point(7, 19);
		groupBox13.Name = "groupBox13";
		groupBox13.Size = new Size(236, 46);
		groupBox13.TabIndex = 0;
		groupBox13.TabStop = false;
		groupBox13.Text = "CCP Register";
		// 
		// MultiViewSensor2CCP
		// 
		MultiViewSensor2CCP.Image = Properties.Resources.setting0;
		MultiViewSensor2CCP.Location = new Point(164, 14);
		MultiViewSensor2CCP.Name = "MultiViewSensor2CCP";
		MultiViewSensor2CCP.Size = new Size(64, 28);
		MultiViewSensor2CCP.TabIndex = 15;
		MultiViewSensor2CCP.UseVisualStyleBackColor = true;
		MultiViewSensor2CCP.Click += new EventHandler(multiViewSensor2CCP_Click);
		// 
		// label56
		// 
		label56.AutoSize = true;
		label56.Location = new Point(6, 22);
		label56.Name = "label56";
		label56.Size = new Size(55, 13);
		label56.TabIndex = 13;
		label56.Text = "Channel 2";
		// 
		// MultiViewSensor2CCPTextBox
		// 
		MultiViewSensor2CCPTextBox.Location = new Point(74, 19);
		MultiViewSensor2CCPTextBox.MaxLength = 8;
		MultiViewSensor2CCPTextBox.Name = "MultiViewSensor2CCPTextBox";
		MultiViewSensor2CCPTextBox.Size = new Size(80, 20);
		MultiViewSensor2CCPTextBox.TabIndex = 12;
		MultiViewSensor2CCPTextBox.TextChanged += new EventHandler(MultiViewSensor2CCPTextBox_TextChanged);
		MultiViewSensor2CCPTextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2CCPTextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox14
		// 
		groupBox14.Controls.Add(MultiViewSensor2AFE);
		groupBox14.Controls.Add(label57);
		groupBox14.Controls.Add(MultiViewSensor2AFE0TextBox);
		groupBox14.Controls.Add(label58);
		groupBox14.Controls.Add(MultiViewSensor2AFE1TextBox);
		groupBox14.Location = new Point(7, 67);
		groupBox14.Name = "groupBox14";
		groupBox14.Size = new Size(236, 78);
		groupBox14.TabIndex = 0;
		groupBox14.TabStop = false;
		groupBox14.Text = "AFE register";
		// 
		// MultiViewSensor2AFE
		// 
		MultiViewSensor2AFE.Image = Properties.Resources.setting0;
		MultiViewSensor2AFE.Location = new Point(164, 27);
		MultiViewSensor2AFE.Name = "MultiViewSensor2AFE";
		MultiViewSensor2AFE.Size = new Size(64, 46);
		MultiViewSensor2AFE.TabIndex = 37;
		MultiViewSensor2AFE.UseVisualStyleBackColor = true;
		MultiViewSensor2AFE.Click += new EventHandler(multiViewSensor2AFE_Click);
		// 
		// label57
		// 
		label57.AutoSize = true;
		label57.Location = new Point(6, 30);
		label57.Name = "label57";
		label57.Size = new Size(68, 13);
		label57.TabIndex = 17;
		label57.Text = "Sample Rate";
		// 
		// MultiViewSensor2AFE0TextBox
		// 
		MultiViewSensor2AFE0TextBox.Location = new Point(74, 27);
		MultiViewSensor2AFE0TextBox.MaxLength = 8;
		MultiViewSensor2AFE0TextBox.Name = "MultiViewSensor2AFE0TextBox";
		MultiViewSensor2AFE0TextBox.Size = new Size(80, 20);
		MultiViewSensor2AFE0TextBox.TabIndex = 19;
		MultiViewSensor2AFE0TextBox.TextChanged += new EventHandler(MultiViewSensor2AFETextBox_TextChanged);
		MultiViewSensor2AFE0TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2AFE0TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label58
		// 
		label58.AutoSize = true;
		label58.Location = new Point(6, 55);
		label58.Name = "label58";
		label58.Size = new Size(61, 13);
		label58.TabIndex = 18;
		label58.Text = "FE Settings";
		// 
		// MultiViewSensor2AFE1TextBox
		// 
		MultiViewSensor2AFE1TextBox.Location = new Point(74, 52);
		MultiViewSensor2AFE1TextBox.MaxLength = 8;
		MultiViewSensor2AFE1TextBox.Name = "MultiViewSensor2AFE1TextBox";
		MultiViewSensor2AFE1TextBox.Size = new Size(80, 20);
		MultiViewSensor2AFE1TextBox.TabIndex = 20;
		MultiViewSensor2AFE1TextBox.TextChanged += new EventHandler(MultiViewSensor2AFETextBox_TextChanged);
		MultiViewSensor2AFE1TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor2AFE1TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox15
		// 
		groupBox15.Location = new Point(256, 8);
		groupBox15.Name = "groupBox15";
		groupBox15.Size = new Size(250, 376);
		groupBox15.TabIndex = 11;
		groupBox15.TabStop = false;
		groupBox15.Text = "groupBox15";
		// 
		// panel0
		// 
		panel0.Location = new Point(12, 431);
		panel0.Name = "panel0";
		panel0.Size = new Size(250, 200);
		panel0.TabIndex = 1;
		panel0.Visible = false;
		// 
		// panel1
		// 
		panel1.Controls.Add(Scope1SaturatedText);
		panel1.Location = new Point(268, 431);
		panel1.Name = "panel1";
		panel1.Size = new Size(250, 200);
		panel1.TabIndex = 2;
		// 
		// Scope1SaturatedText
		// 
		Scope1SaturatedText.AutoSize = true;
		Scope1SaturatedText.BackColor = Color.Red;
		Scope1SaturatedText.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		Scope1SaturatedText.Location = new Point(110, 92);
		Scope1SaturatedText.Name = "Scope1SaturatedText";
		Scope1SaturatedText.Size = new Size(66, 13);
		Scope1SaturatedText.TabIndex = 0;
		Scope1SaturatedText.Text = "Saturated!";
		Scope1SaturatedText.Visible = false;
		// 
		// panel2
		// 
		panel2.Controls.Add(Scope2SaturatedText);
		panel2.Location = new Point(524, 431);
		panel2.Name = "panel2";
		panel2.Size = new Size(250, 200);
		panel2.TabIndex = 2;
		// 
		// Scope2SaturatedText
		// 
		Scope2SaturatedText.AutoSize = true;
		Scope2SaturatedText.BackColor = Color.Red;
		Scope2SaturatedText.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		Scope2SaturatedText.Location = new Point(111, 92);
		Scope2SaturatedText.Name = "Scope2SaturatedText";
		Scope2SaturatedText.Size = new Size(66, 13);
		Scope2SaturatedText.TabIndex = 1;
		Scope2SaturatedText.Text = "Saturated!";
		Scope2SaturatedText.Visible = false;
		// 
		// panel3
		// 
		panel3.Controls.Add(Scope3SaturatedText);
		panel3.Location = new Point(780, 431);
		panel3.Name = "panel3";
		panel3.Size = new Size(250, 200);
		panel3.TabIndex = 2;
		// 
		// Scope3SaturatedText
		// 
		Scope3SaturatedText.AutoSize = true;
		Scope3SaturatedText.BackColor = Color.Red;
		Scope3SaturatedText.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		Scope3SaturatedText.Location = new Point(110, 92);
		Scope3SaturatedText.Name = "Scope3SaturatedText";
		Scope3SaturatedText.Size = new Size(66, 13);
		Scope3SaturatedText.TabIndex = 2;
		Scope3SaturatedText.Text = "Saturated!";
		Scope3SaturatedText.Visible = false;
		// 
		// panel4
		// 
		panel4.Controls.Add(Scope4SaturatedText);
		panel4.Location = new Point(1036, 431);
		panel4.Name = "panel4";
		panel4.Size = new Size(250, 200);
		panel4.TabIndex = 2;
		// 
		// Scope4SaturatedText
		// 
		Scope4SaturatedText.AutoSize = true;
		Scope4SaturatedText.BackColor = Color.Red;
		Scope4SaturatedText.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		Scope4SaturatedText.Location = new Point(110, 92);
		Scope4SaturatedText.Name = "Scope4SaturatedText";
		Scope4SaturatedText.Size = new Size(66, 13);
		Scope4SaturatedText.TabIndex = 3;
		Scope4SaturatedText.Text = "Saturated!";
		Scope4SaturatedText.Visible = false;
		// 
		// tabControl1
		// 
		tabControl1.Controls.Add(tabPageFast);
		tabControl1.Controls.Add(tabPageTest);
		tabControl1.Controls.Add(tabPageScope);
		tabControl1.Controls.Add(tabPage1);
		tabControl1.Location = new Point(834, 31);
		tabControl1.Name = "tabControl1";
		tabControl1.SelectedIndex = 0;
		tabControl1.Size = new Size(451, 393);
		tabControl1.TabIndex = 3;
		tabControl1.Visible = false;
		tabControl1.Click += new EventHandler(tabSelected_Click);
		// 
		// tabPageFast
		// 
		tabPageFast.BackColor = SystemColors.Control;
		tabPageFast.Controls.Add(buttonSequence);
		tabPageFast.Controls.Add(radioSamples);
		tabPageFast.Controls.Add(labelCountdownT);
		tabPageFast.Controls.Add(labelCountdownD);
		tabPageFast.Controls.Add(labelMultiStep);
		tabPageFast.Controls.Add(textBoxMultiFast);
		tabPageFast.Controls.Add(groupBoxSaveAs);
		tabPageFast.Controls.Add(buttonCapture);
		tabPageFast.Location = new Point(4, 22);
		tabPageFast.Name = "tabPageFast";
		tabPageFast.Size = new Size(443, 367);
		tabPageFast.TabIndex = 2;
		tabPageFast.Text = "Fast Data Capture";
		// 
		// buttonSequence
		// 
		buttonSequence.Location = new Point(176, 212);
		buttonSequence.Name = "buttonSequence";
		buttonSequence.Size = new Size(106, 34);
		buttonSequence.TabIndex = 85;
		buttonSequence.Text = "Start Test Sequence";
		buttonSequence.UseVisualStyleBackColor = true;
		buttonSequence.Click += new EventHandler(buttonSequence_Click);
		// 
		// radioSamples
		// 
		radioSamples.AutoSize = true;
		radioSamples.Location = new Point(28, 82);
		radioSamples.Name = "radioSamples";
		radioSamples.Size = new Size(142, 13);
		radioSamples.TabIndex = 84;
		radioSamples.Text = "Number Samples to Capture ";
		// 
		// labelCountdownT
		// 
		labelCountdownT.AutoSize = true;
		labelCountdownT.Location = new Point(63, 113);
		labelCountdownT.Name = "labelCountdownT";
		labelCountdownT.Size = new Size(93, 13);
		labelCountdownT.TabIndex = 83;
		labelCountdownT.Text = "Samples Captured";
		labelCountdownT.Visible = false;
		// 
		// labelCountdownD
		// 
		labelCountdownD.AutoSize = true;
		labelCountdownD.Location = new Point(162, 113);
		labelCountdownD.Name = "labelCountdownD";
		labelCountdownD.Size = new Size(41, 13);
		labelCountdownD.TabIndex = 82;
		labelCountdownD.Text = "label65";
		labelCountdownD.Visible = false;
		// 
		// labelMultiStep
		// 
		labelMultiStep.AutoSize = true;
		labelMultiStep.Enabled = false;
		labelMultiStep.Location = new Point(208, 82);
		labelMultiStep.Name = "labelMultiStep";
		labelMultiStep.Size = new Size(39, 13);
		labelMultiStep.TabIndex = 53;
		labelMultiStep.Text = "x 1024";
		// 
		// textBoxMultiFast
		// 
		textBoxMultiFast.Enabled = false;
		textBoxMultiFast.Location = new Point(176, 79);
		textBoxMultiFast.Name = "textBoxMultiFast";
		textBoxMultiFast.RightToLeft = RightToLeft.Yes;
		textBoxMultiFast.Size = new Size(26, 20);
		textBoxMultiFast.TabIndex = 50;
		textBoxMultiFast.Text = "8";
		// 
		// groupBoxSaveAs
		// 
		groupBoxSaveAs.Controls.Add(buttonOpenFile);
		groupBoxSaveAs.Controls.Add(textFileName);
		groupBoxSaveAs.Location = new Point(14, 20);
		groupBoxSaveAs.Name = "groupBoxSaveAs";
		groupBoxSaveAs.Size = new Size(416, 39);
		groupBoxSaveAs.TabIndex = 49;
		groupBoxSaveAs.TabStop = false;
		groupBoxSaveAs.Text = "Save As : ";
		// 
		// buttonOpenFile
		// 
		buttonOpenFile.Location = new Point(384, 13);
		buttonOpenFile.Name = "buttonOpenFile";
		buttonOpenFile.Size = new Size(23, 22);
		buttonOpenFile.TabIndex = 9;
		buttonOpenFile.UseVisualStyleBackColor = true;
		buttonOpenFile.Click += new EventHandler(buttonBrowseForFile_Click);
		// 
		// textFileName
		// 
		textFileName.Location = new Point(5, 14);
		textFileName.Name = "textFileName";
		textFileName.Size = new Size(373, 20);
		textFileName.TabIndex = 8;
		// 
		// buttonCapture
		// 
		buttonCapture.Location = new Point(289, 85);
		buttonCapture.Name = "buttonCapture";
		buttonCapture.Size = new Size(103, 35);
		buttonCapture.TabIndex = 48;
		buttonCapture.Text = "Start Capture";
		buttonCapture.UseVisualStyleBackColor = true;
		buttonCapture.Click += new EventHandler(buttonCapture_Click);
		// 
		// tabPageTest
		// 
		tabPageTest.BackColor = SystemColors.Control;
		tabPageTest.Controls.Add(label26);
		tabPageTest.Controls.Add(label29);
		tabPageTest.Controls.Add(comboBoxMeasureType);
		tabPageTest.Controls.Add(label30);
		tabPageTest.Controls.Add(label35);
		tabPageTest.Controls.Add(textTest7Samp);
		tabPageTest.Controls.Add(groupBoxDirectory);
		tabPageTest.Controls.Add(button_CaptureTest);
		tabPageTest.Controls.Add(textTest06Com);
		tabPageTest.Controls.Add(textTest04Pow);
		tabPageTest.Controls.Add(textTest03Freq);
		tabPageTest.Controls.Add(textTest02Num);
		tabPageTest.Controls.Add(label36);
		tabPageTest.Controls.Add(label37);
		tabPageTest.Controls.Add(label38);
		tabPageTest.Controls.Add(label39);
		tabPageTest.Controls.Add(label40);
		tabPageTest.Location = new Point(4, 22);
		tabPageTest.Name = "tabPageTest";
		tabPageTest.Padding = new Padding(3);
		tabPageTest.Size = new Size(443, 367);
		tabPageTest.TabIndex = 0;
		tabPageTest.Text = "Data Capture";
		// 
		// label26
		// 
		label26.AutoSize = true;
		label26.Location = new Point(282, 275);
		label26.Name = "label26";
		label26.Size = new Size(93, 13);
		label26.TabIndex = 81;
		label26.Text = "Samples Captured";
		// 
		// label29
		// 
		label29.AutoSize = true;
		label29.Location = new Point(381, 275);
		label29.Name = "label29";
		label29.Size = new Size(41, 13);
		label29.TabIndex = 80;
		label29.Text = "label29";
		// 
		// comboBoxMeasureType
		// 
		comboBoxMeasureType.DropDownStyle = ComboBoxStyle.DropDownList;
		comboBoxMeasureType.FormattingEnabled = true;
		comboBoxMeasureType.Items.AddRange(new object[] { "Responsivity", "Noise " });
		comboBoxMeasureType.Location = new Point(147, 157);
		comboBoxMeasureType.Name = "comboBoxMeasureType";
		comboBoxMeasureType.Size = new Size(270, 21);
		comboBoxMeasureType.TabIndex = 79;
		// 
		// label30
		// 
		label30.AutoSize = true;
		label30.Location = new Point(36, 275);
		label30.Name = "label30";
		label30.Size = new Size(154, 13);
		label30.TabIndex = 78;
		label30.Text = "Number of samples to capture :";
		// 
		// label35
		// 
		label35.AutoSize = true;
		label35.Location = new Point(232, 275);
		label35.Name = "label35";
		label35.Size = new Size(39, 13);
		label35.TabIndex = 77;
		label35.Text = "x 1024";
		// 
		// textTest7Samp
		// 
		textTest7Samp.Location = new Point(196, 272);
		textTest7Samp.Name = "textTest7Samp";
		textTest7Samp.RightToLeft = RightToLeft.Yes;
		textTest7Samp.Size = new Size(29, 20);
		textTest7Samp.TabIndex = 76;
		textTest7Samp.Text = "8";
		// 
		// groupBoxDirectory
		// 
		groupBoxDirectory.Controls.Add(buttonOpenDir);
		groupBoxDirectory.Controls.Add(textBox_Test01Dir);
		groupBoxDirectory.Location = new Point(6, 13);
		groupBoxDirectory.Name = "groupBoxDirectory";
		groupBoxDirectory.Size = new Size(426, 39);
		groupBoxDirectory.TabIndex = 75;
		groupBoxDirectory.TabStop = false;
		groupBoxDirectory.Text = "File Directory : ";
		// 
		// buttonOpenDir
		// 
		buttonOpenDir.Location = new Point(397, 11);
		buttonOpenDir.Name = "buttonOpenDir";
		buttonOpenDir.Size = new Size(23, 22);
		buttonOpenDir.TabIndex = 9;
		buttonOpenDir.UseVisualStyleBackColor = true;
		buttonOpenDir.Click += new EventHandler(buttonOpenDir_Click);
		// 
		// textBox_Test01Dir
		// 
		textBox_Test01Dir.Location = new Point(5, 14);
		textBox_Test01Dir.Name = "textBox_Test01Dir";
		textBox_Test01Dir.Size = new Size(386, 20);
		textBox_Test01Dir.TabIndex = 8;
		// 
		// button_CaptureTest
		// 
		button_CaptureTest.Location = new Point(34, 312);
		button_CaptureTest.Name = "button_CaptureTest";
		button_CaptureTest.Size = new Size(384, 39);
		button_CaptureTest.TabIndex = 74;
		button_CaptureTest.Text = "Start Capture";
		button_CaptureTest.UseVisualStyleBackColor = true;
		button_CaptureTest.Click += new EventHandler(button_CaptureTest_Click);
		// 
		// textTest06Com
		// 
		textTest06Com.Location = new Point(147, 185);
		textTest06Com.Multiline = true;
		textTest06Com.Name = "textTest06Com";
		textTest06Com.Size = new Size(271, 67);
		textTest06Com.TabIndex = 73;
		// 
		// textTest04Pow
		// 
		textTest04Pow.Location = new Point(147, 125);
		textTest04Pow.Name = "textTest04Pow";
		textTest04Pow.Size = new Size(271, 20);
		textTest04Pow.TabIndex = 72;
		// 
		// textTest03Freq
		// 
		textTest03Freq.Location = new Point(147, 95);
		textTest03Freq.Name = "textTest03Freq";
		textTest03Freq.Size = new Size(271, 20);
		textTest03Freq.TabIndex = 71;
		// 
		// textTest02Num
		// 
		textTest02Num.Location = new Point(147, 65);
		textTest02Num.Name = "textTest02Num";
		textTest02Num.Size = new Size(271, 20);
		textTest02Num.TabIndex = 70;
		// 
		// label36
		// 
		label36.AutoSize = true;
		label36.Location = new Point(79, 188);
		label36.Name = "label36";
		label36.Size = new Size(62, 13);
		label36.TabIndex = 69;
		label36.Text = "Comments :";
		// 
		// label37
		// 
		label37.AutoSize = true;
		label37.Location = new Point(43, 158);
		label37.Name = "label37";
		label37.Size = new Size(98, 13);
		label37.TabIndex = 68;
		label37.Text = "Measurment Type :";
		// 
		// label38
		// 
		label38.AutoSize = true;
		label38.Location = new Point(31, 128);
		label38.Name = "label38";
		label38.Size = new Size(110, 13);
		label38.TabIndex = 67;
		label38.Text = "Incident Power ( W ) :";
		// 
		// label39
		// 
		label39.AutoSize = true;
		label39.Location = new Point(18, 98);
		label39.Name = "label39";
		label39.Size = new Size(123, 13);
		label39.TabIndex = 66;
		label39.Text = "Signal Frequency ( Hz ) :";
		// 
		// label40
		// 
		label40.AutoSize = true;
		label40.Location = new Point(54, 68);
		label40.Name = "label40";
		label40.Size = new Size(87, 13);
		label40.TabIndex = 65;
		label40.Text = "Device Number :";
		// 
		// tabPageScope
		// 
		tabPageScope.BackColor = SystemColors.Control;
		tabPageScope.Controls.Add(label41);
		tabPageScope.Controls.Add(label25);
		tabPageScope.Controls.Add(label24);
		tabPageScope.Controls.Add(label23);
		tabPageScope.Controls.Add(label22);
		tabPageScope.Controls.Add(comboBox5);
		tabPageScope.Controls.Add(comboBox4);
		tabPageScope.Controls.Add(comboBox3);
		tabPageScope.Controls.Add(comboBox2);
		tabPageScope.Controls.Add(comboBox1);
		tabPageScope.Controls.Add(groupBoxScopeView);
		tabPageScope.Controls.Add(groupBoxScopeControl);
		tabPageScope.Location = new Point(4, 22);
		tabPageScope.Name = "tabPageScope";
		tabPageScope.Padding = new Padding(3);
		tabPageScope.Size = new Size(443, 367);
		tabPageScope.TabIndex = 1;
		tabPageScope.Text = "Scope Settings";
		// 
		// label41
		// 
		label41.AutoSize = true;
		label41.Location = new Point(135, 335);
		label41.Name = "label41";
		label41.Size = new Size(47, 13);
		label41.TabIndex = 86;
		label41.Text = "Scope 4";
		// 
		// label25
		// 
		label25.AutoSize = true;
		label25.Location = new Point(135, 309);
		label25.Name = "label25";
		label25.Size = new Size(47, 13);
		label25.TabIndex = 85;
		label25.Text = "Scope 3";
		// 
		// label24
		// 
		label24.AutoSize = true;
		label24.Location = new Point(135, 281);
		label24.Name = "label24";
		label24.Size = new Size(47, 13);
		label24.TabIndex = 84;
		label24.Text = "Scope 2";
		// 
		// label23
		// 
		label23.AutoSize = true;
		label23.Location = new Point(135, 255);
		label23.Name = "label23";
		label23.Size = new Size(47, 13);
		label23.TabIndex = 83;
		label23.Text = "Scope 1";
		// 
		// label22
		// 
		label22.AutoSize = true;
		label22.Location = new Point(135, 228);
		label22.Name = "label22";
		label22.Size = new Size(47, 13);
		label22.TabIndex = 82;
		label22.Text = "Scope 0";
		// 
		// comboBox5
		// 
		comboBox5.FormattingEnabled = true;
		comboBox5.Location = new Point(195, 331);
		comboBox5.Name = "comboBox5";
		comboBox5.Size = new Size(141, 21);
		comboBox5.TabIndex = 81;
		comboBox5.SelectedIndexChanged += new EventHandler(scope5ChannelIndexChanged);
		// 
		// comboBox4
		// 
		comboBox4.FormattingEnabled = true;
		comboBox4.Location = new Point(195, 305);
		comboBox4.Name = "comboBox4";
		comboBox4.Size = new Size(141, 21);
		comboBox4.TabIndex = 80;
		comboBox4.SelectedIndexChanged += new EventHandler(scope4ChannelIndexChanged);
		// 
		// comboBox3
		// 
		comboBox3.FormattingEnabled = true;
		comboBox3.Location = new Point(195, 278);
		comboBox3.Name = "comboBox3";
		comboBox3.Size = new Size(141, 21);
		comboBox3.TabIndex = 79;
		comboBox3.SelectedIndexChanged += new EventHandler(scope3ChannelIndexChanged);
		// 
		// comboBox2
		// 
		comboBox2.FormattingEnabled = true;
		comboBox2.Location = new Point(195, 252);
		comboBox2.Name = "comboBox2";
		comboBox2.Size = new Size(141, 21);
		comboBox2.TabIndex = 78;
		comboBox2.SelectedIndexChanged += new EventHandler(scope2ChannelIndexChanged);
		// 
		// comboBox1
		// 
		comboBox1.FormattingEnabled = true;
		comboBox1.Location = new Point(195, 225);
		comboBox1.Name = "comboBox1";
		comboBox1.Size = new Size(141, 21);
		comboBox1.TabIndex = 77;
		comboBox1.SelectedIndexChanged += new EventHandler(scope1ChannelIndexChanged);
		// 
		// groupBoxScopeView
		// 
		groupBoxScopeView.Controls.Add(radioButton2);
		groupBoxScopeView.Controls.Add(radioButton1);
		groupBoxScopeView.Location = new Point(25, 164);
		groupBoxScopeView.Name = "groupBoxScopeView";
		groupBoxScopeView.Size = new Size(398, 53);
		groupBoxScopeView.TabIndex = 75;
		groupBoxScopeView.TabStop = false;
		groupBoxScopeView.Text = "Scope View Mode";
		// 
		// radioButton2
		// 
		radioButton2.AutoSize = true;
		radioButton2.Checked = true;
		radioButton2.Location = new Point(33, 23);
		radioButton2.Name = "radioButton2";
		radioButton2.Size = new Size(139, 17);
		radioButton2.TabIndex = 74;
		radioButton2.TabStop = true;
		radioButton2.Text = "Normal (show scrollbars)";
		radioButton2.UseVisualStyleBackColor = true;
		radioButton2.CheckedChanged += new EventHandler(radioButton2_CheckedChanged);
		// 
		// radioButton1
		// 
		radioButton1.AutoSize = true;
		radioButton1.Location = new Point(194, 23);
		radioButton1.Name = "radioButton1";
		radioButton1.Size = new Size(117, 17);
		radioButton1.TabIndex = 73;
		radioButton1.Text = "Full (hide scrollbars)";
		radioButton1.UseVisualStyleBackColor = true;
		radioButton1.CheckedChanged += new EventHandler(radioButton1_CheckedChanged);
		// 
		// groupBoxScopeControl
		// 
		groupBoxScopeControl.Controls.Add(label28);
		groupBoxScopeControl.Controls.Add(label27);
		groupBoxScopeControl.Controls.Add(label_chart_maxmin);
		groupBoxScopeControl.Controls.Add(label34);
		groupBoxScopeControl.Controls.Add(numericUpDown_GridSpacing);
		groupBoxScopeControl.Controls.Add(label33);
		groupBoxScopeControl.Controls.Add(label32);
		groupBoxScopeControl.Controls.Add(label31);
		groupBoxScopeControl.Controls.Add(numericUpDown_PlotRangeX);
		groupBoxScopeControl.Controls.Add(numericUpDown_PlotMinY);
		groupBoxScopeControl.Controls.Add(numericUpDown_PlotMaxY);
		groupBoxScopeControl.Controls.Add(button_PlotScaling);
		groupBoxScopeControl.Location = new Point(25, 17);
		groupBoxScopeControl.Name = "groupBoxScopeControl";
		groupBoxScopeControl.Size = new Size(398, 131);
		groupBoxScopeControl.TabIndex = 72;
		groupBoxScopeControl.TabStop = false;
		groupBoxScopeControl.Text = "Chart Control";
		// 
		// label28
		// 
		label28.AutoSize = true;
		label28.Location = new Point(167, 74);
		label28.Name = "label28";
		label28.Size = new Size(64, 13);
		label28.TabIndex = 63;
		label28.Text = "(50 to 5000)";
		// 
		// label27
		// 
		label27.AutoSize = true;
		label27.Location = new Point(167, 46);
		label27.Name = "label27";
		label27.Size = new Size(91, 13);
		label27.TabIndex = 62;
		label27.Text = "(-32767 to 32766)";
		// 
		// label_chart_maxmin
		// 
		label_chart_maxmin.AutoSize = true;
		label_chart_maxmin.Location = new Point(167, 20);
		label_chart_maxmin.Name = "label_chart_maxmin";
		label_chart_maxmin.Size = new Size(91, 13);
		label_chart_maxmin.TabIndex = 61;
		label_chart_maxmin.Text = "(-32766 to 32767)";
		// 
		// label34
		// 
		label34.AutoSize = true;
		label34.Location = new Point(6, 98);
		label34.Name = "label34";
		label34.Size = new Size(68, 13);
		label34.TabIndex = 60;
		label34.Text = "Grid Spacing";
		// 
		// numericUpDown_GridSpacing
		// 
		numericUpDown_GridSpacing.Increment = new decimal(new int[] { 100, 0, 0, 0 });
		numericUpDown_GridSpacing.Location = new Point(91, 96);
		numericUpDown_GridSpacing.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
		numericUpDown_GridSpacing.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
		numericUpDown_GridSpacing.Name = "numericUpDown_GridSpacing";
		numericUpDown_GridSpacing.Size = new Size(70, 20);
		numericUpDown_GridSpacing.TabIndex = 59;
		numericUpDown_GridSpacing.Value = new decimal(new int[] { 1500, 0, 0, 0 });
		// 
		// label33
		// 
		label33.AutoSize = true;
		label33.Location = new Point(6, 72);
		label33.Name = "label33";
		label33.Size = new Size(65, 13);
		label33.TabIndex = 58;
		label33.Text = "Time Range";
		// 
		// label32
		// 
		label32.AutoSize = true;
		label32.Location = new Point(6, 46);
		label32.Name = "label32";
		label32.Size = new Size(78, 13);
		label32.TabIndex = 57;
		label32.Text = "Minimum Value";
		// 
		// label31
		// 
		label31.AutoSize = true;
		label31.Location = new Point(6, 20);
		label31.Name = "label31";
		label31.Size = new Size(81, 13);
		label31.TabIndex = 56;
		label31.Text = "Maximum Value";
		// 
		// numericUpDown_PlotRangeX
		// 
		numericUpDown_PlotRangeX.Increment = new decimal(new int[] { 20, 0, 0, 0 });
		numericUpDown_PlotRangeX.Location = new Point(91, 70);
		numericUpDown_PlotRangeX.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
		numericUpDown_PlotRangeX.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
		numericUpDown_PlotRangeX.Name = "numericUpDown_PlotRangeX";
		numericUpDown_PlotRangeX.Size = new Size(70, 20);
		numericUpDown_PlotRangeX.TabIndex = 55;
		numericUpDown_PlotRangeX.Value = new decimal(new int[] { 400, 0, 0, 0 });
		// 
		// numericUpDown_PlotMinY
		// 
		numericUpDown_PlotMinY.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
		numericUpDown_PlotMinY.Location = new Point(91, 44);
		numericUpDown_PlotMinY.Maximum = new decimal(new int[] { 32766, 0, 0, 0 });
		numericUpDown_PlotMinY.Minimum = new decimal(new int[] { 32767, 0, 0, int.MinValue });
		numericUpDown_PlotMinY.Name = "numericUpDown_PlotMinY";
		numericUpDown_PlotMinY.Size = new Size(70, 20);
		numericUpDown_PlotMinY.TabIndex = 54;
		numericUpDown_PlotMinY.Value = new decimal(new int[] { 18000, 0, 0, int.MinValue });
		// 
		// numericUpDown_PlotMaxY
		// 
		numericUpDown_PlotMaxY.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
		numericUpDown_PlotMaxY.Location = new Point(91, 18);
		numericUpDown_PlotMaxY.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
		numericUpDown_PlotMaxY.Minimum = new decimal(new int[] { 32766, 0, 0, int.MinValue });
		numericUpDown_PlotMaxY.Name = "numericUpDown_PlotMaxY";
		numericUpDown_PlotMaxY.Size = new Size(70, 20);
		numericUpDown_PlotMaxY.TabIndex = 53;
		numericUpDown_PlotMaxY.Value = new decimal(new int[] { 18000, 0, 0, 0 });
		// 
		// button_PlotScaling
		// 
		button_PlotScaling.Location = new Point(277, 96);
		button_PlotScaling.Name = "button_PlotScaling";
		button_PlotScaling.Size = new Size(103, 23);
		button_PlotScaling.TabIndex = 0;
		button_PlotScaling.Text = "Apply Scaling";
		button_PlotScaling.UseVisualStyleBackColor = true;
		button_PlotScaling.Click += new EventHandler(button_PlotScaling_Click);
		// 
		// tabPage1
		// 
		tabPage1.AllowDrop = true;
		tabPage1.BackColor = SystemColors.Control;
		tabPage1.Controls.Add(ApplyDutyCyclePercentageTextBox);
		tabPage1.Controls.Add(ApplyOffTimeDutyCycle);
		tabPage1.Controls.Add(ApplyOnTimeDutyCycle);
		tabPage1.Controls.Add(ApplyEmitterPeriod);
		tabPage1.Controls.Add(ApplyFrequency);
		tabPage1.Controls.Add(EmitterStateDisplay);
		tabPage1.Controls.Add(label20);
		tabPage1.Controls.Add(EmitterPeriodInputBox);
		tabPage1.Controls.Add(label21);
		tabPage1.Controls.Add(label19);
		tabPage1.Controls.Add(label18);
		tabPage1.Controls.Add(label17);
		tabPage1.Controls.Add(label16);
		tabPage1.Controls.Add(DutyCyclePercentageInputBox);
		tabPage1.Controls.Add(DutyCyclePercentageOnLabel);
		tabPage1.Controls.Add(DutyCycleControlLabel);
		tabPage1.Controls.Add(DutyCycleOffTime);
		tabPage1.Controls.Add(DutyCycleOnTime);
		tabPage1.Controls.Add(FrequencyInputBox);
		tabPage1.Controls.Add(OffTimeLabel);
		tabPage1.Controls.Add(OnTimeLabel);
		tabPage1.Controls.Add(FrequencyInputBoxLabel);
		tabPage1.Controls.Add(EmitterOnOffButton);
		tabPage1.Controls.Add(EmitterControlLabel);
		tabPage1.Controls.Add(label15);
		tabPage1.Controls.Add(label14);
		tabPage1.Controls.Add(button4);
		tabPage1.Controls.Add(button3);
		tabPage1.Controls.Add(button2);
		tabPage1.Controls.Add(button1);
		tabPage1.Location = new Point(4, 22);
		tabPage1.Name = "tabPage1";
		tabPage1.Padding = new Padding(3);
		tabPage1.Size = new Size(443, 367);
		tabPage1.TabIndex = 3;
		tabPage1.Text = "Sensor Devices";
		// 
		// ApplyDutyCyclePercentageTextBox
		// 
		ApplyDutyCyclePercentageTextBox.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ApplyDutyCyclePercentageTextBox.Location = new Point(197, 250);
		ApplyDutyCyclePercentageTextBox.Name = "ApplyDutyCyclePercentageTextBox";
		ApplyDutyCyclePercentageTextBox.Size = new Size(54, 20);
		ApplyDutyCyclePercentageTextBox.TabIndex = 32;
		ApplyDutyCyclePercentageTextBox.Text = "Apply";
		ApplyDutyCyclePercentageTextBox.UseVisualStyleBackColor = true;
		ApplyDutyCyclePercentageTextBox.Click += new EventHandler(dutyCyclePercentageInputBoxApplyValue_Click);
		// 
		// ApplyOffTimeDutyCycle
		// 
		ApplyOffTimeDutyCycle.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ApplyOffTimeDutyCycle.Location = new Point(198, 184);
		ApplyOffTimeDutyCycle.Name = "ApplyOffTimeDutyCycle";
		ApplyOffTimeDutyCycle.Size = new Size(54, 20);
		ApplyOffTimeDutyCycle.TabIndex = 30;
		ApplyOffTimeDutyCycle.Text = "Apply";
		ApplyOffTimeDutyCycle.UseVisualStyleBackColor = true;
		ApplyOffTimeDutyCycle.Click += new EventHandler(emitterOffTimeInputBoxApplyValue_Click);
		// 
		// ApplyOnTimeDutyCycle
		// 
		ApplyOnTimeDutyCycle.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ApplyOnTimeDutyCycle.Location = new Point(198, 159);
		ApplyOnTimeDutyCycle.Name = "ApplyOnTimeDutyCycle";
		ApplyOnTimeDutyCycle.Size = new Size(54, 20);
		ApplyOnTimeDutyCycle.TabIndex = 29;
		ApplyOnTimeDutyCycle.Text = "Apply";
		ApplyOnTimeDutyCycle.UseVisualStyleBackColor = true;
		ApplyOnTimeDutyCycle.Click += new EventHandler(emitterOnTimeInputBoxApplyValue_Click);
		// 
		// ApplyEmitterPeriod
		// 
		ApplyEmitterPeriod.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ApplyEmitterPeriod.Location = new Point(198, 110);
		ApplyEmitterPeriod.Name = "ApplyEmitterPeriod";
		ApplyEmitterPeriod.Size = new Size(54, 20);
		ApplyEmitterPeriod.TabIndex = 28;
		ApplyEmitterPeriod.Text = "Apply";
		ApplyEmitterPeriod.UseVisualStyleBackColor = true;
		ApplyEmitterPeriod.Click += new EventHandler(emitterPeriodInputBoxApplyValue_Click);
		// 
		// ApplyFrequency
		// 
		ApplyFrequency.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ApplyFrequency.Location = new Point(198, 85);
		ApplyFrequency.Name = "ApplyFrequency";
		ApplyFrequency.Size = new Size(54, 20);
		ApplyFrequency.TabIndex = 27;
		ApplyFrequency.Text = "Apply";
		ApplyFrequency.UseVisualStyleBackColor = true;
		ApplyFrequency.Click += new EventHandler(frequencyInputBoxApplyValue_Click);
		// 
		// EmitterStateDisplay
		// 
		EmitterStateDisplay.AutoSize = true;
		EmitterStateDisplay.BorderStyle = BorderStyle.Fixed3D;
		EmitterStateDisplay.Location = new Point(113, 55);
		EmitterStateDisplay.Name = "EmitterStateDisplay";
		EmitterStateDisplay.Size = new Size(67, 15);
		EmitterStateDisplay.TabIndex = 26;
		EmitterStateDisplay.Text = "Emitter = Off";
		// 
		// label20
		// 
		label20.AutoSize = true;
		label20.BorderStyle = BorderStyle.Fixed3D;
		label20.Location = new Point(169, 113);
		label20.Name = "label20";
		label20.Size = new Size(22, 15);
		label20.TabIndex = 25;
		label20.Text = "ms";
		// 
		// EmitterPeriodInputBox
		// 
		EmitterPeriodInputBox.Location = new Point(106, 110);
		EmitterPeriodInputBox.Name = "EmitterPeriodInputBox";
		EmitterPeriodInputBox.Size = new Size(60, 20);
		EmitterPeriodInputBox.TabIndex = 24;
		EmitterPeriodInputBox.TextChanged += new EventHandler(emitterPeriodInputBox_ValueEntered);
		// 
		// label21
		// 
		label21.AutoSize = true;
		label21.BorderStyle = BorderStyle.Fixed3D;
		label21.Location = new Point(8, 113);
		label21.Name = "label21";
		label21.Size = new Size(92, 15);
		label21.TabIndex = 23;
		label21.Text = "1 Emitter Period =";
		// 
		// label19
		// 
		label19.AutoSize = true;
		label19.BorderStyle = BorderStyle.Fixed3D;
		label19.Location = new Point(85, 253);
		label19.Name = "label19";
		label19.Size = new Size(17, 15);
		label19.TabIndex = 22;
		label19.Text = "%";
		// 
		// label18
		// 
		label18.AutoSize = true;
		label18.BorderStyle = BorderStyle.Fixed3D;
		label18.Location = new Point(172, 190);
		label18.Name = "label18";
		label18.Size = new Size(22, 15);
		label18.TabIndex = 21;
		label18.Text = "ms";
		// 
		// label17
		// 
		label17.AutoSize = true;
		label17.BorderStyle = BorderStyle.Fixed3D;
		label17.Location = new Point(172, 162);
		label17.Name = "label17";
		label17.Size = new Size(22, 15);
		label17.TabIndex = 20;
		label17.Text = "ms";
		// 
		// label16
		// 
		label16.AutoSize = true;
		label16.BorderStyle = BorderStyle.Fixed3D;
		label16.Location = new Point(169, 88);
		label16.Name = "label16";
		label16.Size = new Size(22, 15);
		label16.TabIndex = 19;
		label16.Text = "Hz";
		// 
		// DutyCyclePercentageInputBox
		// 
		DutyCyclePercentageInputBox.Location = new Point(32, 250);
		DutyCyclePercentageInputBox.Name = "DutyCyclePercentageInputBox";
		DutyCyclePercentageInputBox.Size = new Size(47, 20);
		DutyCyclePercentageInputBox.TabIndex = 18;
		DutyCyclePercentageInputBox.TextChanged += new EventHandler(dutyCyclePercentageInputBox_ValueEntered);
		// 
		// DutyCyclePercentageOnLabel
		// 
		DutyCyclePercentageOnLabel.AutoSize = true;
		DutyCyclePercentageOnLabel.BorderStyle = BorderStyle.Fixed3D;
		DutyCyclePercentageOnLabel.Location = new Point(32, 223);
		DutyCyclePercentageOnLabel.Name = "DutyCyclePercentageOnLabel";
		DutyCyclePercentageOnLabel.Size = new Size(134, 15);
		DutyCyclePercentageOnLabel.TabIndex = 17;
		DutyCyclePercentageOnLabel.Text = "Duty cycle Percentage On";
		// 
		// DutyCycleControlLabel
		// 
		DutyCycleControlLabel.AutoSize = true;
		DutyCycleControlLabel.BorderStyle = BorderStyle.Fixed3D;
		DutyCycleControlLabel.Location = new Point(65, 137);
		DutyCycleControlLabel.Name = "DutyCycleControlLabel";
		DutyCycleControlLabel.Size = new Size(101, 15);
		DutyCycleControlLabel.TabIndex = 15;
		DutyCycleControlLabel.Text = "Duty Cycle Controls";
		// 
		// DutyCycleOffTime
		// 
		DutyCycleOffTime.Location = new Point(106, 186);
		DutyCycleOffTime.Name = "DutyCycleOffTime";
		DutyCycleOffTime.Size = new Size(60, 20);
		DutyCycleOffTime.TabIndex = 14;
		DutyCycleOffTime.TextChanged += new EventHandler(emitterOffTime_ValueEntered);
		// 
		// DutyCycleOnTime
		// 
		DutyCycleOnTime.Location = new Point(106, 159);
		DutyCycleOnTime.Name = "DutyCycleOnTime";
		DutyCycleOnTime.Size = new Size(60, 20);
		DutyCycleOnTime.TabIndex = 13;
		DutyCycleOnTime.TextChanged += new EventHandler(emitterOnTime_ValueEntered);
		// 
		// FrequencyInputBox
		// 
		FrequencyInputBox.Location = new Point(106, 85);
		FrequencyInputBox.Name = "FrequencyInputBox";
		FrequencyInputBox.Size = new Size(60, 20);
		FrequencyInputBox.TabIndex = 12;
		FrequencyInputBox.TextChanged += new EventHandler(frequencyInputBox_ValueEntered);
		// 
		// OffTimeLabel
		// 
		OffTimeLabel.AutoSize = true;
		OffTimeLabel.BorderStyle = BorderStyle.Fixed3D;
		OffTimeLabel.Location = new Point(46, 189);
		OffTimeLabel.Name = "OffTimeLabel";
		OffTimeLabel.Size = new Size(54, 15);
		OffTimeLabel.TabIndex = 10;
		OffTimeLabel.Text = "Off time =";
		// 
		// OnTimeLabel
		// 
		OnTimeLabel.AutoSize = true;
		OnTimeLabel.BorderStyle = BorderStyle.Fixed3D;
		OnTimeLabel.Location = new Point(46, 161);
		OnTimeLabel.Name = "OnTimeLabel";
		OnTimeLabel.Size = new Size(54, 15);
		OnTimeLabel.TabIndex = 9;
		OnTimeLabel.Text = "On time =";
		// 
		// FrequencyInputBoxLabel
		// 
		FrequencyInputBoxLabel.AutoSize = true;
		FrequencyInputBoxLabel.BorderStyle = BorderStyle.Fixed3D;
		FrequencyInputBoxLabel.Location = new Point(32, 88);
		FrequencyInputBoxLabel.Name = "FrequencyInputBoxLabel";
		FrequencyInputBoxLabel.Size = new Size(68, 15);
		FrequencyInputBoxLabel.TabIndex = 8;
		FrequencyInputBoxLabel.Text = "Frequency =";
		// 
		// EmitterOnOffButton
		// 
		EmitterOnOffButton.Location = new Point(32, 50);
		EmitterOnOffButton.Name = "EmitterOnOffButton";
		EmitterOnOffButton.Size = new Size(75, 23);
		EmitterOnOffButton.TabIndex = 7;
		EmitterOnOffButton.Text = "ON/OFF";
		EmitterOnOffButton.UseVisualStyleBackColor = true;
		EmitterOnOffButton.Click += new EventHandler(emitterONOFF_Click);
		// 
		// EmitterControlLabel
		// 
		EmitterControlLabel.AutoSize = true;
		EmitterControlLabel.BorderStyle = BorderStyle.Fixed3D;
		EmitterControlLabel.Location = new Point(73, 14);
		EmitterControlLabel.Name = "EmitterControlLabel";
		EmitterControlLabel.Size = new Size(77, 15);
		EmitterControlLabel.TabIndex = 6;
		EmitterControlLabel.Text = "Emitter Control";
		// 
		// label15
		// 
		label15.AutoSize = true;
		label15.BorderStyle = BorderStyle.Fixed3D;
		label15.Location = new Point(258, 232);
		label15.Name = "label15";
		label15.Size = new Size(144, 15);
		label15.TabIndex = 5;
		label15.Text = "Board Number Connected = ";
		// 
		// label14
		// 
		label14.AutoSize = true;
		label14.BorderStyle = BorderStyle.Fixed3D;
		label14.Location = new Point(304, 35);
		label14.Name = "label14";
		label14.Size = new Size(83, 15);
		label14.TabIndex = 4;
		label14.Text = "Sensor Devices";
		label14.TextAlign = ContentAlignment.TopCenter;
		// 
		// button4
		// 
		button4.BackColor = Color.Crimson;
		button4.Location = new Point(356, 144);
		button4.Name = "button4";
		button4.Size = new Size(75, 75);
		button4.TabIndex = 0;
		button4.Text = "U4";
		button4.UseVisualStyleBackColor = false;
		button4.Visible = false;
		button4.Click += new EventHandler(U4DeviceSelected_Click);
		// 
		// button3
		// 
		button3.BackColor = Color.Crimson;
		button3.Location = new Point(258, 144);
		button3.Name = "button3";
		button3.Size = new Size(75, 75);
		button3.TabIndex = 1;
		button3.Text = "U3";
		button3.UseVisualStyleBackColor = false;
		button3.Visible = false;
		button3.Click += new EventHandler(U3DeviceSelected_Click);
		// 
		// button2
		// 
		button2.BackColor = Color.Crimson;
		button2.Location = new Point(356, 57);
		button2.Name = "button2";
		button2.Size = new Size(75, 75);
		button2.TabIndex = 2;
		button2.Text = "U2";
		button2.UseVisualStyleBackColor = false;
		button2.Visible = false;
		button2.Click += new EventHandler(U2DeviceSelected_Click);
		// 
		// button1
		// 
		button1.BackColor = Color.Green;
		button1.Location = new Point(258, 57);
		button1.Name = "button1";
		button1.Size = new Size(75, 75);
		button1.TabIndex = 3;
		button1.Text = "U1";
		button1.UseVisualStyleBackColor = false;
		button1.Visible = false;
		button1.Click += new EventHandler(U1DeviceSelected_Click);
		// 
		// statusStrip1
		// 
		statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel2, toolStripStatusLabelChopper, toolStripStatusLabelPort, toolStripStatusLabelAsic });
		statusStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
		statusStrip1.Location = new Point(0, 634);
		statusStrip1.Name = "statusStrip1";
		statusStrip1.RightToLeft = RightToLeft.No;
		statusStrip1.Size = new Size(1295, 22);
		statusStrip1.SizingGrip = false;
		statusStrip1.TabIndex = 5;
		statusStrip1.Text = "statusStrip1";
		// 
		// toolStripStatusLabel2
		// 
		toolStripStatusLabel2.Name = "toolStripStatusLabel2";
		toolStripStatusLabel2.Size = new Size(0, 17);
		// 
		// toolStripStatusLabelChopper
		// 
		toolStripStatusLabelChopper.Name = "toolStripStatusLabelChopper";
		toolStripStatusLabelChopper.Size = new Size(0, 17);
		// 
		// toolStripStatusLabelPort
		// 
		toolStripStatusLabelPort.Name = "toolStripStatusLabelPort";
		toolStripStatusLabelPort.RightToLeft = RightToLeft.No;
		toolStripStatusLabelPort.Size = new Size(0, 17);
		// 
		// toolStripStatusLabelAsic
		// 
		toolStripStatusLabelAsic.ImageAlign = ContentAlignment.MiddleLeft;
		toolStripStatusLabelAsic.ImageScaling = ToolStripItemImageScaling.None;
		toolStripStatusLabelAsic.Name = "toolStripStatusLabelAsic";
		toolStripStatusLabelAsic.RightToLeft = RightToLeft.Yes;
		toolStripStatusLabelAsic.Size = new Size(95, 17);
		toolStripStatusLabelAsic.Spring = true;
		toolStripStatusLabelAsic.Text = "Asic Version : ---";
		toolStripStatusLabelAsic.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// menuStrip1
		// 
		menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, connectToolStripMenuItem, gUILayoutOptionsToolStripMenuItem, toolStripMenuItem1 });
		menuStrip1.Location = new Point(0, 0);
		menuStrip1.Name = "menuStrip1";
		menuStrip1.Size = new Size(1295, 24);
		menuStrip1.TabIndex = 6;
		menuStrip1.Text = "menuStrip1";
		// 
		// fileToolStripMenuItem
		// 
		fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { saveToCSVToolStripMenuItem, cSVFileOptionsToolStripMenuItem, gasConcentrationToolStripMenuItem, exitToolStripMenuItem });
		fileToolStripMenuItem.Name = "fileToolStripMenuItem";
		fileToolStripMenuItem.Size = new Size(37, 20);
		fileToolStripMenuItem.Text = "File";
		// 
		// saveToCSVToolStripMenuItem
		// 
		saveToCSVToolStripMenuItem.Name = "saveToCSVToolStripMenuItem";
		saveToCSVToolStripMenuItem.Size = new Size(161, 22);
		saveToCSVToolStripMenuItem.Text = "Save to CSV";
		saveToCSVToolStripMenuItem.Click += new EventHandler(saveToCSVToolStripMenuItem_Click);
		// 
		// cSVFileOptionsToolStripMenuItem
		// 
		cSVFileOptionsToolStripMenuItem.Name = "cSVFileOptionsToolStripMenuItem";
		cSVFileOptionsToolStripMenuItem.Size = new Size(161, 22);
		cSVFileOptionsToolStripMenuItem.Text = "CSV File Options";
		cSVFileOptionsToolStripMenuItem.Click += new EventHandler(cSVFileOptionsToolStripMenuItem_Click);
		// 
		// gasConcentrationToolStripMenuItem
		// 
		gasConcentrationToolStripMenuItem.Name = "gasConcentrationToolStripMenuItem";
		gasConcentrationToolStripMenuItem.Size = new Size(161, 22);
		gasConcentrationToolStripMenuItem.Text = "Gas Concentration";
		gasConcentrationToolStripMenuItem.Click += new EventHandler(gasConcentrationToolStripMenuItem_Click);
		// 
		// exitToolStripMenuItem
		// 
		exitToolStripMenuItem.Name = "exitToolStripMenuItem";
		exitToolStripMenuItem.Size = new Size(161, 22);
		exitToolStripMenuItem.Text = "Exit";
		exitToolStripMenuItem.Click += new EventHandler(exitToolStripMenuItem_Click);
		// 
		// connectToolStripMenuItem
		// 
		connectToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { rescanPortsToolStripMenuItem, disconnectToolStripMenuItem });
		connectToolStripMenuItem.Name = "connectToolStripMenuItem";
		connectToolStripMenuItem.Size = new Size(54, 20);
		connectToolStripMenuItem.Text = "Device";
		connectToolStripMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(connectToolStripMenuItem_DropDownItemClicked);
		// 
		// rescanPortsToolStripMenuItem
		// 
		rescanPortsToolStripMenuItem.Name = "rescanPortsToolStripMenuItem";
		rescanPortsToolStripMenuItem.Size = new Size(141, 22);
		rescanPortsToolStripMenuItem.Text = "Rescan Ports";
		rescanPortsToolStripMenuItem.Click += new EventHandler(rescanPortsToolStripMenuItem_Click);
		// 
		// disconnectToolStripMenuItem
		// 
		disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
		disconnectToolStripMenuItem.Size = new Size(141, 22);
		disconnectToolStripMenuItem.Text = "Disconnect";
		disconnectToolStripMenuItem.Visible = false;
		disconnectToolStripMenuItem.Click += new EventHandler(disconnectToolStripMenuItem_Click);
		// 
		// gUILayoutOptionsToolStripMenuItem
		// 
		gUILayoutOptionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { multipleSinglePixelSensorsToolStripMenuItem, single2x2SensorToolStripMenuItem, detailedViewToolStripMenuItem });
		gUILayoutOptionsToolStripMenuItem.Name = "gUILayoutOptionsToolStripMenuItem";
		gUILayoutOptionsToolStripMenuItem.Size = new Size(44, 20);
		gUILayoutOptionsToolStripMenuItem.Text = "View";
		// 
		// multipleSinglePixelSensorsToolStripMenuItem
		// 
		multipleSinglePixelSensorsToolStripMenuItem.Name = "multipleSinglePixelSensorsToolStripMenuItem";
		multipleSinglePixelSensorsToolStripMenuItem.Size = new Size(251, 22);
		multipleSinglePixelSensorsToolStripMenuItem.Text = "Multiple Single Pixel Sensors View";
		multipleSinglePixelSensorsToolStripMenuItem.Click += new EventHandler(multipleSinglePixelSensorsToolStripMenuItem_Click);
		// 
		// single2x2SensorToolStripMenuItem
		// 
		single2x2SensorToolStripMenuItem.Name = "single2x2SensorToolStripMenuItem";
		single2x2SensorToolStripMenuItem.Size = new Size(251, 22);
		single2x2SensorToolStripMenuItem.Text = "Single 2x2 Array Sensor View";
		single2x2SensorToolStripMenuItem.Click += new EventHandler(single2x2SensorToolStripMenuItem_Click);
		// 
		// detailedViewToolStripMenuItem
		// 
		detailedViewToolStripMenuItem.Name = "detailedViewToolStripMenuItem";
		detailedViewToolStripMenuItem.Size = new Size(251, 22);
		detailedViewToolStripMenuItem.Text = "Expert View";
		detailedViewToolStripMenuItem.Click += new EventHandler(detailedViewToolStripMenuItem_Click);
		// 
		// toolStripMenuItem1
		// 
		toolStripMenuItem1.Name = "toolStripMenuItem1";
		toolStripMenuItem1.Size = new Size(52, 20);
		toolStripMenuItem1.Text = "About";
		toolStripMenuItem1.Click += new EventHandler(aboutToolStripMenuItem_Click);
		// 
		// timerFreq
		// 
		timerFreq.Interval = 1000;
		timerFreq.Tick += new EventHandler(timerFreq_Tick);
		// 
		// timerCapture
		// 
		timerCapture.Interval = 200;
		timerCapture.Tick += new EventHandler(timerCapture_Tick);
		// 
		// groupBoxCommands
		// 
		groupBoxCommands.Controls.Add(buttonFIFOReset);
		groupBoxCommands.Controls.Add(buttonResetHW);
		groupBoxCommands.Controls.Add(buttonResetFull);
		groupBoxCommands.Controls.Add(buttonResetSoft);
		groupBoxCommands.Controls.Add(buttonWakeUp);
		groupBoxCommands.Controls.Add(buttonGoToSleep);
		groupBoxCommands.Location = new Point(660, 38);
		groupBoxCommands.Name = "groupBoxCommands";
		groupBoxCommands.Size = new Size(168, 386);
		groupBoxCommands.TabIndex = 8;
		groupBoxCommands.TabStop = false;
		groupBoxCommands.Text = "Sensor Asic Commands";
		groupBoxCommands.Visible = false;
		// 
		// buttonFIFOReset
		// 
		buttonFIFOReset.Location = new Point(17, 120);
		buttonFIFOReset.Name = "buttonFIFOReset";
		buttonFIFOReset.Size = new Size(136, 34);
		buttonFIFOReset.TabIndex = 5;
		buttonFIFOReset.Text = "FIFO Reset";
		buttonFIFOReset.UseVisualStyleBackColor = true;
		buttonFIFOReset.Visible = false;
		buttonFIFOReset.Click += new EventHandler(buttonFIFOReset_Click);
		// 
		// buttonResetHW
		// 
		buttonResetHW.Location = new Point(17, 319);
		buttonResetHW.Name = "buttonResetHW";
		buttonResetHW.Size = new Size(136, 34);
		buttonResetHW.TabIndex = 4;
		buttonResetHW.Text = "Reset HW";
		buttonResetHW.UseVisualStyleBackColor = true;
		buttonResetHW.Visible = false;
		buttonResetHW.Click += new EventHandler(buttonResetHW_Click);
		// 
		// buttonResetFull
		// 
		buttonResetFull.Location = new Point(17, 278);
		buttonResetFull.Name = "buttonResetFull";
		buttonResetFull.Size = new Size(136, 34);
		buttonResetFull.TabIndex = 3;
		buttonResetFull.Text = "Reset Full";
		buttonResetFull.UseVisualStyleBackColor = true;
		buttonResetFull.Visible = false;
		buttonResetFull.Click += new EventHandler(buttonResetFull_Click);
		// 
		// buttonResetSoft
		// 
		buttonResetSoft.Location = new Point(17, 233);
		buttonResetSoft.Name = "buttonResetSoft";
		buttonResetSoft.Size = new Size(136, 34);
		buttonResetSoft.TabIndex = 2;
		buttonResetSoft.Text = "Reset Soft";
		buttonResetSoft.UseVisualStyleBackColor = true;
		buttonResetSoft.Visible = false;
		buttonResetSoft.Click += new EventHandler(buttonResetSoft_Click);
		// 
		// buttonWakeUp
		// 
		buttonWakeUp.Location = new Point(17, 77);
		buttonWakeUp.Name = "buttonWakeUp";
		buttonWakeUp.Size = new Size(136, 34);
		buttonWakeUp.TabIndex = 1;
		buttonWakeUp.Text = "Wake Up";
		buttonWakeUp.UseVisualStyleBackColor = true;
		buttonWakeUp.Click += new EventHandler(buttonWakeUp_Click);
		// 
		// buttonGoToSleep
		// 
		buttonGoToSleep.Location = new Point(17, 33);
		buttonGoToSleep.Name = "buttonGoToSleep";
		buttonGoToSleep.Size = new Size(136, 34);
		buttonGoToSleep.TabIndex = 0;
		buttonGoToSleep.Text = "Go To Sleep";
		buttonGoToSleep.UseVisualStyleBackColor = true;
		buttonGoToSleep.Click += new EventHandler(buttonGoToSleep_Click);
		// 
		// groupBox21
		// 
		groupBox21.Controls.Add(label81);
		groupBox21.Controls.Add(MultiSensorViewSensor4Apply);
		groupBox21.Controls.Add(groupBox22);
		groupBox21.Controls.Add(groupBox23);
		groupBox21.Controls.Add(groupBox24);
		groupBox21.Controls.Add(groupBox25);
		groupBox21.Location = new Point(1036, 27);
		groupBox21.Name = "groupBox21";
		groupBox21.Size = new Size(250, 399);
		groupBox21.TabIndex = 12;
		groupBox21.TabStop = false;
		groupBox21.Text = "Sensor 4";
		// 
		// label81
		// 
		label81.AutoSize = true;
		label81.Location = new Point(66, 371);
		label81.Name = "label81";
		label81.Size = new Size(140, 13);
		label81.TabIndex = 15;
		label81.Text = "Scope - Sensor 4 Channel 2";
		// 
		// MultiSensorViewSensor4Apply
		// 
		MultiSensorViewSensor4Apply.Location = new Point(29, 345);
		MultiSensorViewSensor4Apply.Name = "MultiSensorViewSensor4Apply";
		MultiSensorViewSensor4Apply.Size = new Size(82, 23);
		MultiSensorViewSensor4Apply.TabIndex = 16;
		MultiSensorViewSensor4Apply.Text = "Apply";
		MultiSensorViewSensor4Apply.UseVisualStyleBackColor = true;
		MultiSensorViewSensor4Apply.Click += new EventHandler(multiSensorViewSensor4Apply_Click);
		// 
		// groupBox22
		// 
		groupBox22.Controls.Add(MultiViewSensor4WUP);
		groupBox22.Controls.Add(label69);
		groupBox22.Controls.Add(label70);
		groupBox22.Controls.Add(label71);
		groupBox22.Controls.Add(label72);
		groupBox22.Controls.Add(MultiViewSensor4WUP_WT_TextBox);
		groupBox22.Controls.Add(label73);
		groupBox22.Controls.Add(MultiViewSensor4WUP_LLT_TextBox);
		groupBox22.Controls.Add(MultiViewSensor4WUP_Settings_TextBox);
		groupBox22.Controls.Add(MultiViewSensor4WUP_LHT_TextBox);
		groupBox22.Controls.Add(label74);
		groupBox22.Controls.Add(MultiViewSensor4WUP_ULT_TextBox);
		groupBox22.Controls.Add(MultiViewSensor4WUP_UHT_TextBox);
		groupBox22.Location = new Point(6, 146);
		groupBox22.Name = "groupBox22";
		groupBox22.Size = new Size(238, 176);
		groupBox22.TabIndex = 0;
		groupBox22.TabStop = false;
		groupBox22.Text = "WUP register";
		// 
		// MultiViewSensor4WUP
		// 
		MultiViewSensor4WUP.Image = Properties.Resources.setting0;
		MultiViewSensor4WUP.Location = new Point(160, 22);
		MultiViewSensor4WUP.Name = "MultiViewSensor4WUP";
		MultiViewSensor4WUP.Size = new Size(64, 148);
		MultiViewSensor4WUP.TabIndex = 37;
		MultiViewSensor4WUP.UseVisualStyleBackColor = true;
		MultiViewSensor4WUP.Click += new EventHandler(multiViewSensor4WUP_Click);
		// 
		// label69
		// 
		label69.AutoSize = true;
		label69.Location = new Point(6, 26);
		label69.Name = "label69";
		label69.Size = new Size(49, 13);
		label69.TabIndex = 17;
		label69.Text = "UHT Thr";
		// 
		// label70
		// 
		label70.AutoSize = true;
		label70.Location = new Point(10, 101);
		label70.Name = "label70";
		label70.Size = new Size(45, 13);
		label70.TabIndex = 20;
		label70.Text = "LLT Thr";
		// 
		// label71
		// 
		label71.AutoSize = true;
		label71.Location = new Point(11, 126);
		label71.Name = "label71";
		label71.Size = new Size(44, 13);
		label71.TabIndex = 21;
		label71.Text = "WT Thr";
		// 
		// label72
		// 
		label72.AutoSize = true;
		label72.Location = new Point(8, 76);
		label72.Name = "label72";
		label72.Size = new Size(47, 13);
		label72.TabIndex = 19;
		label72.Text = "LHT Thr";
		// 
		// MultiViewSensor4WUP_WT_TextBox
		// 
		MultiViewSensor4WUP_WT_TextBox.Location = new Point(74, 122);
		MultiViewSensor4WUP_WT_TextBox.MaxLength = 8;
		MultiViewSensor4WUP_WT_TextBox.Name = "MultiViewSensor4WUP_WT_TextBox";
		MultiViewSensor4WUP_WT_TextBox.Size = new Size(80, 20);
		MultiViewSensor4WUP_WT_TextBox.TabIndex = 26;
		MultiViewSensor4WUP_WT_TextBox.TextChanged += new EventHandler(MultiViewSensor4WUP_TextBox_TextChanged);
		MultiViewSensor4WUP_WT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4WUP_WT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label73
		// 
		label73.AutoSize = true;
		label73.Location = new Point(8, 51);
		label73.Name = "label73";
		label73.Size = new Size(47, 13);
		label73.TabIndex = 18;
		label73.Text = "ULT Thr";
		// 
		// MultiViewSensor4WUP_LLT_TextBox
		// 
		MultiViewSensor4WUP_LLT_TextBox.Location = new Point(74, 97);
		MultiViewSensor4WUP_LLT_TextBox.MaxLength = 8;
		MultiViewSensor4WUP_LLT_TextBox.Name = "MultiViewSensor4WUP_LLT_TextBox";
		MultiViewSensor4WUP_LLT_TextBox.Size = new Size(80, 20);
		MultiViewSensor4WUP_LLT_TextBox.TabIndex = 25;
		MultiViewSensor4WUP_LLT_TextBox.TextChanged += new EventHandler(MultiViewSensor4WUP_TextBox_TextChanged);
		MultiViewSensor4WUP_LLT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4WUP_LLT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor4WUP_Settings_TextBox
		// 
		MultiViewSensor4WUP_Settings_TextBox.Location = new Point(74, 148);
		MultiViewSensor4WUP_Settings_TextBox.MaxLength = 8;
		MultiViewSensor4WUP_Settings_TextBox.Name = "MultiViewSensor4WUP_Settings_TextBox";
		MultiViewSensor4WUP_Settings_TextBox.Size = new Size(80, 20);
		MultiViewSensor4WUP_Settings_TextBox.TabIndex = 28;
		MultiViewSensor4WUP_Settings_TextBox.TextChanged += new EventHandler(MultiViewSensor4WUP_TextBox_TextChanged);
		MultiViewSensor4WUP_Settings_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4WUP_Settings_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor4WUP_LHT_TextBox
		// 
		MultiViewSensor4WUP_LHT_TextBox.Location = new Point(74, 73);
		MultiViewSensor4WUP_LHT_TextBox.MaxLength = 8;
		MultiViewSensor4WUP_LHT_TextBox.Name = "MultiViewSensor4WUP_LHT_TextBox";
		MultiViewSensor4WUP_LHT_TextBox.Size = new Size(80, 20);
		MultiViewSensor4WUP_LHT_TextBox.TabIndex = 24;
		MultiViewSensor4WUP_LHT_TextBox.TextChanged += new EventHandler(MultiViewSensor4WUP_TextBox_TextChanged);
		MultiViewSensor4WUP_LHT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4WUP_LHT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label74
		// 
		label74.AutoSize = true;
		label74.Location = new Point(11, 152);
		label74.Name = "label74";
		label74.Size = new Size(45, 13);
		label74.TabIndex = 27;
		label74.Text = "Settings";
		// 
		// MultiViewSensor4WUP_ULT_TextBox
		// 
		MultiViewSensor4WUP_ULT_TextBox.Location = new Point(74, 48);
		MultiViewSensor4WUP_ULT_TextBox.MaxLength = 8;
		MultiViewSensor4WUP_ULT_TextBox.Name = "MultiViewSensor4WUP_ULT_TextBox";
		MultiViewSensor4WUP_ULT_TextBox.Size = new Size(80, 20);
		MultiViewSensor4WUP_ULT_TextBox.TabIndex = 23;
		MultiViewSensor4WUP_ULT_TextBox.TextChanged += new EventHandler(MultiViewSensor4WUP_TextBox_TextChanged);
		MultiViewSensor4WUP_ULT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4WUP_ULT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor4WUP_UHT_TextBox
		// 
		MultiViewSensor4WUP_UHT_TextBox.Location = new Point(74, 22);
		MultiViewSensor4WUP_UHT_TextBox.MaxLength = 8;
		MultiViewSensor4WUP_UHT_TextBox.Name = "MultiViewSensor4WUP_UHT_TextBox";
		MultiViewSensor4WUP_UHT_TextBox.Size = new Size(80, 20);
		MultiViewSensor4WUP_UHT_TextBox.TabIndex = 22;
		MultiViewSensor4WUP_UHT_TextBox.TextChanged += new EventHandler(MultiViewSensor4WUP_TextBox_TextChanged);
		MultiViewSensor4WUP_UHT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4WUP_UHT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox23
		// 
		groupBox23.Controls.Add(MultiViewSensor4CCP);
		groupBox23.Controls.Add(label75);
		groupBox23.Controls.Add(MultiViewSensor4CCPTextBox);
		groupBox23.Location = new Point(6, 19);
		groupBox23.Name = "groupBox23";
		groupBox23.Size = new Size(238, 46);
		groupBox23.TabIndex = 0;
		groupBox23.TabStop = false;
		groupBox23.Text = "CCP Register";
		// 
		// MultiViewSensor4CCP
		// 
		MultiViewSensor4CCP.Image = Properties.Resources.setting0;
		MultiViewSensor4CCP.Location = new Point(160, 13);
		MultiViewSensor4CCP.Name = "MultiViewSensor4CCP";
		MultiViewSensor4CCP.Size = new Size(64, 28);
		MultiViewSensor4CCP.TabIndex = 17;
		MultiViewSensor4CCP.UseVisualStyleBackColor = true;
		MultiViewSensor4CCP.Click += new EventHandler(multiViewSensor4CCP_Click);
		// 
		// label75
		// 
		label75.AutoSize = true;
		label75.Location = new Point(6, 22);
		label75.Name = "label75";
		label75.Size = new Size(55, 13);
		label75.TabIndex = 13;
		label75.Text = "Channel 2";
		// 
		// MultiViewSensor4CCPTextBox
		// 
		MultiViewSensor4CCPTextBox.Location = new Point(74, 19);
		MultiViewSensor4CCPTextBox.MaxLength = 8;
		MultiViewSensor4CCPTextBox.Name = "MultiViewSensor4CCPTextBox";
		MultiViewSensor4CCPTextBox.Size = new Size(80, 20);
		MultiViewSensor4CCPTextBox.TabIndex = 12;
		MultiViewSensor4CCPTextBox.TextChanged += new EventHandler(MultiViewSensor4CCPTextBox_TextChanged);
		MultiViewSensor4CCPTextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4CCPTextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox24
		// 
		groupBox24.Controls.Add(MultiViewSensor4AFE);
		groupBox24.Controls.Add(label76);
		groupBox24.Controls.Add(MultiViewSensor4AFE0TextBox);
		groupBox24.Controls.Add(label77);
		groupBox24.Controls.Add(MultiViewSensor4AFE1TextBox);
		groupBox24.Location = new Point(6, 67);
		groupBox24.Name = "groupBox24";
		groupBox24.Size = new Size(238, 78);
		groupBox24.TabIndex = 0;
		groupBox24.TabStop = false;
		groupBox24.Text = "AFE register";
		// 
		// MultiViewSensor4AFE
		// 
		MultiViewSensor4AFE.Image = Properties.Resources.setting0;
		MultiViewSensor4AFE.Location = new Point(160, 26);
		MultiViewSensor4AFE.Name = "MultiViewSensor4AFE";
		MultiViewSensor4AFE.Size = new Size(64, 46);
		MultiViewSensor4AFE.TabIndex = 39;
		MultiViewSensor4AFE.UseVisualStyleBackColor = true;
		MultiViewSensor4AFE.Click += new EventHandler(multiViewSensor4AFE_Click);
		// 
		// label76
		// 
		label76.AutoSize = true;
		label76.Location = new Point(6, 30);
		label76.Name = "label76";
		label76.Size = new Size(68, 13);
		label76.TabIndex = 17;
		label76.Text = "Sample Rate";
		// 
		// MultiViewSensor4AFE0TextBox
		// 
		MultiViewSensor4AFE0TextBox.Location = new Point(74, 27);
		MultiViewSensor4AFE0TextBox.MaxLength = 8;
		MultiViewSensor4AFE0TextBox.Name = "MultiViewSensor4AFE0TextBox";
		MultiViewSensor4AFE0TextBox.Size = new Size(80, 20);
		MultiViewSensor4AFE0TextBox.TabIndex = 19;
		MultiViewSensor4AFE0TextBox.TextChanged += new EventHandler(MultiViewSensor4AFETextBox_TextChanged);
		MultiViewSensor4AFE0TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4AFE0TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label77
		// 
		label77.AutoSize = true;
		label77.Location = new Point(6, 55);
		label77.Name = "label77";
		label77.Size = new Size(61, 13);
		label77.TabIndex = 18;
		label77.Text = "FE Settings";
		// 
		// MultiViewSensor4AFE1TextBox
		// 
		MultiViewSensor4AFE1TextBox.Location = new Point(74, 52);
		MultiViewSensor4AFE1TextBox.MaxLength = 8;
		MultiViewSensor4AFE1TextBox.Name = "MultiViewSensor4AFE1TextBox";
		MultiViewSensor4AFE1TextBox.Size = new Size(80, 20);
		MultiViewSensor4AFE1TextBox.TabIndex = 20;
		MultiViewSensor4AFE1TextBox.TextChanged += new EventHandler(MultiViewSensor4AFETextBox_TextChanged);
		MultiViewSensor4AFE1TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor4AFE1TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox25
		// 
		groupBox25.Location = new Point(256, 8);
		groupBox25.Name = "groupBox25";
		groupBox25.Size = new Size(250, 376);
		groupBox25.TabIndex = 11;
		groupBox25.TabStop = false;
		groupBox25.Text = "groupBox25";
		// 
		// groupBoxStatus
		// 
		groupBoxStatus.Controls.Add(groupBox1);
		groupBoxStatus.Controls.Add(labelSampleRate);
		groupBoxStatus.Controls.Add(groupBox6);
		groupBoxStatus.Controls.Add(labelAsicVer);
		groupBoxStatus.Controls.Add(labelDataRate);
		groupBoxStatus.Controls.Add(labelStLow);
		groupBoxStatus.Controls.Add(labelStSleep);
		groupBoxStatus.Controls.Add(labelStNorm);
		groupBoxStatus.Controls.Add(labelStStream);
		groupBoxStatus.Controls.Add(labelStConn);
		groupBoxStatus.Location = new Point(12, 40);
		groupBoxStatus.Name = "groupBoxStatus";
		groupBoxStatus.Size = new Size(153, 386);
		groupBoxStatus.TabIndex = 9;
		groupBoxStatus.TabStop = false;
		groupBoxStatus.Text = "Sensor Master Asic Status";
		// 
		// labelSampleRate
		// 
		labelSampleRate.AutoSize = true;
		labelSampleRate.Location = new Point(16, 184);
		labelSampleRate.Name = "labelSampleRate";
		labelSampleRate.Size = new Size(99, 13);
		labelSampleRate.TabIndex = 9;
		labelSampleRate.Text = "Sample Rate (ms) : ";
		// 
		// labelAsicVer
		// 
		labelAsicVer.AutoSize = true;
		labelAsicVer.Location = new Point(16, 208);
		labelAsicVer.Name = "labelAsicVer";
		labelAsicVer.Size = new Size(74, 13);
		labelAsicVer.TabIndex = 7;
		labelAsicVer.Text = "Asic Version : ";
		// 
		// labelDataRate
		// 
		labelDataRate.AutoSize = true;
		labelDataRate.Location = new Point(16, 162);
		labelDataRate.Name = "labelDataRate";
		labelDataRate.Size = new Size(87, 13);
		labelDataRate.TabIndex = 6;
		labelDataRate.Text = "Data Rate (Hz) : ";
		// 
		// labelStLow
		// 
		labelStLow.BorderStyle = BorderStyle.Fixed3D;
		labelStLow.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		labelStLow.ForeColor = Color.Red;
		labelStLow.Location = new Point(16, 133);
		labelStLow.Name = "labelStLow";
		labelStLow.Size = new Size(120, 23);
		labelStLow.TabIndex = 5;
		labelStLow.Text = "Low Power";
		labelStLow.TextAlign = ContentAlignment.MiddleCenter;
		labelStLow.Visible = false;
		// 
		// labelStSleep
		// 
		labelStSleep.BorderStyle = BorderStyle.Fixed3D;
		labelStSleep.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		labelStSleep.ForeColor = Color.Red;
		labelStSleep.Location = new Point(16, 107);
		labelStSleep.Name = "labelStSleep";
		labelStSleep.Size = new Size(120, 23);
		labelStSleep.TabIndex = 3;
		labelStSleep.Text = "Sleep Mode";
		labelStSleep.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// labelStNorm
		// 
		labelStNorm.BorderStyle = BorderStyle.Fixed3D;
		labelStNorm.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		labelStNorm.ForeColor = Color.Red;
		labelStNorm.Location = new Point(16, 79);
		labelStNorm.Name = "labelStNorm";
		labelStNorm.Size = new Size(120, 23);
		labelStNorm.TabIndex = 2;
		labelStNorm.Text = "Normal Power";
		labelStNorm.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// labelStStream
		// 
		labelStStream.BorderStyle = BorderStyle.Fixed3D;
		labelStStream.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		labelStStream.ForeColor = Color.Red;
		labelStStream.Location = new Point(16, 51);
		labelStStream.Name = "labelStStream";
		labelStStream.Size = new Size(120, 23);
		labelStStream.TabIndex = 1;
		labelStStream.Text = "Streaming";
		labelStStream.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// labelStConn
		// 
		labelStConn.BorderStyle = BorderStyle.Fixed3D;
		labelStConn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		labelStConn.ForeColor = Color.Red;
		labelStConn.Location = new Point(16, 23);
		labelStConn.Name = "labelStConn";
		labelStConn.Size = new Size(120, 23);
		labelStConn.TabIndex = 0;
		labelStConn.Text = "Connected";
		labelStConn.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// groupBox3
		// 
		groupBox3.Controls.Add(label78);
		groupBox3.Controls.Add(MultiSensorViewSensor1Apply);
		groupBox3.Controls.Add(groupBox10);
		groupBox3.Controls.Add(groupBox7);
		groupBox3.Controls.Add(groupBox9);
		groupBox3.Controls.Add(groupBox4);
		groupBox3.Location = new Point(268, 26);
		groupBox3.Name = "groupBox3";
		groupBox3.Size = new Size(250, 398);
		groupBox3.TabIndex = 10;
		groupBox3.TabStop = false;
		groupBox3.Text = "Sensor 1";
		// 
		// label78
		// 
		label78.AutoSize = true;
		label78.Location = new Point(59, 372);
		label78.Name = "label78";
		label78.Size = new Size(140, 13);
		label78.TabIndex = 12;
		label78.Text = "Scope - Sensor 1 Channel 2";
		// 
		// MultiSensorViewSensor1Apply
		// 
		MultiSensorViewSensor1Apply.Location = new Point(22, 343);
		MultiSensorViewSensor1Apply.Name = "MultiSensorViewSensor1Apply";
		MultiSensorViewSensor1Apply.Size = new Size(82, 23);
		MultiSensorViewSensor1Apply.TabIndex = 13;
		MultiSensorViewSensor1Apply.Text = "Apply";
		MultiSensorViewSensor1Apply.UseVisualStyleBackColor = true;
		MultiSensorViewSensor1Apply.Click += new EventHandler(multiSensorViewSensor1Apply_Click);
		// 
		// groupBox10
		// 
		groupBox10.Controls.Add(label47);
		groupBox10.Controls.Add(MultiViewSensor1WUP);
		groupBox10.Controls.Add(label44);
		groupBox10.Controls.Add(label43);
		groupBox10.Controls.Add(label45);
		groupBox10.Controls.Add(MultiViewSensor1WUP_WT_TextBox);
		groupBox10.Controls.Add(label46);
		groupBox10.Controls.Add(MultiViewSensor1WUP_LLT_TextBox);
		groupBox10.Controls.Add(MultiViewSensor1WUP_Settings_TextBox);
		groupBox10.Controls.Add(MultiViewSensor1WUP_LHT_TextBox);
		groupBox10.Controls.Add(label42);
		groupBox10.Controls.Add(MultiViewSensor1WUP_ULT_TextBox);
		groupBox10.Controls.Add(MultiViewSensor1WUP_UHT_TextBox);
		groupBox10.Location = new Point(6, 146);
		groupBox10.Name = "groupBox10";
		groupBox10.Size = new Size(238, 176);
		groupBox10.TabIndex = 0;
		groupBox10.TabStop = false;
		groupBox10.Text = "WUP register";
		// 
		// label47
		// 
		label47.AutoSize = true;
		label47.Location = new Point(6, 26);
		label47.Name = "label47";
		label47.Size = new Size(49, 13);
		label47.TabIndex = 17;
		label47.Text = "UHT Thr";
		// 
		// MultiViewSensor1WUP
		// 
		MultiViewSensor1WUP.Image = Properties.Resources.setting0;
		MultiViewSensor1WUP.Location = new Point(163, 22);
		MultiViewSensor1WUP.Name = "MultiViewSensor1WUP";
		MultiViewSensor1WUP.Size = new Size(64, 147);
		MultiViewSensor1WUP.TabIndex = 34;
		MultiViewSensor1WUP.UseVisualStyleBackColor = true;
		MultiViewSensor1WUP.Click += new EventHandler(multiViewSensor1WUP_Click);
		// 
		// label44
		// 
		label44.AutoSize = true;
		label44.Location = new Point(10, 101);
		label44.Name = "label44";
		label44.Size = new Size(45, 13);
		label44.TabIndex = 20;
		label44.Text = "LLT Thr";
		// 
		// label43
		// 
		label43.AutoSize = true;
		label43.Location = new Point(11, 126);
		label43.Name = "label43";
		label43.Size = new Size(44, 13);
		label43.TabIndex = 21;
		label43.Text = "WT Thr";
		// 
		// label45
		// 
		label45.AutoSize = true;
		label45.Location = new Point(8, 76);
		label45.Name = "label45";
		label45.Size = new Size(47, 13);
		label45.TabIndex = 19;
		label45.Text = "LHT Thr";
		// 
		// MultiViewSensor1WUP_WT_TextBox
		// 
		MultiViewSensor1WUP_WT_TextBox.Location = new Point(74, 122);
		MultiViewSensor1WUP_WT_TextBox.MaxLength = 8;
		MultiViewSensor1WUP_WT_TextBox.Name = "MultiViewSensor1WUP_WT_TextBox";
		MultiViewSensor1WUP_WT_TextBox.Size = new Size(80, 20);
		MultiViewSensor1WUP_WT_TextBox.TabIndex = 26;
		MultiViewSensor1WUP_WT_TextBox.TextChanged += new EventHandler(MultiViewSensor1WUP_TextBox_TextChanged);
		MultiViewSensor1WUP_WT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1WUP_WT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label46
		// 
		label46.AutoSize = true;
		label46.Location = new Point(8, 51);
		label46.Name = "label46";
		label46.Size = new Size(47, 13);
		label46.TabIndex = 18;
		label46.Text = "ULT Thr";
		// 
		// MultiViewSensor1WUP_LLT_TextBox
		// 
		MultiViewSensor1WUP_LLT_TextBox.Location = new Point(74, 97);
		MultiViewSensor1WUP_LLT_TextBox.MaxLength = 8;
		MultiViewSensor1WUP_LLT_TextBox.Name = "MultiViewSensor1WUP_LLT_TextBox";
		MultiViewSensor1WUP_LLT_TextBox.Size = new Size(80, 20);
		MultiViewSensor1WUP_LLT_TextBox.TabIndex = 25;
		MultiViewSensor1WUP_LLT_TextBox.TextChanged += new EventHandler(MultiViewSensor1WUP_TextBox_TextChanged);
		MultiViewSensor1WUP_LLT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1WUP_LLT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor1WUP_Settings_TextBox
		// 
		MultiViewSensor1WUP_Settings_TextBox.Location = new Point(74, 148);
		MultiViewSensor1WUP_Settings_TextBox.MaxLength = 8;
		MultiViewSensor1WUP_Settings_TextBox.Name = "MultiViewSensor1WUP_Settings_TextBox";
		MultiViewSensor1WUP_Settings_TextBox.Size = new Size(80, 20);
		MultiViewSensor1WUP_Settings_TextBox.TabIndex = 28;
		MultiViewSensor1WUP_Settings_TextBox.TextChanged += new EventHandler(MultiViewSensor1WUP_TextBox_TextChanged);
		MultiViewSensor1WUP_Settings_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1WUP_Settings_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor1WUP_LHT_TextBox
		// 
		MultiViewSensor1WUP_LHT_TextBox.Location = new Point(74, 73);
		MultiViewSensor1WUP_LHT_TextBox.MaxLength = 8;
		MultiViewSensor1WUP_LHT_TextBox.Name = "MultiViewSensor1WUP_LHT_TextBox";
		MultiViewSensor1WUP_LHT_TextBox.Size = new Size(80, 20);
		MultiViewSensor1WUP_LHT_TextBox.TabIndex = 24;
		MultiViewSensor1WUP_LHT_TextBox.TextChanged += new EventHandler(MultiViewSensor1WUP_TextBox_TextChanged);
		MultiViewSensor1WUP_LHT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1WUP_LHT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label42
		// 
		label42.AutoSize = true;
		label42.Location = new Point(11, 152);
		label42.Name = "label42";
		label42.Size = new Size(45, 13);
		label42.TabIndex = 27;
		label42.Text = "Settings";
		// 
		// MultiViewSensor1WUP_ULT_TextBox
		// 
		MultiViewSensor1WUP_ULT_TextBox.Location = new Point(74, 48);
		MultiViewSensor1WUP_ULT_TextBox.MaxLength = 8;
		MultiViewSensor1WUP_ULT_TextBox.Name = "MultiViewSensor1WUP_ULT_TextBox";
		MultiViewSensor1WUP_ULT_TextBox.Size = new Size(80, 20);
		MultiViewSensor1WUP_ULT_TextBox.TabIndex = 23;
		MultiViewSensor1WUP_ULT_TextBox.TextChanged += new EventHandler(MultiViewSensor1WUP_TextBox_TextChanged);
		MultiViewSensor1WUP_ULT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1WUP_ULT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor1WUP_UHT_TextBox
		// 
		MultiViewSensor1WUP_UHT_TextBox.Location = new Point(74, 22);
		MultiViewSensor1WUP_UHT_TextBox.MaxLength = 8;
		MultiViewSensor1WUP_UHT_TextBox.Name = "MultiViewSensor1WUP_UHT_TextBox";
		MultiViewSensor1WUP_UHT_TextBox.Size = new Size(80, 20);
		MultiViewSensor1WUP_UHT_TextBox.TabIndex = 22;
		MultiViewSensor1WUP_UHT_TextBox.TextChanged += new EventHandler(MultiViewSensor1WUP_TextBox_TextChanged);
		MultiViewSensor1WUP_UHT_TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1WUP_UHT_TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox7
		// 
		groupBox7.Controls.Add(label9);
		groupBox7.Controls.Add(MultiViewSensor1CCPTextBox);
		groupBox7.Controls.Add(MultiViewSensor1CCP);
		groupBox7.Location = new Point(6, 19);
		groupBox7.Name = "groupBox7";
		groupBox7.Size = new Size(238, 46);
		groupBox7.TabIndex = 0;
		groupBox7.TabStop = false;
		groupBox7.Text = "CCP Register";
		// 
		// label9
		// 
		label9.AutoSize = true;
		label9.Location = new Point(6, 22);
		label9.Name = "label9";
		label9.Size = new Size(55, 13);
		label9.TabIndex = 13;
		label9.Text = "Channel 2";
		// 
		// MultiViewSensor1CCPTextBox
		// 
		MultiViewSensor1CCPTextBox.Location = new Point(74, 19);
		MultiViewSensor1CCPTextBox.MaxLength = 8;
		MultiViewSensor1CCPTextBox.Name = "MultiViewSensor1CCPTextBox";
		MultiViewSensor1CCPTextBox.Size = new Size(80, 20);
		MultiViewSensor1CCPTextBox.TabIndex = 12;
		MultiViewSensor1CCPTextBox.TextChanged += new EventHandler(MultiViewSensor1CCPTextBox_TextChanged);
		MultiViewSensor1CCPTextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1CCPTextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// MultiViewSensor1CCP
		// 
		MultiViewSensor1CCP.Image = Properties.Resources.setting0;
		MultiViewSensor1CCP.Location = new Point(163, 14);
		MultiViewSensor1CCP.Name = "MultiViewSensor1CCP";
		MultiViewSensor1CCP.Size = new Size(64, 28);
		MultiViewSensor1CCP.TabIndex = 14;
		MultiViewSensor1CCP.UseVisualStyleBackColor = true;
		MultiViewSensor1CCP.Click += new EventHandler(multiViewSensor1CCP_Click);
		// 
		// groupBox9
		// 
		groupBox9.Controls.Add(MultiViewSensor1AFEClick);
		groupBox9.Controls.Add(label49);
		groupBox9.Controls.Add(MultiViewSensor1AFE0TextBox);
		groupBox9.Controls.Add(label48);
		groupBox9.Controls.Add(MultiViewSensor1AFE1TextBox);
		groupBox9.Location = new Point(6, 67);
		groupBox9.Name = "groupBox9";
		groupBox9.Size = new Size(238, 78);
		groupBox9.TabIndex = 0;
		groupBox9.TabStop = false;
		groupBox9.Text = "AFE register";
		// 
		// MultiViewSensor1AFEClick
		// 
		MultiViewSensor1AFEClick.Image = Properties.Resources.setting0;
		MultiViewSensor1AFEClick.Location = new Point(163, 26);
		MultiViewSensor1AFEClick.Name = "MultiViewSensor1AFEClick";
		MultiViewSensor1AFEClick.Size = new Size(64, 46);
		MultiViewSensor1AFEClick.TabIndex = 36;
		MultiViewSensor1AFEClick.UseVisualStyleBackColor = true;
		MultiViewSensor1AFEClick.Click += new EventHandler(multiViewSensor1AFE_Click);
		// 
		// label49
		// 
		label49.AutoSize = true;
		label49.Location = new Point(6, 30);
		label49.Name = "label49";
		label49.Size = new Size(68, 13);
		label49.TabIndex = 17;
		label49.Text = "Sample Rate";
		// 
		// MultiViewSensor1AFE0TextBox
		// 
		MultiViewSensor1AFE0TextBox.Location = new Point(74, 27);
		MultiViewSensor1AFE0TextBox.MaxLength = 8;
		MultiViewSensor1AFE0TextBox.Name = "MultiViewSensor1AFE0TextBox";
		MultiViewSensor1AFE0TextBox.Size = new Size(80, 20);
		MultiViewSensor1AFE0TextBox.TabIndex = 19;
		MultiViewSensor1AFE0TextBox.TextChanged += new EventHandler(MultiViewSensor1AFETextBox_TextChanged);
		MultiViewSensor1AFE0TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1AFE0TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// label48
		// 
		label48.AutoSize = true;
		label48.Location = new Point(6, 55);
		label48.Name = "label48";
		label48.Size = new Size(61, 13);
		label48.TabIndex = 18;
		label48.Text = "FE Settings";
		// 
		// MultiViewSensor1AFE1TextBox
		// 
		MultiViewSensor1AFE1TextBox.Location = new Point(74, 52);
		MultiViewSensor1AFE1TextBox.MaxLength = 8;
		MultiViewSensor1AFE1TextBox.Name = "MultiViewSensor1AFE1TextBox";
		MultiViewSensor1AFE1TextBox.Size = new Size(80, 20);
		MultiViewSensor1AFE1TextBox.TabIndex = 20;
		MultiViewSensor1AFE1TextBox.TextChanged += new EventHandler(MultiViewSensor1AFETextBox_TextChanged);
		MultiViewSensor1AFE1TextBox.Enter += new EventHandler(TextBox_Enter);
		MultiViewSensor1AFE1TextBox.Leave += new EventHandler(TextBox_Leave);
		// 
		// groupBox4
		// 
		groupBox4.Location = new Point(256, 8);
		groupBox4.Name = "groupBox4";
		groupBox4.Size = new Size(250, 376);
		groupBox4.TabIndex = 11;
		groupBox4.TabStop = false;
		groupBox4.Text = "groupBox4";
		// 
		// timerWDog
		// 
		timerWDog.Interval = 250;
		timerWDog.Tick += new EventHandler(timerWDog_Tick);
		// 
		// timerCSV
		// 
		timerCSV.Interval = 250;
		// 
		// writeStatus
		// 
		writeStatus.AutoSize = true;
		writeStatus.ForeColor = Color.Green;
		writeStatus.Location = new Point(1205, 639);
		writeStatus.Name = "writeStatus";
		writeStatus.Size = new Size(81, 13);
		writeStatus.TabIndex = 13;
		writeStatus.Text = "Saving to csv...";
		writeStatus.Visible = false;
		// 
		// ezPyro_Evaluation_Tool
		// 
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(1295, 656);
		Controls.Add(tabControl1);
		Controls.Add(groupBoxRegisters);
		Controls.Add(groupBox11);
		Controls.Add(groupBox3);
		Controls.Add(groupBox21);
		Controls.Add(groupBox16);
		Controls.Add(groupBoxCommands);
		Controls.Add(writeStatus);
		Controls.Add(groupBoxStatus);
		Controls.Add(statusStrip1);
		Controls.Add(menuStrip1);
		Controls.Add(panel4);
		Controls.Add(panel3);
		Controls.Add(panel2);
		Controls.Add(panel1);
		Controls.Add(panel0);
		Icon = (Icon)resources.GetObject("$this.Icon");
		MainMenuStrip = menuStrip1;
		Name = "ezPyro_Evaluation_Tool";
		Text = "Sensor Evaluation Tool";
		FormClosing += new FormClosingEventHandler(mainAsicCapture_FormClosing);
		groupBoxRegisters.ResumeLayout(false);
		groupBox8.ResumeLayout(false);
		groupBox8.PerformLayout();
		groupBox5.ResumeLayout(false);
		groupBox5.PerformLayout();
		groupBox2.ResumeLayout(false);
		groupBox2.PerformLayout();
		groupBox1.ResumeLayout(false);
		groupBox6.ResumeLayout(false);
		groupBox6.PerformLayout();
		groupBox16.ResumeLayout(false);
		groupBox16.PerformLayout();
		groupBox17.ResumeLayout(false);
		groupBox17.PerformLayout();
		groupBox18.ResumeLayout(false);
		groupBox18.PerformLayout();
		groupBox19.ResumeLayout(false);
		groupBox19.PerformLayout();
		groupBox11.ResumeLayout(false);
		groupBox11.PerformLayout();
		groupBox12.ResumeLayout(false);
		groupBox12.PerformLayout();
		groupBox13.ResumeLayout(false);
		groupBox13.PerformLayout();
		groupBox14.ResumeLayout(false);
		groupBox14.PerformLayout();
		panel1.ResumeLayout(false);
		panel1.PerformLayout();
		panel2.ResumeLayout(false);
		panel2.PerformLayout();
		panel3.ResumeLayout(false);
		panel3.PerformLayout();
		panel4.ResumeLayout(false);
		panel4.PerformLayout();
		tabControl1.ResumeLayout(false);
		tabPageFast.ResumeLayout(false);
		tabPageFast.PerformLayout();
		groupBoxSaveAs.ResumeLayout(false);
		groupBoxSaveAs.PerformLayout();
		tabPageTest.ResumeLayout(false);
		tabPageTest.PerformLayout();
		groupBoxDirectory.ResumeLayout(false);
		groupBoxDirectory.PerformLayout();
		tabPageScope.ResumeLayout(false);
		tabPageScope.PerformLayout();
		groupBoxScopeView.ResumeLayout(false);
		groupBoxScopeView.PerformLayout();
		groupBoxScopeControl.ResumeLayout(false);
		groupBoxScopeControl.PerformLayout();
		((ISupportInitialize)(numericUpDown_GridSpacing)).EndInit();
		((ISupportInitialize)(numericUpDown_PlotRangeX)).EndInit();
		((ISupportInitialize)(numericUpDown_PlotMinY)).EndInit();
		((ISupportInitialize)(numericUpDown_PlotMaxY)).EndInit();
		tabPage1.ResumeLayout(false);
		tabPage1.PerformLayout();
		statusStrip1.ResumeLayout(false);
		statusStrip1.PerformLayout();
		menuStrip1.ResumeLayout(false);
		menuStrip1.PerformLayout();
		groupBoxCommands.ResumeLayout(false);
		groupBox21.ResumeLayout(false);
		groupBox21.PerformLayout();
		groupBox22.ResumeLayout(false);
		groupBox22.PerformLayout();
		groupBox23.ResumeLayout(false);
		groupBox23.PerformLayout();
		groupBox24.ResumeLayout(false);
		groupBox24.PerformLayout();
		groupBoxStatus.ResumeLayout(false);
		groupBoxStatus.PerformLayout();
		groupBox3.ResumeLayout(false);
		groupBox3.PerformLayout();
		groupBox10.ResumeLayout(false);
		groupBox10.PerformLayout();
		groupBox7.ResumeLayout(false);
		groupBox7.PerformLayout();
		groupBox9.ResumeLayout(false);
		groupBox9.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
}
