/*
 * Plots a running trace of 16-bit samples taken from one cell (ix, iy) of each two-dimensional
 * frame passed to update, holding them in the cyclic buffer dataRef. The visible range (xMin,
 * xMax, yMin, yMax), grid spacing and drawing flags live on the OscilloscopeViewProperties form,
 * which every handler reads and writes directly. Scroll bars, the range text boxes, mouse drags
 * and the Default menu item change those fields and then call updateLabels, which writes them back
 * into the text boxes and scroll bars and grows the buffer to fit xMax. Timer ticks repaint
 * panel1, whose Paint handler maps grid lines, optional bands set by Plot_WUP and each sample
 * through convertToWindowCordinates while holding a lock on dataRef. Double-clicking the plot
 * opens another view of the same cell that receives every frame this window receives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Jallatia
{
    public class OscilloscopeWindow : Form
    {
        IContainer components;
        VScrollBar vScrollBar;
        protected PanelDoubleBuffered panel1;
        TextBox label_yMax;
        TextBox label_yMin;
        HScrollBar hScrollBar;
        Timer timer1;
        TextBox label_xMin;
        TextBox label_xMax;
        Label label1;
        Panel panelAxisLabel;
        ToolStripMenuItem propertiesToolStripMenuItem;
        ToolStripMenuItem defaultToolStripMenuItem;
        ToolStripSeparator toolStripSeparator1;
        ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Delegate wrapping update, created in constructorInit; subscribing it to a frame source
        /// is how samples reach this window.
        /// </summary>
        public DataArrivedEvent updateEvent;
        // The floating views opened by double-clicking get every frame this window gets.
        DataArrivedEvent floatingViewEvent;
        /// <summary>
        /// These offsets are static, so screenNorm or screenFull on one window changes the margins
        /// every other window uses on its next setPanelSize.
        /// </summary>
        static int topGraphOffset = 0;
        static int bottomGraphOffset = 30;
        static int leftGraphOffset = 30;
        static int rightGraphOffset = 3;
        Brush lineColour = System.Drawing.Brushes.Red;
        Pen penColour = System.Drawing.Pens.Red;
        Color backColour = System.Drawing.Color.White;
        int ix = 0;
        int iy = 0;
        bool paused = false;
        bool vScrollBarHasMouse = false;
        bool hScrollBarHasMouse = false;
        bool closed = false;
        /// <summary>
        /// Starts with room for 400 samples; updateLabels and label_xMax_Leave grow it when xMax
        /// exceeds its size, and the array constructor replaces it.
        /// </summary>
        public CyclicBufferShort dataRef = new CyclicBufferShort(400);
        public OscilloscopeViewProperties propertiesForm;
        /// <summary>
        /// Drag state: set on mouse down, cleared on mouse up or leave, and the stored position is
        /// moved on each drag step.
        /// </summary>
        bool mouseDownOnPannel = false;
        Point mouseDownOnPanelPosition;
        /// <summary>
        /// Set by Plot_WUP; until then panel1_Paint draws no bands or marker lines.
        /// </summary>
        bool WUP_To_Plot = false;
        int ScaledUHT_val, ScaledULT_val, ScaledLHT_val, ScaledLLT_val, ScaledWT_val;



        /// <summary>
        /// Builds a column name from x: x=0 gives "A", x=25 gives "Z", and x=26 gives 26%26=0 →
        /// "A", then 26/26-1=0 → another "A", so "AA"; x=27 gives "AB". The row shown is y+1.
        /// </summary>
        public OscilloscopeWindow(int x, int y)
        {
            InitializeComponent();
            string column = "";
            int columnNumber = x;
            while (true)
            {
                column = Convert.ToChar(65 + (columnNumber % 26)) + column;
                if (columnNumber < 26)
                    break;
                else
                    columnNumber = (columnNumber / 26) - 1;
            }
            Text +=  String.Format(" Pixel x={0},y={1} Pixel {2}{3}", x, y, column, y + 1);
            ix = x;
            iy = y;
            constructorInit();
        }

        /// <summary>
        /// constructorInit runs first against the default 400-slot buffer, then dataRef is replaced
        /// by one built from data; ix and iy stay 0.
        /// </summary>
        public OscilloscopeWindow(double[] data, string title)
        {
            InitializeComponent();
            Text = title;
            constructorInit();
            dataRef = new CyclicBufferShort(data);
    
        }
        /// <summary>
        /// propertiesForm must be created before updateLabels, screenNorm and setPanelSize, because
        /// all three read its range fields. The vertical scroll range matches the short range of
        /// the samples, while the horizontal range stops at 4095.
        /// </summary>
        void constructorInit()
        {
            vScrollBar.Width = 19;
            vScrollBar.Minimum = -32768;
            vScrollBar.Maximum = 32767;
            vScrollBar.Left = 25;
            vScrollBar.Top = 21;
            vScrollBar.SmallChange = 10;
            vScrollBar.LargeChange = 1000;

            hScrollBar.SmallChange = 5;
            hScrollBar.LargeChange = 50;
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = 4095;
            this.MouseWheel += OsciliscopeView_MouseWheel;

            propertiesForm = new OscilloscopeViewProperties(this);
            propertiesForm.gridSpacing = 6000;
            updateLabels();
            screenNorm();
            setPanelSize();
            updateEvent = new DataArrivedEvent(update);
            label_yMin.Left = 0;
            ToolTip t = new ToolTip();
            t.SetToolTip(vScrollBar, "Use the mouse wheel to zoom when over the scroll bar");
            t.SetToolTip(hScrollBar, "Use the mouse wheel to zoom when over the scroll bar");
        }
        /// <summary>
        /// Swaps the form whose range every handler reads, then refreshes the text boxes and scroll
        /// bars from it.
        /// </summary>
        public void setPropertysPage(OscilloscopeViewProperties newForm)
        {
            propertiesForm = newForm;
            
            updateLabels();
        }
       /// <summary>
       /// Sets the interval of the timer whose ticks repaint the plot.
       /// </summary>
       public void setRefreshRate(int milliseconds)
        {
            timer1.Interval = milliseconds;
        }
        private void OsciliscopeView_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Draws the y-axis text into panelAxisLabel, centred and rotated 270 degrees so it reads
        /// bottom to top; nothing is drawn when the text is empty.
        /// </summary>
        private void OsciliscopeView_Paint(object sender, PaintEventArgs e)
        {
            label1.Text = propertiesForm.xAxisText;

            if (propertiesForm.yAxisText != "")
            {
                Graphics g = panelAxisLabel.CreateGraphics();

                g.FillRectangle(Brushes.White, 0, 0, panelAxisLabel.Width, panelAxisLabel.Height);
                Font font = new Font("Arial", 8);
                SolidBrush drawBrush = new SolidBrush(System.Drawing.Color.Black);
                float x = 0;
                float y = -5;
                StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Center;
                g.TranslateTransform(panelAxisLabel.Width / 2, panelAxisLabel.Height / 2);
                g.RotateTransform(270);
                g.DrawString(propertiesForm.yAxisText, font, drawBrush, x, y, drawFormat);
                g.Dispose();


            }
        }
        /// <summary>
        /// Setting closed makes update stop adding samples. The properties form is closed inside
        /// the dataRef lock, so this cannot run while panel1_Paint is reading the buffer.
        /// </summary>
        private void OsciliscopeView_FormClosing(object sender, FormClosingEventArgs e)
        {
           
            closed = true;
            lock (dataRef){
                propertiesForm.Close();
                }
        }

        private void OsciliscopeView_Resize(object sender, EventArgs e)
        {
           
            setPanelSize();
        }
        /// <summary>
        /// Reuses the one properties form: an already visible form is brought forward instead of
        /// being shown again.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {

            propertiesForm.Text = Text + " Properties";
            if (propertiesForm.Visible)
            {
                propertiesForm.BringToFront();
            }
            else
            {
                propertiesForm.Show();
            }

        }
        /// <summary>
        /// Pausing only stops samples being added here; update still forwards frames to floating
        /// views.
        /// </summary>
        public void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            paused = !paused;

        }


        /// <summary>
        /// A power of two has a single set bit, so value &amp; (value-1) clears it to zero: 8 &amp;
        /// 7 = 0 gives true, 6 &amp; 5 = 4 gives false. The value &gt; 0 test rules out 0.
        /// </summary>
        private bool isPowerOf2(int value)
        {
            return (value & (value - 1)) == 0 && value > 0;
        }

        /// <summary>
        /// Decrementing and then smearing the top set bit into every lower bit gives all ones below
        /// it, and adding one gives the next power: 5 → 4 → 0b111 → 8, while 8 → 7 → 7 → 8 stays 8.
        /// Zero is rejected with an exception.
        /// </summary>
        private uint roundUpToNextPowerOfTwo(uint x)
        {
            if (x == 0)
                throw new System.Exception("power of 2 only accepts 32 but uint");
            --x;
            x |= x >> 1;
            x |= x >> 2;
            x |= x >> 4;
            x |= x >> 8;
            x |= x >> 16;
            return x + 1;
        }


        /// <summary>
        /// Shifts both ends by the same amount, so the visible height is unchanged unless a clamp
        /// hits: with old 0 and new -100 the difference is 100, and -1000..1000 becomes -900..1100.
        /// A clamp moves only one end, so it narrows the range.
        /// </summary>
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            int differnce = e.OldValue - e.NewValue;
            propertiesForm.yMin += differnce;
            propertiesForm.yMax += differnce;
            if (propertiesForm.yMax > vScrollBar.Maximum)
            {
                propertiesForm.yMax = vScrollBar.Maximum;
            }
            if (propertiesForm.yMin < vScrollBar.Minimum)
            {
                propertiesForm.yMin = vScrollBar.Minimum;

            }
            updateLabels();

        }
        /// <summary>
        /// The two has-mouse flags are set and cleared by the scroll bars' MouseEnter and
        /// MouseLeave handlers.
        /// </summary>
        private void vScrollBar_MouseEnter(object sender, EventArgs e)
        {
            vScrollBarHasMouse = true;

        }

        private void vScrollBar_MouseLeave(object sender, EventArgs e)
        {
            vScrollBarHasMouse = false;

        }
        /// <summary>
        /// Refresh forces panel1 to repaint now, so the timer interval sets the frame rate.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            panel1.Refresh();
        }

        /// <summary>
        /// All drawing errors are swallowed, so a failed frame is left partly drawn and the next
        /// tick tries again.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.Clear(backColour);
                if (propertiesForm.drawGrid)
                {
                    // Steps one unit at a time until py lands on a multiple of gridSpacing, then
                    // skips ahead by gridSpacing-1 so the loop's increment lands on the next
                    // multiple. For example, with range -1000..13000 and spacing 6000, lines are
                    // drawn at 0, 6000 and 12000.
                    for (int py = propertiesForm.yMin + 1; py < propertiesForm.yMax; py++)
                    {

                        if ((py % propertiesForm.gridSpacing) == 0)
                        {
                            int pixelPosition = convertToWindowCordinates(0, (short)py).Y;
                            Pen lineColor;
                            // The zero line is black so it stands out from the grey grid.
                            if (py == 0)
                            {
                                lineColor = Pens.Black;
                            }
                            else
                            {
                                lineColor = Pens.Gray;
                            }
                            if (propertiesForm.drawGrid)
                            {
                                e.Graphics.DrawLine(lineColor, 0, pixelPosition, Width, pixelPosition);
                            }
                            py += propertiesForm.gridSpacing - 1;

                            // The bands and marker lines are drawn inside the grid loop, so they
                            // appear only when the grid is on and a grid line is in range, and
                            // they are painted again for each grid line drawn.
                            if (WUP_To_Plot)
                            {
                                int ptsUHT = convertToWindowCordinates(0,(short) ScaledUHT_val).Y;
                                int ptsULT = convertToWindowCordinates(0, (short)ScaledULT_val).Y;

                                int ptsLHT = convertToWindowCordinates(0, (short)ScaledLHT_val).Y;
                                int ptsLLT = convertToWindowCordinates(0, (short)ScaledLLT_val).Y;
                                
                                
                                // The two vertical markers sit ScaledWT_val/2 samples either side
                                // of the middle of the x range, read back from the text boxes.
                                // Text that fails to parse throws and ends the frame.
                                int ptsWT1 = convertToWindowCordinates((Convert.ToInt32(label_xMax.Text) + Convert.ToInt32(label_xMin.Text)) / 2 - ScaledWT_val / 2, 0).X;
                                int ptsWT2 = convertToWindowCordinates((Convert.ToInt32(label_xMax.Text) + Convert.ToInt32(label_xMin.Text)) / 2 + ScaledWT_val / 2, 0).X;


                                Pen penLine = new Pen(Brushes.DodgerBlue);
                                penLine.Width = 1;
                                // Alpha 5 makes the upper (red) and lower (green) bands almost
                                // transparent, so the trace stays visible through them.
                                Color colorU = Color.FromArgb(5, 255, 1, 1);
                                SolidBrush brushU = new SolidBrush(colorU);
                                Color colorL = Color.FromArgb(5, 1, 255, 1);
                                SolidBrush brushL = new SolidBrush(colorL);

                                PointF pointA = new System.Drawing.PointF(0, ptsUHT);
                                PointF pointB = new System.Drawing.PointF(Width, ptsUHT);
                                PointF pointC = new System.Drawing.PointF(Width, ptsULT);
                                PointF pointD = new System.Drawing.PointF(0, ptsULT);
                                PointF[] ptsU = { pointA, pointB, pointC, pointD };

                                PointF pointA1 = new System.Drawing.PointF(0, ptsLHT);
                                PointF pointB1 = new System.Drawing.PointF(Width, ptsLHT);
                                PointF pointC1 = new System.Drawing.PointF(Width, ptsLLT);
                                PointF pointD1 = new System.Drawing.PointF(0, ptsLLT);
                                PointF[] ptsL = { pointA1, pointB1, pointC1, pointD1 };

                                e.Graphics.FillPolygon(brushU, ptsU);
                                e.Graphics.FillPolygon(brushL, ptsL);
                                e.Graphics.DrawLine(penLine, ptsWT1, 0, ptsWT1, Height);
                                e.Graphics.DrawLine(penLine, ptsWT2, 0, ptsWT2, Height);
                                penLine.Dispose();
                                brushU.Dispose();
                                brushL.Dispose();
                            }
                        }


                    }

                }
                if (dataRef != null)
                {
                    lock (dataRef) // make sure the buffer is not changed by another thread
                    {
                        // An empty buffer leaves only the background and grid; returning inside
                        // the lock still releases it.
                        if (dataRef.getDataLength() < 1)
                        {
                            return;
                        }

                        // Sample index is the x value, so index i is placed (i - xMin) scaled
                        // pixels from the left, and indices below xMin fall at negative X.
                        Point lastPoint = convertToWindowCordinates(0, dataRef.getValue(0));
                        e.Graphics.FillEllipse(lineColour, lastPoint.X, lastPoint.Y, 3, 3);
                        for (int dataCount = 1; dataCount < dataRef.getDataLength(); dataCount++)
                        {
                            Point newPoint = convertToWindowCordinates(dataCount, dataRef.getValue(dataCount));
                            e.Graphics.FillEllipse(lineColour, newPoint.X - 2, newPoint.Y - 2, 3, 3);
                            // lastPoint moves only when lines are on; with lines off, each sample
                            // is just a dot.
                            if (propertiesForm.drawLines)
                            {
                                e.Graphics.DrawLine(penColour, newPoint, lastPoint);
                                lastPoint = newPoint;
                            }
                            // Samples past the right edge are not drawn further, which bounds the
                            // work when the buffer holds more than is visible.
                            if(newPoint.X > panel1.Width)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Accepts the text only if it parses as an Int16 and is above yMin; otherwise the text box
        /// is reset to the current yMax.
        /// </summary>
        private void label_yMax_Leave(object sender, EventArgs e)
        {

            ((TextBox)sender).BackColor = System.Drawing.Color.White;

            try
            {
                short val = Convert.ToInt16(label_yMax.Text);
                if (val > propertiesForm.yMin)
                {
                    propertiesForm.yMax = val;
                }
                else
                {
                    label_yMax.Text = propertiesForm.yMax.ToString();
                }
            }
            catch (Exception)
            {
                label_yMax.Text = propertiesForm.yMax.ToString();
            }


        }

        /// <summary>
        /// Grey marks a pending edit. Enter commits it through the Leave handler, which also turns
        /// the box white again.
        /// </summary>
        private void label_yMax_KeyPress(object sender, KeyPressEventArgs e)
        {

            ((TextBox)sender).BackColor = System.Drawing.Color.Gray;
            if (e.KeyChar == '\r')
            {
                label_yMax_Leave(sender, e);
            }

        }

        /// <summary>
        /// Accepts only an Int16 below yMax, then resyncs the labels and scroll bars; anything else
        /// restores the old yMin.
        /// </summary>
        private void label_yMin_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = System.Drawing.Color.White;
            try
            {
                short val = Convert.ToInt16(label_yMin.Text);
                if (val < propertiesForm.yMax)
                {
                    propertiesForm.yMin = val;
                    updateLabels();
                }
                else
                {
                    label_yMin.Text = propertiesForm.yMin.ToString();
                }
            }
            catch (Exception)
            {
                label_yMin.Text = propertiesForm.yMin.ToString();
            }
        }

        private void label_yMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((TextBox)sender).BackColor = System.Drawing.Color.Gray;
            if (e.KeyChar == '\r')
            {
                label_yMin_Leave(sender, e);
            }
        }

        private void label_yMax_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = System.Drawing.Color.Gray;

        }

        private void label_yMin_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = System.Drawing.Color.Gray;

        }

        /// <summary>
        /// Enter commits the edit through label_xMin_Leave, as the other range boxes do.
        /// </summary>
        private void label_xMin_KeyPress(object sender, KeyPressEventArgs e)
        {

            ((TextBox)sender).BackColor = System.Drawing.Color.Gray;
            if (e.KeyChar == '\r')
            {
                label_xMin_Leave(sender, e);
            }
        }

        /// <summary>
        /// xMin must be non-negative and below xMax; other values or unparsable text restore the
        /// previous value.
        /// </summary>
        private void label_xMin_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = System.Drawing.Color.White;
            try
            {
                short val = Convert.ToInt16(label_xMin.Text);
                if (val < propertiesForm.xMax&&val>=0)
                {
                    propertiesForm.xMin = val;
                    updateLabels();
                }
                else
                {
                    label_xMin.Text = propertiesForm.xMin.ToString();
                }
            }
            catch (Exception)
            {
                label_xMin.Text = propertiesForm.xMin.ToString();
            }
        }

        /// <summary>
        /// xMax must exceed xMin, be positive and stay below the horizontal scroll maximum of 4095.
        /// The buffer is grown first so the wider window can fill.
        /// </summary>
        private void label_xMax_Leave(object sender, EventArgs e)
        {

            ((TextBox)sender).BackColor = System.Drawing.Color.White;
            try
            {
                short val = Convert.ToInt16(label_xMax.Text);
                if (val > propertiesForm.xMin&&val>0&&val<hScrollBar.Maximum)
                {
                    propertiesForm.xMax = val;
                    if (dataRef.getBufferSize() < val)
                    {
                        dataRef.setBufferLength((int)val);
                    }
                    updateLabels();
                }
                else
                {
                    label_xMax.Text = propertiesForm.xMax.ToString();
                }
            }
            catch (Exception)
            {
                label_xMax.Text = propertiesForm.xMax.ToString();
            }
        }

        private void label_xMax_KeyPress(object sender, KeyPressEventArgs e)
        {

            ((TextBox)sender).BackColor = System.Drawing.Color.Gray;
            if (e.KeyChar == '\r')
            {
                label_xMax_Leave(sender, e);
            }
        }

        /// <summary>
        /// Restores the range saved as defaults, which adjustDefaults derives from the data.
        /// </summary>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            propertiesForm.xMax= propertiesForm.xMaxDefault;
            propertiesForm.xMin=propertiesForm.xMinDefault;
            propertiesForm.yMax = propertiesForm.yMaxDefault;
            propertiesForm.yMin = propertiesForm.yMinDefault;
            updateLabels();
        }

        /// <summary>
        /// x defaults to the whole buffer, and y defaults from 0 to 110% of the largest magnitude,
        /// capped at Int16.MaxValue. For a peak of 1000 this gives yMax 1100, and
        /// adjustGridSpacing(1100) returns 100.
        /// </summary>
        public void adjustDefaults()
        {
            propertiesForm.xMaxDefault = dataRef.getDataLength();
            propertiesForm.xMinDefault = 0;
            int y = (int)(dataRef.getMaxMagnitude() * 1.1);
            if(y>Int16.MaxValue)
            {
                propertiesForm.yMaxDefault= Int16.MaxValue;
            }
            else
            {
                propertiesForm.yMaxDefault = y;
            }
           
            propertiesForm.yMinDefault = 0;
            propertiesForm.gridSpacing = adjustGridSpacing(propertiesForm.yMaxDefault -propertiesForm.yMinDefault);
            propertiesForm.setDefaults();
        }

        /// <summary>
        /// Picks 1, 2 or 5 times the place value of the leading digit of fullScale/10. For example,
        /// 32767 → 3276 → 2000 because 3276 ≥ 2000 but &lt; 4000; 1100 → 110 → 100; an out-of-range
        /// fullScale becomes 3000 → 300 → 200. A tenth below 1 finds no digit and returns 1.
        /// </summary>
        int adjustGridSpacing(int fullScale)
        {
            try
            {
                if (fullScale <= 0 || fullScale > 65535)
                {
                    fullScale = 3000;
                }
                int gridSpacing = fullScale / 10;
                int mod = 1;

                for (int units = 1000; units >= 1; units /= 10)
                {
                    int remainder = gridSpacing % units;
                    int xmodMultiple = gridSpacing % (units * 10);

                    // The two remainders differ only when gridSpacing has a non-zero digit at this
                    // place; scanning from 1000 downward, that is its leading digit.
                    if (xmodMultiple != remainder)
                    {
                        mod = xmodMultiple - remainder;
                        if (gridSpacing >= (4 * units))
                        {
                            mod = 5 * units;
                        }
                        else if (gridSpacing >= (2 * units))
                        {
                            mod = 2 * units;
                        }
                        else
                        {
                            mod = 1 * units;
                        }

                        return mod;
                    }
                }
            }
            catch (Exception)
            {
            }
            return 1;
        }

        /// <summary>
        /// Moves xMin to the thumb position and shifts xMax by the same amount, keeping the width:
        /// 100..500 with a new value of 150 becomes 150..550.
        /// </summary>
        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {

            int differnce = e.NewValue - propertiesForm.xMin;
            propertiesForm.xMin = e.NewValue;
            propertiesForm.xMax += differnce;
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
        /// <summary>
        /// Frames must be short[,]; any other type throws and is ignored, and frames too small to
        /// contain (ix, iy) are skipped without reaching floating views.
        /// </summary>
        public void update(System.Array dta, DateTime time)
        {
            try
            {
                short[,] data = (short[,])dta;
                if (ix >= data.GetLength(0) || iy >= data.GetLength(1))
                {
                    return;
                }
                if (!paused && !closed)
                {
                        dataRef.add(data[ix, iy]);
                    
                }
                if (floatingViewEvent != null)
                {
                    floatingViewEvent(dta, time);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The vertical thumb is set to the middle of the y range, for example -1000..3000 → 1000,
        /// clamped to the bar's limits. hScrollBar.Value is not clamped, so an xMin past its
        /// maximum throws after the text boxes are already written, and the catch drops the error.
        /// </summary>
        public void updateLabels()
        {
            try
            {

                
                label_yMin.Text = propertiesForm.yMin.ToString();
                label_xMin.Text = propertiesForm.xMin.ToString();
                label_yMax.Text = propertiesForm.yMax.ToString();
                label_xMax.Text = propertiesForm.xMax.ToString();

                if (dataRef != null)
                {
                    if (dataRef.getBufferSize() < propertiesForm.xMax)
                    {
                        dataRef.setBufferLength(propertiesForm.xMax);
                    }
                }

                int scrollValue = propertiesForm.yMin + (propertiesForm.yMax - propertiesForm.yMin) / 2;

                if (scrollValue < vScrollBar.Minimum)
                {
                    scrollValue = vScrollBar.Minimum;
                }
                if (scrollValue > vScrollBar.Maximum)
                {
                    scrollValue = vScrollBar.Maximum;
                }

                vScrollBar.Value = scrollValue;
                hScrollBar.Value = propertiesForm.xMin;
                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The plot fills the form minus the static margins, and the scroll bars and range boxes
        /// are then placed around the plot's edges. This must run again whenever the form size or
        /// the margins change.
        /// </summary>
        void setPanelSize()
        {

            panel1.Top = topGraphOffset + 1;
            panel1.Left = leftGraphOffset + 2;
            panel1.Width = Width - (rightGraphOffset+leftGraphOffset + 2);
            panel1.Height = Height - (bottomGraphOffset +topGraphOffset + 2);
            
            vScrollBar.Height = panel1.Height - (label_yMax.Height + label_yMin.Height+2);
            vScrollBar.Top =  panel1.Top+label_yMax.Height;

            hScrollBar.Left =  panel1.Left+ label_xMin.Width+1;
            hScrollBar.Width = panel1.Width -( label_xMin.Width+label_yMax.Width);
            hScrollBar.Top =  panel1.Top+panel1.Height+2;



            label_yMin.Top = panel1.Height + panel1.Top - label_yMin.Height;
            label_yMin.Left = 0;

            label_xMax.Top = panel1.Height + panel1.Top + 2;
            label_xMax.Left = panel1.Left + panel1.Width - label_xMax.Width;

            label_xMin.Top = panel1.Height + panel1.Top + 2;
            label_xMin.Left =  panel1.Left;

            updateLabels();
        }

        /// <summary>
        /// Linear mapping with y flipped because screen y grows downward. With a panel 200 high and
        /// y range -1000..1000, y=0 gives 200 - 0.1*1000 = 100. If either range is zero the scale
        /// is infinite and Convert.ToInt32 throws, which the callers' catch blocks absorb.
        /// </summary>
        private Point convertToWindowCordinates(int x, short y)
        {
            float xRange = Convert.ToSingle(propertiesForm.xMax - propertiesForm.xMin);
            float yRange = Convert.ToSingle(propertiesForm.yMax - propertiesForm.yMin);
            float yTransform = panel1.Height / yRange;
            float xTransform = panel1.Width / xRange;
            Point returnPoint = new Point();

            returnPoint.X = Convert.ToInt32(xTransform * (x - propertiesForm.xMin));
            returnPoint.Y = panel1.Height - Convert.ToInt32(yTransform * (y - propertiesForm.yMin));

            return returnPoint;
        }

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

        /// <summary>
        /// Pixel movement is scaled to data units: with an x range of 400 over 200 pixels, a
        /// 10-pixel drag to the right gives dx=-20, showing earlier samples. dy is negated to undo
        /// the flipped screen axis.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDownOnPannel)
            {
                float xRange = Convert.ToSingle(propertiesForm.xMax - propertiesForm.xMin);
                float yRange = Convert.ToSingle(propertiesForm.yMax - propertiesForm.yMin);
                float yTransform = yRange / panel1.Height;
                float xTransform = xRange / panel1.Width;

                int dx = Convert.ToInt32((mouseDownOnPanelPosition.X-e.X) * xTransform);
                int dy = -Convert.ToInt32((mouseDownOnPanelPosition.Y- e.Y) * yTransform);

                // A move that would take xMin below zero instead snaps xMin to 0 and keeps the
                // width. The y range moves only if both ends stay strictly inside the Int16
                // limits.
                if (propertiesForm.xMin +dx> 0 && (propertiesForm.xMax + dx) < Int16.MaxValue)
                {
                    propertiesForm.xMin+=dx;
                    propertiesForm.xMax += dx;

                }
                else if (propertiesForm.xMin + dx <0)
                {
                    propertiesForm.xMax -=  propertiesForm.xMin;
                    propertiesForm.xMin =0;
                }
                if ((propertiesForm.yMin + dy )> Int16.MinValue && (propertiesForm.yMax + dy) < Int16.MaxValue)
                {
                    propertiesForm.yMin += dy;
                    propertiesForm.yMax += dy;
                }
               
       
                // Resetting the anchor makes each move event apply only the movement since the
                // previous event.
                mouseDownOnPanelPosition = e.Location;
                updateLabels();
                    
            }
        }

        /// <summary>
        /// The setter builds the column as a single character, 'A' + ix (x=2 gives C), not the
        /// multi-letter name made in the constructor.
        /// </summary>
        public int x
        {
            get
            {
                return ix;
            }
            set
            {
                ix = value;

                Text = String.Format(" Pixel x={0},y={1} Pixel {2}{3}", ix, iy, Convert.ToChar(ix + 65), iy + 1);
            }
        }
        public int y
        {
            get
            {
                return iy;
            }
            set
            {
                iy = value;

                Text = String.Format(" Pixel x={0},y={1} Pixel {2}{3}", ix, iy, Convert.ToChar(ix + 65), iy + 1);
            }
        }




        private void label_yMax_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The form is resized before it is shown, so the labels are written again here.
        /// </summary>
        private void OscilloscopeView_Shown(object sender, EventArgs e)
        {
            updateLabels();
        }

      
        private void defaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            propertiesForm.xMax = propertiesForm.xMaxDefault;
            propertiesForm.xMin = propertiesForm.xMinDefault;
            propertiesForm.yMax = propertiesForm.yMaxDefault;
            propertiesForm.yMin = propertiesForm.yMinDefault;
            updateLabels();
        }

        /// <summary>
        /// The new view is chained to this window's frames through floatingViewEvent, so it gets
        /// data only while this window's update is being called. After it closes, its closed flag
        /// stops it from adding samples.
        /// </summary>
        private void panel1_DoubleClick(object sender, EventArgs e)
        {
            OscilloscopeView os2 = new OscilloscopeView(ix,iy);
            os2.Show();
            floatingViewEvent += os2.updateEvent;
        }

        /// <summary>
        /// Shows the axis controls and sets the shared margins from the axis-label and scroll-bar
        /// sizes before laying out again.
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
        /// Hides every axis control and drops the margins so the plot takes nearly the whole form.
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

        public void setGridSpacing(int grid)
        {
            propertiesForm.gridSpacing = grid;
        }

        /// <summary>
        /// The brush fills the sample dots and the pen draws the lines joining them.
        /// </summary>
        public void setColours(Brush myLine, Pen myPen, Color myBackground)
        {
            lineColour = myLine;
            penColour = myPen;
            backColour = myBackground;
        }

        /// <summary>
        /// Scales the four band levels by 128 and shifts them down by 16384, so 128 → 0 and 255 →
        /// 16256; they are cast to short when drawn. The marker width is kept in samples without
        /// scaling.
        /// </summary>
        public void Plot_WUP(int UHT_val, int ULT_val, int LHT_val, int LLT_val, int WT_val)
        {
   
            ScaledUHT_val = (UHT_val << 7) - 16384;
            ScaledULT_val = (ULT_val << 7) - 16384;
            ScaledLHT_val = (LHT_val << 7) - 16384;
            ScaledLLT_val = (LLT_val << 7) - 16384;
            ScaledWT_val = WT_val;
            WUP_To_Plot = true;

        }

        /// <summary>
        /// Disposes the timer and context menu held in components, along with the form.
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
        /// Creates the controls and wires every handler used above. The timer is enabled here, so
        /// repainting starts as soon as the form exists.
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
            this.panel1 = new Jallatia.PanelDoubleBuffered();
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
            // OscilloscopeWindow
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
    }
}
