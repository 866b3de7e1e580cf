/*
 * A Windows Forms dialog that holds an oscilloscope view's display settings: axis ranges and their
 * defaults, drawing flags, axis labels and grid spacing. Of these, only grid drawing and grid
 * spacing can be edited on the form. Each owner constructor stores one owner reference, and every
 * accepted grid change calls updateLabels on whichever owner reference is set. Apply parses the
 * spacing text and notifies the owner, Ok does the same and then hides the form and rewrites the
 * text box, and Cancel only hides it. Ticking or clearing the grid check box applies at once.
 */
using System;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// Settings dialog for an oscilloscope view. It notifies whichever owner constructor was used.
    /// </summary>
    public class OscilloscopeViewProperties : Form
    {
        /// <summary>
        /// The current axis ranges. constructorSetUpHelper sets them, setDefaults or callers
        /// replace them, and no control on this form edits them.
        /// </summary>
        int _xMin;
        int _xMax;
        int _yMin;
        int _yMax;
        /// <summary>
        /// All three flags start true, but the designer leaves the grid check box unchecked until
        /// the form is first shown.
        /// </summary>
        bool _drawLines = true;
        bool _drawAxis = true;
        bool _drawGrid = true;
        int _xMinDefault;
        int _xMinMin;
        int _xMaxMax;
        string _yAxisText = "Amplitude (mV)";
        public string xAxisText = "Time (Samples)";

        /// <summary>
        /// The starting grid spacing, shown in the text box when the form first appears.
        /// </summary>
        int _gridSpacing = 1500;

        int _yMinDefault = -32768;
        int _yMaxDefault = 32767;
        int _xMaxDefault = 400;

        int yMinMin;
        int yMaxMax;

        /// <summary>
        /// At most one of these is set, by the matching constructor; the copy constructor sets
        /// none.
        /// </summary>
        OscilloscopeView myParent = null;
        OscilloscopeWindow myParentWin = null;
        OscilloscopeMultiView myParentMulti = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.CheckBox checkBoxDrawGridLines;
        private System.Windows.Forms.TextBox textBoxGridLineSpacing;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// The starting ranges (y 0 to 3000, x 0 to 400) differ from the defaults. setDefaults
        /// switches to the defaults, e.g. y -32768 to 32767.
        /// </summary>
        private void constructorSetUpHelper()
        {
            // Builds the controls first, so later calls such as updateTextBoxes find them created.
            InitializeComponent();

            (this.yMin)= 0;
            (this.yMax)= 3000;
            (this.xMin) = 0;
            (this.xMax) = 400;

        }
        public OscilloscopeViewProperties(OscilloscopeView parent)
        {
            myParent = parent;
            constructorSetUpHelper();
            
        }
        public OscilloscopeViewProperties(OscilloscopeWindow parent)
        {
            myParentWin = parent;
            constructorSetUpHelper();
            
        }
        public OscilloscopeViewProperties(OscilloscopeMultiView parent)
        {
            myParentMulti = parent;
            constructorSetUpHelper();
                       
        }

        /// <summary>
        /// The copy has no owning view, so its changes notify nothing. Its defaults and xAxisText
        /// keep their field values rather than those of osP.
        /// </summary>
        public OscilloscopeViewProperties(OscilloscopeViewProperties osP)
        {
            // Runs the helper first so the copied values overwrite its starting ranges.
            constructorSetUpHelper();
            this.xMin = osP.xMin;
            this.xMax = osP.xMax;
            this.yMin = osP.yMin;
            this.yMax = osP.yMax;
            // Assigning drawGrid here changes only the field; the check box picks it up when the
            // form is first shown.
            this.drawLines = osP.drawLines;
            this.drawAxis = osP.drawAxis;
            this.drawGrid = osP.drawGrid;
            this.yAxisText = osP.yAxisText;
            // Copied through the unchecked setter, so a spacing below 1 in osP is copied as is.
            this.gridSpacing = osP.gridSpacing;
               

        }

        public String yAxisText
        {
            get
            {
                lock (_yAxisText)
                {
                    return _yAxisText;
                }
            }
            set
            {
                lock (_yAxisText)
                {
                    _yAxisText = value;
                }
            }
        }
        public bool drawGrid
        {
            get
            {
                return _drawGrid;
            }
            set
            {
                _drawGrid = value;
            }
        }
        public bool drawAxis
        {
            get
            {
                return _drawAxis;
            }
            set
            {
                _drawAxis = value;
            }
        }
        public bool drawLines
        {
            get
            {
                return _drawLines;
            }
            set
            {
                _drawLines = value;
            }
        }
        public int xMin
        {
            get
            {
                return _xMin;
            }
            set
            {
                _xMin = value;
            }
        }
        public int yMin
        {
            get
            {
                return _yMin;
            }
            set
            {
                _yMin = value;
            }
        }
        public int xMax
        {
            get
            {
                return _xMax;
            }
            set
            {
                _xMax = value;
            }
        }
        public int yMax
        {
            get
            {
                return _yMax;
            }
            set
            {
                _yMax = value;
            }
        }
        public int xMaxDefault
        {
            get
            {
                return _xMaxDefault;
            }
            set
            {
                _xMaxDefault = value;
            }
        }
        public int yMaxDefault
        {
            get
            {
                return _yMaxDefault;
            }
            set
            {
                _yMaxDefault = value;
            }
        }
        public int xMinDefault
        {
            get
            {
                return _xMinDefault;
            }
            set
            {
                _xMinDefault = value;
            }
        }
        public int yMinDefault
        {
            get
            {
                return _yMinDefault;
            }
            set
            {
                _yMinDefault = value;
            }
        }
        /// <summary>
        /// The setter does not check the value; only the dialog path rejects spacings below 1.
        /// </summary>
        public int gridSpacing
        {
            get
            {
                return _gridSpacing;
            }
            set
            {
                _gridSpacing = value;
            }
        }

        // Set int arguments base on string field entries
        private bool  setInt(ref TextBox s,ref int value)
        {
            // Convert.ToInt32 throws on text that is empty, non-numeric such as "12.5", or outside
            // the int range. Any exception returns false and leaves value unchanged, while "2000"
            // stores 2000 and returns true.
            try
            {
                value =Convert.ToInt32(s.Text);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        // Update Internal Vars from user form entries
        private void updateVars()
        {
            int tempINT=0;
            // error holds true while the input is acceptable; each failed check sets it to false.
            Boolean error = true;

            // The spacing is stored only when the text parses and is at least 1. A failed parse
            // leaves tempINT at 0, so it also fails the range check, and the old spacing stays.
            if (!setInt(ref this.textBoxGridLineSpacing, ref tempINT))
                error = false;
            // For example, "0" or "-5" parse but are rejected here, while "1500" is accepted.
            if (tempINT < 1)
                error = false;
            if (error == true)
            {
                // Writes the field directly, then notifies each owner reference that is set.
                this._gridSpacing = tempINT;
                if (myParent != null)
                    myParent.updateLabels();
                if (myParentWin != null)
                    myParentWin.updateLabels();
                if (myParentMulti != null)
                    myParentMulti.updateLabels();
            }
        }
        // Gets called when form visible
        // Update user form entries from internal vars
        private void updateTextBoxes()
        {
            // Overwrites whatever the user typed with the stored spacing, so rejected text does
            // not survive this call.
            this.textBoxGridLineSpacing.Text = (this.gridSpacing.ToString());
            // Changing Checked raises DrawGridLines_CheckedChanged only when the value differs
            // from the box's current state.
            this.checkBoxDrawGridLines.Checked = this.drawGrid;
        }
       
        /// <summary>
        /// Wired to Apply, which is also the form's AcceptButton, so pressing Enter runs this
        /// handler.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            updateVars();
        }
        private void OssiciliscopeViewProperties_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shown is raised only the first time the form is displayed, so later openings rely on the
        /// Ok path to refresh the text box.
        /// </summary>
        private void OssiciliscopeViewProperties_Shown(object sender, System.EventArgs e)
        {
            // On first display drawGrid is true while the box starts unchecked, so this raises
            // DrawGridLines_CheckedChanged. That enables the spacing box and notifies the owner
            // before the user does anything.
            updateTextBoxes();
        }
        /// <summary>
        /// Order matters: the stored spacing is written back after hiding, so rejected text is
        /// replaced by the last valid value before the next opening.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            updateVars();
            this.Hide();
            updateTextBoxes();

        }
        private void checkBox_DrawLines_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Takes effect at once, without Apply or Ok, and Cancel does not undo it. The spacing box
        /// is editable only while grid lines are drawn.
        /// </summary>
        private void DrawGridLines_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxGridLineSpacing.Enabled = this.checkBoxDrawGridLines.Checked;
            this._drawGrid = this.checkBoxDrawGridLines.Checked;
            if (myParent != null) 
                myParent.updateLabels();
            if (myParentWin != null)
                myParentWin.updateLabels();
            if (myParentMulti != null)
                myParentMulti.updateLabels();
        }
        /// <summary>
        /// Discards nothing: text typed since the last Ok stays in the box.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// xMinDefault is never set here, so xMin becomes 0 unless a caller sets it first.
        /// </summary>
        public void setDefaults()
        {
            // Traced from construction: the ranges go from y 0 to 3000 and x 0 to 400 to y -32768
            // to 32767 and x 0 to 400. The default properties are public, so a caller can change
            // them before calling this.
            this.xMax = this.xMaxDefault;
            this.xMin = this.xMinDefault;
            this.yMax = this.yMaxDefault;
            this.yMin = this.yMinDefault;
        }

        // Designer Code below
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and wires their handlers. ControlBox is false, so the
        /// title bar has no close button, and Ok, Cancel, Enter and Escape are the on-form ways to
        /// act on the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.ApplyButton = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.checkBoxDrawGridLines = new System.Windows.Forms.CheckBox();
            this.textBoxGridLineSpacing = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ApplyButton
            // 
            this.ApplyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ApplyButton.Location = new System.Drawing.Point(271, 79);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(60, 26);
            this.ApplyButton.TabIndex = 0;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(271, 48);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 25);
            this.button1.TabIndex = 11;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxDrawGridLines
            // 
            this.checkBoxDrawGridLines.AutoSize = true;
            this.checkBoxDrawGridLines.Location = new System.Drawing.Point(18, 13);
            this.checkBoxDrawGridLines.Name = "checkBoxDrawGridLines";
            this.checkBoxDrawGridLines.Size = new System.Drawing.Size(199, 17);
            this.checkBoxDrawGridLines.TabIndex = 12;
            this.checkBoxDrawGridLines.Text = "Draw Grid Lines      Grid line Spacing";
            this.checkBoxDrawGridLines.UseVisualStyleBackColor = true;
            this.checkBoxDrawGridLines.CheckedChanged += new System.EventHandler(this.DrawGridLines_CheckedChanged);
            // 
            // textBoxGridLineSpacing
            // 
            this.textBoxGridLineSpacing.Location = new System.Drawing.Point(214, 13);
            this.textBoxGridLineSpacing.Name = "textBoxGridLineSpacing";
            this.textBoxGridLineSpacing.Size = new System.Drawing.Size(47, 20);
            this.textBoxGridLineSpacing.TabIndex = 13;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(271, 111);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 25);
            this.button2.TabIndex = 14;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // OscilloscopeViewProperties
            // 
            this.AcceptButton = this.ApplyButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(343, 146);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBoxGridLineSpacing);
            this.Controls.Add(this.checkBoxDrawGridLines);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ApplyButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OscilloscopeViewProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Oscilloscope View Properties";
            this.Shown += new System.EventHandler(this.OssiciliscopeViewProperties_Shown);
            this.Load += new System.EventHandler(this.OssiciliscopeViewProperties_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
