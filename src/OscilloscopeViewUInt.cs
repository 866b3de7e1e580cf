/*
 * Plots a live trace of uint samples in a resizable window, kept in a CyclicBufferUInt that the
 * paint handler locks while reading. Samples arrive through update, which is wrapped in
 * updateEvent: it takes the element at (ix, iy) of a two-dimensional array, converts it to uint
 * and appends it unless the window is paused or closed. A timer repaints the double-buffered panel
 * on each tick. The paint maps every sample through convertToWindowCordinates, using the shared
 * view limits xMin, xMax, yMin and yMax. Scroll bars, the mouse wheel over a scroll bar, dragging
 * on the panel, the four text boxes and the Default button all change those limits, and
 * updateLabels then writes them back into the controls and grows the buffer to at least xMax
 * samples.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;


namespace Jallatia
{
    public class OscilloscopeViewUInt : Form
    {
        /// <summary>
        /// Starts as a 400-sample buffer. The array constructor replaces it, and panel1_Paint locks
        /// whichever instance is current at the start of a paint.
        /// </summary>
        public CyclicBufferUInt dataRef = new CyclicBufferUInt(400);
        /// <summary>
        /// Assigned in constructorInit to a delegate over update, so producers can push samples
        /// without referring to the form's methods.
        /// </summary>
        public DataArrivedEvent updateEvent;

        private Brush lineColour;
        private Pen penColour;
        private Color backColour;
        public int xMin;
        /// <summary>
        /// A horizontal grid line is drawn at each multiple of this value that lies strictly inside
        /// (yMin, yMax). It must be nonzero because the paint takes i % gridSpacing.
        /// </summary>
        public int gridSpacing = 1500;
        public int xMax;
        /// <summary>
        /// The Default button restores x to 0..400 and y to 0..uint.MaxValue. The constructor
        /// starts y at 0..3000 instead.
        /// </summary>
        public int xMinDefault = 0;
        public int xMaxDefault = 400;
        public uint yMin;
        public uint yMax;
        public uint yMinDefault = 0;
        public uint yMaxDefault = uint.MaxValue;
        public int xMinMin = 0;
        public int xMaxMax;
        public int yMinMin = 0;
        public int yMaxMax;

        /// <summary>
        /// Row and column of the element that update reads from each incoming array. They are also
        /// shown in the window title.
        /// </summary>
        private int ix; //pixel index x
        private int iy; // pixel index y

        public bool drawLines = true;
        public bool drawAxis = true;
        public bool drawGrid = true;
        private bool paused = false;
        private bool vScrollBarHasMouse = false;
        private bool hScrollBarHasMouse = false;
        private bool closed = false;
        private bool mouseDownOnPannel = false;
        private Point mouseDownOnPanelPosition;
        private string _yAxisText = "Amplitude (mV)";
        public string xAxisText = "Time (Samples)";
        System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox label_xMin;
        private System.Windows.Forms.TextBox label_yMin;
        private System.Windows.Forms.TextBox label_yMax;
        private System.Windows.Forms.TextBox label_xMax;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fFTToolStripMenuItem;
        protected PanelDoubleBuffered panel1;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.Button defaultButton;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.Panel panelAxisLabel;

        /// <summary>
        /// Builds a spreadsheet-style column name from x for the title. x=0 gives "A", x=25 gives
        /// "Z", and x=26 gives "AA": 26%26 is 0, which gives 'A', then xtmp becomes 26/26-1=0,
        /// which gives another 'A'. y is shown one-based.
        /// </summary>
        public OscilloscopeViewUInt(int x, int y)
        {
            InitializeComponent();
            string xPos = "";
            int xtmp = x;
            while (true)
            {
                xPos = Convert.ToChar('A' + xtmp % 26).ToString() + xPos;
                if (xtmp < 26)
                    break;
                xtmp = xtmp / 26;
                xtmp--;
            }
            this.Text += String.Format(" Pixel x={0},y={1} Pixel {2}{3}", x, y, xPos, y + 1);
            ix = x;
            iy = y;
            constructorInit();
        }

        /// <summary>
        /// constructorInit runs against the default 400-sample buffer before it is replaced by one
        /// built from data. ix and iy stay 0.
        /// </summary>
        public OscilloscopeViewUInt(uint[] data, String title)
        {
            InitializeComponent();
            this.Text = title;
            constructorInit();
            dataRef = new CyclicBufferUInt(data);
        }

        /// <summary>
        /// Sets how often timer1 fires, which sets how often the panel is repainted.
        /// </summary>
        public void setRefreshRate(int milliseconds)
        {
            timer1.Interval = milliseconds;
        }

        public void adjustDefaults()
        {
        }

        /// <summary>
        /// Routes the wheel by which scroll bar the mouse is over. Over the vertical bar, positive
        /// Delta widens the y range on both sides, and negative Delta narrows it.
        /// </summary>
        private void OsciliscopeView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (vScrollBarHasMouse)
            {
                // Zooming in stops once the span is a single unit. Zooming out is always allowed.
                if (yMax - 1 > yMin || e.Delta > 0)
                {
                    // Summed as long, so the limits clamp at the ends of the uint range instead
                    // of wrapping.
                    yMax = (uint)Math.Min((long)yMax + e.Delta, uint.MaxValue);
                    yMin = (uint)Math.Max((long)yMin - e.Delta, 0);
                    // Keeps yMax above yMin after a zoom-in that would make them meet or cross.
                    // For example, with yMin 0, yMax 200 and Delta -120, yMax becomes 80 and yMin
                    // becomes 120, so yMax is reset to 121.
                    if (yMax - 1 <= yMin)
                        yMax = yMin + 1;
                    updateLabels();
                }
            }
            if (hScrollBarHasMouse)
            {
                // Only xMax moves, so the horizontal wheel changes the visible sample count from
                // the left edge. The guard keeps the new xMax above zero.
                if (xMax > -e.Delta)
                {
                    xMax = xMax + e.Delta;
                }
                updateLabels();
            }
        }


        private void OsciliscopeView_Paint(object sender, PaintEventArgs e)
        {
            label1.Text = xAxisText;
            if (yAxisText != "")
            {
                // Draws onto the axis-label panel directly rather than through that panel's own
                // paint event, so the label is redrawn whenever the form repaints.
                Graphics g = panelAxisLabel.CreateGraphics();
                g.FillRectangle(System.Drawing.Brushes.White, 0, 0, panelAxisLabel.Width, panelAxisLabel.Height);
                System.Drawing.Font f = new Font("Arial", 8);
                SolidBrush scb = new SolidBrush(System.Drawing.Color.Black);
                float lx = 0;
                float ly = 0 + 5 * -1;
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                // Moves the origin to the centre of the label panel and rotates 270 degrees, so
                // the centred text reads from bottom to top along the y axis.
                g.TranslateTransform(panelAxisLabel.Width / 2, panelAxisLabel.Height / 2);
                g.RotateTransform(270);
                g.DrawString(yAxisText, f, scb, lx, ly, sf);
                g.Dispose(); // important to avoid memory leaks
            }
        }


        private void OsciliscopeView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // From now on update drops incoming samples instead of buffering them.
            closed = true;
        }

        private void OsciliscopeView_Resize(object sender, EventArgs e)
        {
            setPanelSize();
        }

        private bool isPowerOf2(int value)
        {
            // value & (value-1) clears the lowest set bit, so the result is zero only when one bit
            // is set. For example, 8&7 is 0 and 6&5 is 4. The value > 0 test excludes 0 and
            // negative values.
            return (value & (value - 1)) == 0 && value > 0;
        }

        /// <summary>
        /// Rounds up by setting every bit below the highest set bit and then adding one. For
        /// example, 5 becomes 4 after the decrement, then 6, then 7, and the increment gives 8.
        /// Exact powers return themselves because of the initial decrement.
        /// </summary>
        private uint roundUpToNextPowerOfTwo(uint x)
        {
            if (x == 0) throw new Exception("power of 2 only accepts 32 but uint");
            x--;
            x |= x >> 1;  // handle  2 bit numbers
            x |= x >> 2;  // handle  4 bit numbers
            x |= x >> 4;  // handle  8 bit numbers
            x |= x >> 8;  // handle 16 bit numbers
            x |= x >> 16; // handle 32 bit numbers
            x++;
            return x;
        }

        public string yAxisText
        {
            get
            {
                // Enters a monitor on the string object held at that moment, and releases it in
                // finally only if it was acquired. The setter locks the old string, not the new
                // one.
                bool gotLock = false; string myString = ""; try { Monitor.Enter(myString = _yAxisText, ref gotLock); return _yAxisText; } finally { if (gotLock) Monitor.Exit(myString); }
            }
            set { bool gotLock = false; string myString = ""; try { Monitor.Enter(myString = _yAxisText, ref gotLock); _yAxisText = value; } finally { if (gotLock) Monitor.Exit(myString); } }
        }

        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Both ends shift by the same amount in either direction, summed as long so that
            // neither wraps below zero; yMin stays below yMax. Moving the thumb up lowers Value
            // and raises the range.
            long change = e.OldValue - e.NewValue;
            yMin = (uint)Math.Max(yMin + change, 0);
            yMax = (uint)Math.Max(yMax + change, 1);
            // Caps yMax at the bar's Maximum, which constructorInit sets to short.MaxValue
            // (32767).
            if (yMax > vScrollBar.Maximum)
                yMax = (uint)vScrollBar.Maximum;
            if (yMin >= yMax)
                yMin = yMax - 1;
            updateLabels();
        }

        private void vScrollBar_MouseEnter(object sender, EventArgs e)
        {
            // Together with the MouseLeave handler, this flag tells the wheel handler to zoom y.
            vScrollBarHasMouse = true;
        }

        private void vScrollBar_MouseLeave(object sender, EventArgs e)
        {
            vScrollBarHasMouse = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Refresh invalidates and repaints at once, so the tick rate is the frame rate.
            panel1.Refresh();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(240, 240, 240));
            if (drawGrid)
            {
                // Scans upward from just above yMin to find the first multiple of gridSpacing,
                // then jumps one spacing at a time. With 0..3000 and spacing 1500, one line is
                // drawn at 1500. i then jumps to 2999, the loop increment makes it 3000, and the
                // loop ends.
                for (uint i = yMin + 1; i < yMax; i++)
                {
                    if (i % gridSpacing == 0)
                    {
                        int y = convertToWindowCordinates(0, i).Y;
                        Pen penColour;
                        if (i == 0)
                        {
                            penColour = Pens.Black;
                        }
                        else
                        {
                            penColour = Pens.Gray;
                        }

                        if (drawGrid)
                            e.Graphics.DrawLine(penColour, 0, y, Width, y);
                        // The sum is computed in long. Breaking here stops the uint cast below
                        // from wrapping i past yMax near the top of the uint range.
                        if (i + gridSpacing - 1 >= yMax)
                            break;
                        i = (uint)(i + gridSpacing - 1); //-1 since there is a ++ at end of each iteration
                    }
                }
            }
            //graph
            CyclicBufferUInt lockCyclicBuffer = dataRef;
            // Locks the local copy, so the same object is locked and released even if dataRef is
            // swapped during the paint.
            if (dataRef != null)
                lock (lockCyclicBuffer)
                {
                    if (dataRef.getDataLength() < 1)
                        return;
                    Point cur = convertToWindowCordinates(0, dataRef.getValue(0));
                    e.Graphics.FillEllipse(Brushes.Red, cur.X, cur.Y, 3, 3);
                    // The sample index is the x value, so samples below xMin land at negative X,
                    // off the panel. The loop stops at the first point past the right edge.
                    for (int i = 1; i < dataRef.getDataLength(); i++)
                    {
                        Point next = convertToWindowCordinates(i, dataRef.getValue(i));
                        e.Graphics.FillEllipse(Brushes.Red, next.X - 2, next.Y - 2, 3, 3);
                        if (drawLines)
                        {
                            // Joins each point to the one before it. cur only advances while lines
                            // are drawn.
                            e.Graphics.DrawLine(Pens.Red, next, cur);
                            cur = next;
                        }
                        if (next.X > panel1.Width)
                            break;
                    }
                }
        }

        /// <summary>
        /// Commits the typed value only if it is above yMin. Text that is not a number, negative or
        /// too large for uint makes Convert throw, and both that case and a value at or below yMin
        /// put the current value back in the box.
        /// </summary>
        private void label_yMax_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            try
            {
                uint val = Convert.ToUInt32(label_yMax.Text);
                if (val > yMin)
                    yMax = val;
                else
                    label_yMax.Text = yMax.ToString();
            }
            catch (Exception exception)
            {
                label_yMax.Text = yMax.ToString();
            }
        }

        /// <summary>
        /// Gray marks an edit in progress. Pressing Enter, which arrives as '\r', commits without
        /// moving focus, and the Leave handler turns the box white again.
        /// </summary>
        private void label_yMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
            if (e.KeyChar == '\r')
                label_yMax_Leave(sender, e);
        }



        /// <summary>
        /// Same as the yMax box, but the value must be below yMax, and labels are refreshed on
        /// success.
        /// </summary>
        private void label_yMin_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            try
            {
                uint val = Convert.ToUInt32(label_yMin.Text);
                if (val < yMax)
                {
                    yMin = val;
                    updateLabels();
                }
                else
                    label_yMin.Text = yMin.ToString();
            }
            catch (Exception exception)
            {
                label_yMin.Text = yMin.ToString();
            }
        }

        private void label_yMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
            if (e.KeyChar == '\r')
                label_yMin_Leave(sender, e);
        }

        private void label_yMax_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
        }

        private void label_yMin_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
        }

        private void label_xMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
            if (e.KeyChar == '\r')
                label_xMin_Leave(sender, e);
        }

        private void label_xMin_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            try
            {
                // Parsing as Int16 limits x entries to 32767. Negative values and values not below
                // xMax are rejected.
                short val = Convert.ToInt16(label_xMin.Text);
                if (val < xMax && val >= 0)
                {
                    xMin = val;
                    updateLabels();
                }
                else
                    label_xMin.Text = xMin.ToString();
            }
            catch (Exception exception)
            {
                label_xMin.Text = xMin.ToString();
            }
        }

        private void label_xMax_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            try
            {
                // Accepts only values above xMin and zero and below the horizontal bar's Maximum
                // of 4095. The buffer is grown so that xMax samples can be held.
                short value = Convert.ToInt16(label_xMax.Text);
                if (value > xMin && value > 0 && value < hScrollBar.Maximum)
                {
                    xMax = value;
                    if (dataRef.getBufferSize() < value)
                        dataRef.setBufferLength(value);
                    updateLabels();
                }
                else
                    label_xMax.Text = xMax.ToString();
            }
            catch (Exception exception)
            {
                label_xMax.Text = xMax.ToString();
            }
        }

        private void label_xMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
            if (e.KeyChar == '\r')
                label_xMax_Leave(sender, e);
        }

        private void defaultButton_Click(object sender, EventArgs e)
        {
            xMax = xMaxDefault;
            xMin = xMinDefault;
            yMax = yMaxDefault;
            yMin = yMinDefault;
            updateLabels();
        }

        /// <summary>
        /// Picks a grid step of 1, 2 or 5 times a power of ten from a tenth of the full scale. The
        /// loop finds the first power of ten, from 1000 down, whose digit in bitZero is nonzero.
        /// For 3000, bitZero is 300 and scale 100 is the first such power; 300 is at least 200 but
        /// below 400, so the step is 200. Full scales below 10 return 1.
        /// </summary>
        private int adjustGridSpacing(int fullScale)
        {
            try
            {
                // Full scales out of range, including zero and negative values, fall back to 3000.
                if (fullScale <= 0 || fullScale > 65535)
                    fullScale = 3000; //defaults to 3V

                int bitZero = fullScale / 10;
                int spacing = 1;
                for (int scale = 1000; scale >= 1; scale = scale / 10)
                {
                    int FirstPlace = bitZero % scale;
                    int secondPlace = bitZero % (scale * 10);
                    if (secondPlace != FirstPlace)
                    {
                        spacing = (secondPlace - FirstPlace);
                        if (bitZero >= 4 * scale)
                            spacing = 5 * scale;
                        else if (bitZero >= 2 * scale)
                            spacing = 2 * scale;
                        else
                            spacing = scale;
                        return spacing;
                    }
                }
            }
            catch (Exception) { }
            return 1;
        }

        /// <summary>
        /// Slides the window without changing its width. For example, xMin 0, xMax 400 and NewValue
        /// 50 give 50..450.
        /// </summary>
        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            int i = e.NewValue - xMin;
            xMin = e.NewValue;
            xMax = xMax + i;
            updateLabels();
        }

        private void hScrollBar_MouseEnter(object sender, EventArgs e)
        {
            hScrollBarHasMouse = true;
        }

        private void hScrollBar_MouseLeave(object sender, EventArgs e)
        {
            hScrollBarHasMouse = false;
        }

        public void update(Array dta, DateTime time)
        {
            try
            {
                // Negative short, int or long values wrap to large uints in an unchecked context,
                // and doubles are truncated toward zero.
                uint data = 0;
                // dta must be two-dimensional. The boxed type must be exactly uint, short, double,
                // long or int; any other type throws, and the catch drops the sample.
                object x = dta.GetValue(ix, iy);
                Type t = x.GetType();
                if (t == typeof(uint))
                {
                    data = (uint)x;
                }
                else if (t == typeof(short))
                {
                    data = (uint)(short)x;
                }
                else if (t == typeof(double))
                {
                    data = (uint)(double)x;
                }
                else if (t == typeof(long))
                {
                    data = (uint)(long)x;
                }
                else if (t == typeof(int))
                {
                    data = (uint)(int)x;
                }
                else
                    throw new Exception("Type not supported in osWindow");

                // While paused or closed, samples are read and then discarded rather than queued.
                if (!paused && !closed)
                    dataRef.add(data);
            }
            catch (Exception exe)
            {

            }
        }

        /// <summary>
        /// Exceptions are swallowed, so a control that rejects a value, such as a scroll bar Value
        /// out of range, only stops the rest of this refresh.
        /// </summary>
        public void updateLabels()
        {
            try
            {
                label_yMin.Text = yMin.ToString();
                label_xMin.Text = xMin.ToString();
                label_yMax.Text = yMax.ToString();
                label_xMax.Text = xMax.ToString();
                if (dataRef != null)
                    if (dataRef.getBufferSize() < xMax)
                        dataRef.setBufferLength(xMax);
                // The midpoint is taken as yMin plus half the span so the sum cannot overflow
                // uint. For 0..3000 the thumb goes to 1500. The full default range gives
                // 2147483647, which is clamped to 32767.
                uint value = (uint)(yMin + (yMax - yMin) / 2);
                if (value < vScrollBar.Minimum)
                    value = (uint)vScrollBar.Minimum;
                if (value > vScrollBar.Maximum)
                    value = (uint)vScrollBar.Maximum;
                vScrollBar.Value = (int)value;
                hScrollBar.Value = xMin;
            }
            catch (Exception exe)
            {
            }
        }


        private void setPanelSize()
        {

            // The panel fills the form minus the static margins. The scroll bars and text boxes
            // are then placed around the panel's new bounds, so this must run after any change to
            // the margins.
            panel1.Top = topGraphOffset + 1;
            panel1.Left = leftGraphOffset + 2;
            panel1.Width = Width - (rightGraphOffset + leftGraphOffset);
            panel1.Height = Height - (bottomGraphOffset + topGraphOffset);
            vScrollBar.Height = (panel1.Height - (label_yMax.Height + label_yMin.Height + 2));
            vScrollBar.Top = panel1.Top + label_yMax.Height;
            hScrollBar.Left = panel1.Left + label_xMin.Width + 1;
            hScrollBar.Width = (panel1.Width - (label_xMin.Width + label_yMax.Width));
            hScrollBar.Top = panel1.Top + panel1.Height + 2;
            label_yMin.Top = (panel1.Height + panel1.Top) - label_yMin.Height;
            label_yMin.Left = 0;
            label_xMax.Top = panel1.Height + panel1.Top + 2;
            label_xMax.Left = panel1.Left + panel1.Width - label_xMax.Width;
            label_xMin.Top = panel1.Height + panel1.Top + 2;
            label_xMin.Left = panel1.Left;
            panelAxisLabel.Height = vScrollBar.Height - 3;

            updateLabels();
        }

        private void constructorInit()
        {
            // Must run after InitializeComponent, because it configures the controls created
            // there.
            vScrollBar.Width = 19;
            vScrollBar.Minimum = short.MinValue;
            vScrollBar.Maximum = short.MaxValue;
            vScrollBar.Left = 25;
            vScrollBar.Top = 21;
            vScrollBar.SmallChange = 10;
            vScrollBar.LargeChange = 1000;

            hScrollBar.SmallChange = 5;
            hScrollBar.LargeChange = 50;
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = 4095;
            // The wheel is handled at form level. The scroll-bar mouse flags decide which axis it
            // affects.
            MouseWheel += OsciliscopeView_MouseWheel;

            // The window opens on the same starting ranges as the other scope windows (x 0 to 400,
            // y 0 to 3000), so the first paint has a span to divide by; Default widens y to the
            // whole uint range.
            xMin = xMinDefault;
            xMax = xMaxDefault;
            yMin = 0;
            yMax = 3000;
            updateLabels();
            setPanelSize();
            updateEvent = new DataArrivedEvent(update);
            label_yMin.Left = 0;
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(vScrollBar, "Use the mouse wheel to zoom when over the scroll bar");
            toolTip1.SetToolTip(hScrollBar, "Use the mouse wheel to zoom when over the scroll bar");

        }

        private Point convertToWindowCordinates(int x, uint y)
        {
            // Maps data linearly onto the panel and flips y, because screen y grows downward. On a
            // 100-pixel-high panel with y 0..3000, the value 1500 maps to Y 50. y minus yMin is
            // taken in long, so values below yMin fall below the panel instead of wrapping.
            float xDataSize = (float)(xMax - xMin);
            float yDataSize = (float)(yMax - yMin);
            float yScale = panel1.Height / yDataSize;
            float xScale = panel1.Width / xDataSize;
            return new Point() { X = Convert.ToInt32(xScale * (float)(x - xMin)), Y = panel1.Height - Convert.ToInt32(yScale * (float)((long)y - yMin)) };
        }

        /// <summary>
        /// Records where a drag starts. MouseMove pans the view from this point, and MouseUp or
        /// MouseLeave ends the drag.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDownOnPannel = true;
            mouseDownOnPanelPosition = e.Location;
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDownOnPannel = false;
        }

        private void panel1_MouseLeave(object sender, EventArgs e)
        {
            mouseDownOnPannel = false;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDownOnPannel)
            {
                float xDataSize = (float)(xMax - xMin);
                float yDataSize = (float)(yMax - yMin);
                // Converts pixels to data units. With a 100-pixel panel spanning 3000, dragging
                // down 10 pixels raises both y limits by 300.
                float yScale = yDataSize / panel1.Height;
                float xScale = xDataSize / panel1.Width;
                int xChange = Convert.ToInt32((mouseDownOnPanelPosition.X - e.X) * xScale);
                int yChange = -Convert.ToInt32((mouseDownOnPanelPosition.Y - e.Y) * yScale);
                // Shifts x only while xMin stays above zero. A drag that would go below zero
                // slides the window so that xMin is 0 and its width is kept.
                if (xMin + xChange > 0 && xMax + xChange < uint.MaxValue)
                {
                    xMin += xChange;
                    xMax += xChange;
                }
                else if (xMin + xChange < 0)
                {
                    xMax -= xMin;
                    xMin = 0;
                }
                if (yMin + yChange > 0 && yMax + yChange < uint.MaxValue)
                {
                    yMin += (uint)yChange;
                    yMax += (uint)yChange;
                }
                // Resets the anchor so that each move applies only the movement since the previous
                // event.
                mouseDownOnPanelPosition = e.Location;
                updateLabels();
            }
        }
        #region gettersSetters
        /// <summary>
        /// Pixel x index in screen space
        /// </summary>
        public int x
        {
            get { return ix; }
            // Replaces the whole title. The column is written as one character counted from 'A' at
            // ix 0, not as the constructor's multi-letter name.
            set { ix = value; Text = String.Format(" Pixel x={0},y={1} Pixel {2}{3}", ix, iy, Convert.ToChar(ix + 65), iy + 1); }
        }

        /// <summary>
        /// Pixel y index in screen space
        /// </summary>
        public int y
        {
            get { return iy; }
            set { iy = value; Text = String.Format(" Pixel x={0},y={1} Pixel {2}{3}", ix, iy, Convert.ToChar(ix + 65), iy + 1); }
        }
        #endregion
        #region designer

        private void label_yMax_TextChanged(object sender, EventArgs e)
        {

        }

        private void OscilloscopeView_Shown(object sender, EventArgs e)
        {
            // Refreshes the boxes and scroll bars once the form is visible.
            updateLabels();
        }

        private void label_xMax_TextChanged(object sender, EventArgs e)
        {

        }
        #region screenSetup


        /// <summary>
        /// Shows the axis controls and sets margins from their sizes. The margins are static, so
        /// the change applies to every window of this class.
        /// </summary>
        public void screenNorm()
        {
            label_xMax.Visible = true;
            label_xMin.Visible = true;
            label_yMax.Visible = true;
            label_yMin.Visible = true;
            vScrollBar.Visible = true;
            hScrollBar.Visible = true;
            leftGraphOffset = panelAxisLabel.Width + vScrollBar.Width;
            bottomGraphOffset = hScrollBar.Height + 1;
            setPanelSize();

        }
        /// <summary>
        /// Hides the axis controls and shrinks the margins so the panel takes almost the whole
        /// form.
        /// </summary>
        public void screenFull()
        {
            label_xMax.Visible = false;
            label_xMin.Visible = false;
            label_yMax.Visible = false;
            label_yMin.Visible = false;
            vScrollBar.Visible = false;
            hScrollBar.Visible = false;
            leftGraphOffset = 0;
            bottomGraphOffset = 1;
            setPanelSize();
        }
        #endregion screenSetup
        #region screenFunctions
        /// <summary>
        /// No check is made here. A value of zero makes the grid loop in panel1_Paint throw when it
        /// takes the remainder.
        /// </summary>
        public void setGridSpacing(int grid)
        {
            gridSpacing = grid;
        }

        public void setColours(Brush myLine, Pen myPen, Color myBackground)
        {
            lineColour = myLine;
            penColour = myPen;
            backColour = myBackground;
        }
        #endregion screenFucntions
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
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label_xMin = new System.Windows.Forms.TextBox();
            this.label_yMin = new System.Windows.Forms.TextBox();
            this.label_yMax = new System.Windows.Forms.TextBox();
            this.label_xMax = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fFTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new Jallatia.PanelDoubleBuffered();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.defaultButton = new System.Windows.Forms.Button();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.panelAxisLabel = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(177, 233);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Time (Samples)";
            // 
            // label_xMin
            // 
            this.label_xMin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_xMin.BackColor = System.Drawing.Color.White;
            this.label_xMin.Location = new System.Drawing.Point(43, 213);
            this.label_xMin.Name = "label_xMin";
            this.label_xMin.Size = new System.Drawing.Size(35, 20);
            this.label_xMin.TabIndex = 2;
            this.label_xMin.Text = "label1";
            this.label_xMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.label_xMin_KeyPress);
            this.label_xMin.Leave += new System.EventHandler(this.label_xMin_Leave);
            // 
            // label_yMin
            // 
            this.label_yMin.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label_yMin.BackColor = System.Drawing.Color.White;
            this.label_yMin.Location = new System.Drawing.Point(0, 190);
            this.label_yMin.Name = "label_yMin";
            this.label_yMin.Size = new System.Drawing.Size(45, 20);
            this.label_yMin.TabIndex = 3;
            this.label_yMin.Enter += new System.EventHandler(this.label_yMin_Enter);
            this.label_yMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.label_yMin_KeyPress);
            this.label_yMin.Leave += new System.EventHandler(this.label_yMin_Leave);
            // 
            // label_yMax
            // 
            this.label_yMax.BackColor = System.Drawing.Color.White;
            this.label_yMax.Location = new System.Drawing.Point(0, 29);
            this.label_yMax.Name = "label_yMax";
            this.label_yMax.Size = new System.Drawing.Size(45, 20);
            this.label_yMax.TabIndex = 4;
            this.label_yMax.Text = "label1";
            this.label_yMax.TextChanged += new System.EventHandler(this.label_yMax_TextChanged);
            this.label_yMax.Enter += new System.EventHandler(this.label_yMax_Enter);
            this.label_yMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.label_yMax_KeyPress);
            this.label_yMax.Leave += new System.EventHandler(this.label_yMax_Leave);
            // 
            // label_xMax
            // 
            this.label_xMax.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label_xMax.BackColor = System.Drawing.Color.White;
            this.label_xMax.Location = new System.Drawing.Point(356, 213);
            this.label_xMax.Name = "label_xMax";
            this.label_xMax.Size = new System.Drawing.Size(42, 20);
            this.label_xMax.TabIndex = 5;
            this.label_xMax.Text = "label1";
            this.label_xMax.TextChanged += new System.EventHandler(this.label_xMax_TextChanged);
            this.label_xMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.label_xMax_KeyPress);
            this.label_xMax.Leave += new System.EventHandler(this.label_xMax_Leave);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pauseToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.fFTToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(448, 24);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.pauseToolStripMenuItem.Text = "Pause";
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.propertiesToolStripMenuItem.Text = "Properties";
            // 
            // fFTToolStripMenuItem
            // 
            this.fFTToolStripMenuItem.Name = "fFTToolStripMenuItem";
            this.fFTToolStripMenuItem.Size = new System.Drawing.Size(38, 20);
            this.fFTToolStripMenuItem.Text = "FFT";
            // 
            // panel1
            // 
            
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(94, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 99);
            this.panel1.TabIndex = 8;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseLeave += new System.EventHandler(this.panel1_MouseLeave);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Location = new System.Drawing.Point(22, 52);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(11, 140);
            this.vScrollBar.TabIndex = 9;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            this.vScrollBar.MouseEnter += new System.EventHandler(this.vScrollBar_MouseEnter);
            this.vScrollBar.MouseLeave += new System.EventHandler(this.vScrollBar_MouseLeave);
            // 
            // defaultButton
            // 
            this.defaultButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.defaultButton.Location = new System.Drawing.Point(0, 223);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(49, 25);
            this.defaultButton.TabIndex = 10;
            this.defaultButton.Text = "Default";
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Location = new System.Drawing.Point(87, 211);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(259, 18);
            this.hScrollBar.TabIndex = 11;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            this.hScrollBar.MouseEnter += new System.EventHandler(this.hScrollBar_MouseEnter);
            this.hScrollBar.MouseLeave += new System.EventHandler(this.hScrollBar_MouseLeave);
            // 
            // panelAxisLabel
            // 
            this.panelAxisLabel.Location = new System.Drawing.Point(1, 54);
            this.panelAxisLabel.Name = "panelAxisLabel";
            this.panelAxisLabel.Size = new System.Drawing.Size(23, 125);
            this.panelAxisLabel.TabIndex = 12;
            // 
            // OscilloscopeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(448, 251);
            this.Controls.Add(this.panelAxisLabel);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.defaultButton);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_xMax);
            this.Controls.Add(this.label_yMax);
            this.Controls.Add(this.label_yMin);
            this.Controls.Add(this.label_xMin);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimizeBox = false;
            this.Name = "OscilloscopeView";
            this.Text = "OscilloscopeView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OsciliscopeView_FormClosing);
            this.Shown += new System.EventHandler(this.OscilloscopeView_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OsciliscopeView_Paint);
            this.Resize += new System.EventHandler(this.OsciliscopeView_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
        
        /// <summary>
        /// Pixel margins between the form edges and the plot panel, read by setPanelSize. Because
        /// they are static, screenNorm and screenFull change them for all instances.
        /// </summary>
        static private int topGraphOffset = 29;
        static private int bottomGraphOffset = 76;
        static private int leftGraphOffset = 44;
        static private int rightGraphOffset = 40;
    }

}
