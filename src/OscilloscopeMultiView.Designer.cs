namespace Jallatia
{
    partial class OscilloscopeMultiView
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
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.label_yMax = new System.Windows.Forms.TextBox();
            this.label_yMin = new System.Windows.Forms.TextBox();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label_xMin = new System.Windows.Forms.TextBox();
            this.label_xMax = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelAxisLabel = new System.Windows.Forms.Panel();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel1 = new PanelDoubleBuffered();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vScrollBar
            // 
            this.vScrollBar.Location = new System.Drawing.Point(24, 21);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(22, 219);
            this.vScrollBar.TabIndex = 16;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            this.vScrollBar.MouseEnter += new System.EventHandler(this.vScrollBar_MouseEnter);
            this.vScrollBar.MouseLeave += new System.EventHandler(this.vScrollBar_MouseLeave);
            // 
            // label_yMax
            // 
            this.label_yMax.BackColor = System.Drawing.Color.White;
            this.label_yMax.Location = new System.Drawing.Point(1, 0);
            this.label_yMax.Name = "label_yMax";
            this.label_yMax.Size = new System.Drawing.Size(45, 20);
            this.label_yMax.TabIndex = 14;
            this.label_yMax.Text = "label1";
            this.label_yMax.TextChanged += new System.EventHandler(this.label_yMax_TextChanged);
            this.label_yMax.Enter += new System.EventHandler(this.label_yMax_Enter);
            this.label_yMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.label_yMax_KeyPress);
            this.label_yMax.Leave += new System.EventHandler(this.label_yMax_Leave);
            // 
            // label_yMin
            // 
            this.label_yMin.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label_yMin.BackColor = System.Drawing.Color.White;
            this.label_yMin.Location = new System.Drawing.Point(0, 241);
            this.label_yMin.Name = "label_yMin";
            this.label_yMin.Size = new System.Drawing.Size(46, 20);
            this.label_yMin.TabIndex = 13;
            this.label_yMin.Enter += new System.EventHandler(this.label_yMin_Enter);
            this.label_yMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.label_yMin_KeyPress);
            this.label_yMin.Leave += new System.EventHandler(this.label_yMin_Leave);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Location = new System.Drawing.Point(68, 263);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(349, 21);
            this.hScrollBar.TabIndex = 17;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            this.hScrollBar.MouseEnter += new System.EventHandler(this.hScrollBar_MouseEnter);
            this.hScrollBar.MouseLeave += new System.EventHandler(this.hScrollBar_MouseLeave);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label_xMin
            // 
            this.label_xMin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_xMin.BackColor = System.Drawing.Color.White;
            this.label_xMin.Location = new System.Drawing.Point(24, 263);
            this.label_xMin.Name = "label_xMin";
            this.label_xMin.Size = new System.Drawing.Size(42, 20);
            this.label_xMin.TabIndex = 18;
            this.label_xMin.Text = "label1";
            this.label_xMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.label_xMin_KeyPress);
            this.label_xMin.Leave += new System.EventHandler(this.label_xMin_Leave);
            // 
            // label_xMax
            // 
            this.label_xMax.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label_xMax.BackColor = System.Drawing.Color.White;
            this.label_xMax.Location = new System.Drawing.Point(420, 263);
            this.label_xMax.Name = "label_xMax";
            this.label_xMax.Size = new System.Drawing.Size(42, 20);
            this.label_xMax.TabIndex = 19;
            this.label_xMax.Text = "label1";
            this.label_xMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.label_xMax_KeyPress);
            this.label_xMax.Leave += new System.EventHandler(this.label_xMax_Leave);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(200, 240);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Time (Samples)";
            this.label1.Visible = false;
            // 
            // panelAxisLabel
            // 
            this.panelAxisLabel.Location = new System.Drawing.Point(0, 80);
            this.panelAxisLabel.Name = "panelAxisLabel";
            this.panelAxisLabel.Size = new System.Drawing.Size(23, 125);
            this.panelAxisLabel.TabIndex = 21;
            this.panelAxisLabel.Visible = false;
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // defaultToolStripMenuItem
            // 
            this.defaultToolStripMenuItem.Name = "defaultToolStripMenuItem";
            this.defaultToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.defaultToolStripMenuItem.Text = "Default";
            this.defaultToolStripMenuItem.Click += new System.EventHandler(this.defaultToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(124, 6);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem,
            this.defaultToolStripMenuItem,
            this.toolStripSeparator1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(128, 54);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(125, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 99);
            this.panel1.TabIndex = 15;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.DoubleClick += new System.EventHandler(this.panel1_DoubleClick);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseLeave += new System.EventHandler(this.panel1_MouseLeave);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // OscilloscopeMultiView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 285);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.panelAxisLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_xMax);
            this.Controls.Add(this.label_xMin);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label_yMax);
            this.Controls.Add(this.label_yMin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OscilloscopeWindow";
            this.Text = "OscilloscopeWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OsciliscopeView_FormClosing);
            this.Shown += new System.EventHandler(this.OscilloscopeView_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OsciliscopeView_Paint);
            this.Resize += new System.EventHandler(this.OsciliscopeView_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.VScrollBar vScrollBar;
        protected PanelDoubleBuffered panel1;
        private System.Windows.Forms.TextBox label_yMax;
        private System.Windows.Forms.TextBox label_yMin;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox label_xMin;
        private System.Windows.Forms.TextBox label_xMax;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelAxisLabel;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    }
}
