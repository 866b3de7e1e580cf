namespace Jallatia
{
    partial class gasConcentrationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ApplyFilterVals = new System.Windows.Forms.Button();
            this.RMSFilterBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.MovingAvgTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ApplyBeerCoffs = new System.Windows.Forms.Button();
            this.c_Box = new System.Windows.Forms.TextBox();
            this.b_Box = new System.Windows.Forms.TextBox();
            this.a_Box = new System.Windows.Forms.TextBox();
            this.I_0_Box = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVFileOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCoefficientsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadCoefficientsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusWrite = new System.Windows.Forms.ToolStripStatusLabel();
            this.FreqLabel = new System.Windows.Forms.Label();
            this.RMSPerEmitPeriodCheckBox = new System.Windows.Forms.CheckBox();
            this.RMSRollingCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Location = new System.Drawing.Point(363, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(491, 306);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label10);
            this.panel2.Location = new System.Drawing.Point(0, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(45, 243);
            this.panel2.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 109);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "PPM";
            // 
            // textBox2
            // 
            this.textBox2.Enabled = false;
            this.textBox2.Location = new System.Drawing.Point(0, 263);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(45, 20);
            this.textBox2.TabIndex = 8;
            this.textBox2.Text = "0";
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(45, 20);
            this.textBox1.TabIndex = 7;
            this.textBox1.Text = "100000";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.FreqLabel);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Location = new System.Drawing.Point(364, 339);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(489, 146);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Display";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(329, 35);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(42, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "PPM = ";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(47, 35);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(116, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Concentration ( x ) % = ";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.RMSRollingCheckBox);
            this.groupBox3.Controls.Add(this.RMSPerEmitPeriodCheckBox);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.MovingAvgTextBox);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.ApplyFilterVals);
            this.groupBox3.Controls.Add(this.RMSFilterBox);
            this.groupBox3.Location = new System.Drawing.Point(12, 222);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(344, 111);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Signal Filtering";
            // 
            // ApplyFilterVals
            // 
            this.ApplyFilterVals.Location = new System.Drawing.Point(275, 19);
            this.ApplyFilterVals.Name = "ApplyFilterVals";
            this.ApplyFilterVals.Size = new System.Drawing.Size(46, 77);
            this.ApplyFilterVals.TabIndex = 1;
            this.ApplyFilterVals.Text = "Apply";
            this.ApplyFilterVals.UseVisualStyleBackColor = true;
            this.ApplyFilterVals.Click += new System.EventHandler(this.applyFilterVals_Click);
            // 
            // RMSFilterBox
            // 
            this.RMSFilterBox.Location = new System.Drawing.Point(156, 47);
            this.RMSFilterBox.MaxLength = 3;
            this.RMSFilterBox.Name = "RMSFilterBox";
            this.RMSFilterBox.Size = new System.Drawing.Size(100, 20);
            this.RMSFilterBox.TabIndex = 0;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 79);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(134, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "Output Moving Avg Size = ";
            // 
            // MovingAvgTextBox
            // 
            this.MovingAvgTextBox.Location = new System.Drawing.Point(156, 76);
            this.MovingAvgTextBox.MaxLength = 4;
            this.MovingAvgTextBox.Name = "MovingAvgTextBox";
            this.MovingAvgTextBox.Size = new System.Drawing.Size(100, 20);
            this.MovingAvgTextBox.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 50);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(138, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Averaged Emitter Periods = ";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.ApplyBeerCoffs);
            this.groupBox4.Controls.Add(this.c_Box);
            this.groupBox4.Controls.Add(this.b_Box);
            this.groupBox4.Controls.Add(this.a_Box);
            this.groupBox4.Controls.Add(this.I_0_Box);
            this.groupBox4.Location = new System.Drawing.Point(12, 339);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(344, 146);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Constants";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(126, 107);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "c  =";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(126, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "b  =";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(125, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "a  =";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(130, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(8, 7);
            this.label3.TabIndex = 7;
            this.label3.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(125, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "I   =";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(85, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 5;
            // 
            // ApplyBeerCoffs
            // 
            this.ApplyBeerCoffs.Location = new System.Drawing.Point(275, 26);
            this.ApplyBeerCoffs.Name = "ApplyBeerCoffs";
            this.ApplyBeerCoffs.Size = new System.Drawing.Size(46, 98);
            this.ApplyBeerCoffs.TabIndex = 6;
            this.ApplyBeerCoffs.Text = "Apply";
            this.ApplyBeerCoffs.UseVisualStyleBackColor = true;
            this.ApplyBeerCoffs.Click += new System.EventHandler(this.applyBeerCoffs_Click);
            // 
            // c_Box
            // 
            this.c_Box.Location = new System.Drawing.Point(153, 104);
            this.c_Box.Name = "c_Box";
            this.c_Box.Size = new System.Drawing.Size(100, 20);
            this.c_Box.TabIndex = 5;
            // 
            // b_Box
            // 
            this.b_Box.Location = new System.Drawing.Point(153, 78);
            this.b_Box.Name = "b_Box";
            this.b_Box.Size = new System.Drawing.Size(100, 20);
            this.b_Box.TabIndex = 4;
            // 
            // a_Box
            // 
            this.a_Box.Location = new System.Drawing.Point(153, 52);
            this.a_Box.Name = "a_Box";
            this.a_Box.Size = new System.Drawing.Size(100, 20);
            this.a_Box.TabIndex = 3;
            // 
            // I_0_Box
            // 
            this.I_0_Box.Location = new System.Drawing.Point(153, 26);
            this.I_0_Box.Name = "I_0_Box";
            this.I_0_Box.Size = new System.Drawing.Size(100, 20);
            this.I_0_Box.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.BackgroundImage = global::Jallatia.Properties.Resources.New_Modified_Beer_Lambert1;
            this.groupBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.groupBox2.Location = new System.Drawing.Point(12, 23);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(344, 193);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Modified Beer Lambert Equation";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(866, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveCSVFileToolStripMenuItem,
            this.cSVFileOptionsToolStripMenuItem,
            this.saveCoefficientsToolStripMenuItem,
            this.loadCoefficientsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // saveCSVFileToolStripMenuItem
            // 
            this.saveCSVFileToolStripMenuItem.Name = "saveCSVFileToolStripMenuItem";
            this.saveCSVFileToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.saveCSVFileToolStripMenuItem.Text = "Save to CSV";
            this.saveCSVFileToolStripMenuItem.Click += new System.EventHandler(this.saveCSVFileToolStripMenuItem_Click);
            // 
            // cSVFileOptionsToolStripMenuItem
            // 
            this.cSVFileOptionsToolStripMenuItem.Name = "cSVFileOptionsToolStripMenuItem";
            this.cSVFileOptionsToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.cSVFileOptionsToolStripMenuItem.Text = "CSV File Options";
            this.cSVFileOptionsToolStripMenuItem.Click += new System.EventHandler(this.cSVFileOptionsToolStripMenuItem_Click);
            // 
            // saveCoefficientsToolStripMenuItem
            // 
            this.saveCoefficientsToolStripMenuItem.Name = "saveCoefficientsToolStripMenuItem";
            this.saveCoefficientsToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.saveCoefficientsToolStripMenuItem.Text = "Save Coefficients";
            this.saveCoefficientsToolStripMenuItem.Click += new System.EventHandler(this.saveCoefficientsToolStripMenuItem_Click);
            // 
            // loadCoefficientsToolStripMenuItem
            // 
            this.loadCoefficientsToolStripMenuItem.Name = "loadCoefficientsToolStripMenuItem";
            this.loadCoefficientsToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.loadCoefficientsToolStripMenuItem.Text = "Load Coefficients";
            this.loadCoefficientsToolStripMenuItem.Click += new System.EventHandler(this.loadCoefficientsToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusWrite});
            this.statusStrip1.Location = new System.Drawing.Point(0, 488);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(866, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusWrite
            // 
            this.statusWrite.ActiveLinkColor = System.Drawing.Color.Red;
            this.statusWrite.ForeColor = System.Drawing.Color.Green;
            this.statusWrite.Name = "statusWrite";
            this.statusWrite.Size = new System.Drawing.Size(851, 17);
            this.statusWrite.Spring = true;
            this.statusWrite.Text = "Writing to csv...";
            this.statusWrite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.statusWrite.Visible = false;
            // 
            // FreqLabel
            // 
            this.FreqLabel.AutoSize = true;
            this.FreqLabel.Location = new System.Drawing.Point(47, 95);
            this.FreqLabel.Name = "FreqLabel";
            this.FreqLabel.Size = new System.Drawing.Size(69, 13);
            this.FreqLabel.TabIndex = 2;
            this.FreqLabel.Text = "Frequency = ";
            // 
            // RMSPerEmitPeriodCheckBox
            // 
            this.RMSPerEmitPeriodCheckBox.AutoSize = true;
            this.RMSPerEmitPeriodCheckBox.Checked = true;
            this.RMSPerEmitPeriodCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RMSPerEmitPeriodCheckBox.Location = new System.Drawing.Point(32, 25);
            this.RMSPerEmitPeriodCheckBox.Name = "RMSPerEmitPeriodCheckBox";
            this.RMSPerEmitPeriodCheckBox.Size = new System.Drawing.Size(102, 17);
            this.RMSPerEmitPeriodCheckBox.TabIndex = 16;
            this.RMSPerEmitPeriodCheckBox.Text = "RMS Per Period";
            this.RMSPerEmitPeriodCheckBox.UseVisualStyleBackColor = true;
            this.RMSPerEmitPeriodCheckBox.CheckedChanged += new System.EventHandler(this.rMSPerEmitPeriodCheckBox_CheckedChanged);
            // 
            // RMSRollingCheckBox
            // 
            this.RMSRollingCheckBox.AutoSize = true;
            this.RMSRollingCheckBox.Location = new System.Drawing.Point(153, 25);
            this.RMSRollingCheckBox.Name = "RMSRollingCheckBox";
            this.RMSRollingCheckBox.Size = new System.Drawing.Size(85, 17);
            this.RMSRollingCheckBox.TabIndex = 17;
            this.RMSRollingCheckBox.Text = "RMS Rolling";
            this.RMSRollingCheckBox.UseVisualStyleBackColor = true;
            this.RMSRollingCheckBox.CheckedChanged += new System.EventHandler(this.rMSRollingCheckBox_CheckedChanged);
            // 
            // gasConcentrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(866, 510);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "gasConcentrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GasConcentrationForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.gasConcentrationForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GasConcentrationForm_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ApplyBeerCoffs;
        private System.Windows.Forms.TextBox c_Box;
        private System.Windows.Forms.TextBox b_Box;
        private System.Windows.Forms.TextBox a_Box;
        private System.Windows.Forms.TextBox I_0_Box;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button ApplyFilterVals;
        private System.Windows.Forms.TextBox RMSFilterBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCoefficientsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadCoefficientsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCSVFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVFileOptionsToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusWrite;
        private System.Windows.Forms.Label FreqLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox MovingAvgTextBox;
        private System.Windows.Forms.CheckBox RMSRollingCheckBox;
        private System.Windows.Forms.CheckBox RMSPerEmitPeriodCheckBox;

    }
}
