using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallatia
{
    /// <summary>
    /// This class can be used to view data from INPUT device that has the data interface type. The form contains 
    /// Controls that allow the zoom and pan functions to allow data to be view easily.
    ///
    /// Users can also be defined plot colour and background colour as well as setting a grid on the 
    /// background of the graph for easy reference in the preview mode.
    /// 
    /// THIS CONSTRUCTOR IS FOR USE WITH DATA INTERFACE THAT CONTAIN A 3D MATRIX AND CAN SHOW THE DATA for X, Y, TIME
    /// The X and Y point will pull the data along the TIME axis
    /// </summary>
    public partial class OscilloscopeMultiView : Form
    {

        //default offsets
        private static int topGraphOffset = 0;
        /// <summary>
        /// These offsets are static, so screenFull or screenNorm in one window changes the layout
        /// every other instance gets on its next setPanelSize.
        /// </summary>
        private static int bottomGraphOffset = 30;
        private static int leftGraphOffset = 30;
        private static int rightGraphOffset = 3;

        //interface to capture new data
        public DataArrivedEvent updateEvent;

        //user for redraw
        private Brush lineColour;
        private Pen penColour;
        private Color backColour;

        //used for automatic scrol bar set
        private int ix, iy; //the pixel to work with and the time of each bit of data that arrives

        //used to controll the pause controll
        private bool paused;

        //has the mouse over the Vscrool bar, so can use scroll to zoom
        private bool vScrollBarHasMouse;
        private bool hScrollBarHasMouse;

        private bool closed = false;

        public CyclicBufferShort dataRef0 = new CyclicBufferShort(400);
        public CyclicBufferShort dataRef1 = new CyclicBufferShort(400);
        public CyclicBufferShort dataRef2 = new CyclicBufferShort(400);
        public CyclicBufferShort dataRef3 = new CyclicBufferShort(400);
        public CyclicBufferShort dataRef4 = new CyclicBufferShort(400);

        //remebers the scroll properties used for each axis
        public OscilloscopeViewProperties propertiesForm;

        /// <summary>
        /// Constructory for use when the pixel X and Y values are good enough
        /// </summary>
        /// <param name="x">X pixel</param>
        /// <param name="y">Y pixel</param>
        public OscilloscopeMultiView(int x, int y)
        {
            InitializeComponent();
            string channel = "";
            int chan = x;
            do
            {
                // Names the column like a spreadsheet, in bijective base 26: x=0 gives "A", x=25
                // "Z", x=26 "AA", x=27 "AB". The decrement after dividing is what makes 26 map to
                // "AA" rather than "BA".
                channel = Convert.ToChar(65 + (chan % 26)) + channel;
                if (chan < 26)
                    break;
                chan /= 26;
                chan--;
            } while(true);
            Text += String.Format(" Pixel x={0},y={1} Pixel {2}{3}", x, y, channel, y + 1);
            ix = x;
            iy = y;
            constructorInit();
        }

        /// <summary>
        /// Constructor for showing a given data series with the given title
        /// </summary>
        public OscilloscopeMultiView(double[] data, string title)
        {
            InitializeComponent();
            Text = title;
            constructorInit();
            // The supplied series replaces the 400-sample buffer only after constructorInit, so
            // the buffer growth done by updateLabels there acts on the replaced buffer.
            dataRef0 = new CyclicBufferShort(data); //the referance to append raw data to
        }


        /// <summary>
        /// the common code to call from the constructuer
        /// </summary>
        private void constructorInit()
        {
            lineColour = Brushes.Red;
            penColour = Pens.Red;
            backColour = Color.White;
            vScrollBar.Width = 19;
            // This range matches Int16, the sample type, so every y limit maps onto the bar.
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

            this.MouseWheel += new MouseEventHandler(OsciliscopeView_MouseWheel);

            propertiesForm = new OscilloscopeViewProperties(this);
            propertiesForm.gridSpacing = 6000;

            updateLabels();
            screenNorm();

            setPanelSize();

            //fast way so the compiler type checks the function to the event delegate
            updateEvent = new DataArrivedEvent(update);
            label_yMin.Left = 0;

            //embed a tool tip so users know to use the scroll wheel
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(vScrollBar, "Use the mouse wheel to zoom when over the scroll bar");
            toolTip1.SetToolTip(hScrollBar, "Use the mouse wheel to zoom when over the scroll bar");
        }

        public void setPropertysPage(OscilloscopeViewProperties newForm)
        {
            propertiesForm = newForm;
            updateLabels();//make sure that labes are updated to reflect new page
        }

        /// <summary>
        /// sets the interval of the redraw timer
        /// </summary>
        public void setRefreshRate(int milliseconds)
        {
            this.timer1.Interval = milliseconds;
        }

        /// <summary>
        /// USed to alow the mouse wheel to auto zoom when first added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OsciliscopeView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (vScrollBarHasMouse)
            {
                // Narrowing is allowed only while the range is wider than one; widening (positive
                // Delta) is always allowed. One wheel notch is usually 120, so -1000..1000 becomes
                // -1120..1120 going forward, or -880..880 going back.
                if ((propertiesForm.yMax - 1 > propertiesForm.yMin) || (e.Delta > 0))
                {
                    //checked to make sure when above undo it cant be done again until acceptable
                    propertiesForm.yMax += e.Delta;//enlarge from top
                    propertiesForm.yMin -= e.Delta;//enlarge from bottom

                    // Keeps a span of at least one so the drawing scale never divides by zero.
                    if (propertiesForm.yMax - 1 <= propertiesForm.yMin)
                        propertiesForm.yMax = propertiesForm.yMin + 1;

                    if (propertiesForm.yMax > 32767)
                        propertiesForm.yMax = 32767;

                    if (propertiesForm.yMin < -32768)
                        propertiesForm.yMin = -32768;

                    //check for out of range
                    updateLabels();
                }
            }
            if (hScrollBarHasMouse)
            {
                // The step is accepted only if xMax stays above zero, that is xMax + Delta > 0.
                if (-e.Delta < propertiesForm.xMax)
                {
                    //needed to stop from changing when taking limits
                    propertiesForm.xMax += e.Delta;
                }
                updateLabels();
            }
        }

        /// <summary>
        /// for name on  Y axis.
        /// </summary>
        private void OsciliscopeView_Paint(object sender, PaintEventArgs e)
        {
            label1.Text = propertiesForm.xAxisText;

            //put text on Y axis
            if (propertiesForm.yAxisText != "")
            {
                Graphics g2 = panelAxisLabel.CreateGraphics();
                g2.FillRectangle(Brushes.White, 0, 0, panelAxisLabel.Width, panelAxisLabel.Height);
                Font drawFont = new Font("Arial", 8);
                SolidBrush drawBrush = new SolidBrush(Color.Black);
                float x = 0.0F;
                float y = -5.0F;
                StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Center;
                // Moving the origin to the panel centre before rotating 270 degrees makes the text
                // read bottom to top, centred on the panel.
                g2.TranslateTransform(panelAxisLabel.Width / 2, panelAxisLabel.Height / 2);
                g2.RotateTransform(270);
                g2.DrawString(propertiesForm.yAxisText, drawFont, drawBrush, x, y, drawFormat);
                g2.Dispose();
            }


        }

        private void OsciliscopeView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // closed is set first so update stops appending. The lock is the one panel1_Paint
            // holds while reading the buffer, so the properties form is closed between frames.
            closed = true;
            lock (dataRef0)
            {
                //make sure the form is not made visiable again

                propertiesForm.Close();
            }
        }

        private void OsciliscopeView_Resize(object sender, EventArgs e)
        {
            setPanelSize();
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //make sure we know what our own text is for multi screen handling
            propertiesForm.Text = this.Text + " Properties";
            // The same properties form is reused and shown non-modal, so both windows stay usable.
            // The title is refreshed each time because the x and y setters can change this
            // window's Text.
            if (propertiesForm.Visible)
                propertiesForm.BringToFront();
            else
                propertiesForm.Show();//this a none modal screen.
        }

        public void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            paused = !paused;
        }


        /// <summary>
        /// Used by below code, this uses AND to do the work: a power of two
        /// has no bits in common with the value one below it
        /// </summary>
        private bool isPowerOf2(int value)
        {
            // Zero passes the AND test, since 0 & -1 is 0, so the value > 0 check is what excludes
            // it.
            return ((value & (value - 1)) == 0 && value > 0);
        }

        private uint roundUpToNextPowerOfTwo(uint x)
        {
            // Zero has no power of two above it and would wrap on x--, so it is rejected. For
            // example, 5 becomes 4 (binary 100), the shifts fill the lower bits to 111 = 7, and
            // the increment gives 8; an exact power such as 8 stays 8. Inputs above 2^31 wrap to 0
            // on the final increment.
            if (x == 0)
                throw new Exception("power of 2 only accepts 32 but uint");
            x--;
            x |= x >> 1; // handle  2 bit numbers
            x |= x >> 2; // handle  4 bit numbers
            x |= x >> 4; // handle  8 bit numbers
            x |= x >> 8; // handle 16 bit numbers
            x |= x >> 16; // handle 32 bit numbers
            x++;
            return x;
        }

        //used for the inputs that update the labels
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The bar's value grows downward while data values grow upward, so Old - New shifts
            // the window up when the thumb moves up. Both limits move by the same amount, so the
            // span is kept unless a clamp below trims one end.
            int delta = e.OldValue - e.NewValue;
            propertiesForm.yMin += delta;//enlarge from bottom
            propertiesForm.yMax += delta;//enlarge from bottom

            //prevent from losing range limits
            if (propertiesForm.yMax > vScrollBar.Maximum)
                propertiesForm.yMax = (short)vScrollBar.Maximum;

            if (propertiesForm.yMin < vScrollBar.Minimum)
                propertiesForm.yMin = (short)vScrollBar.Minimum;

            //check for out of range
            updateLabels();
        }

        private void vScrollBar_MouseEnter(object sender, EventArgs e)
        {
            vScrollBarHasMouse = true;
        }

        private void vScrollBar_MouseLeave(object sender, EventArgs e)
        {
            vScrollBarHasMouse = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Refresh repaints panel1 at once on each tick, so the redraw rate is the interval set
            // by setRefreshRate.
            panel1.Refresh();
            return;
        }

        /// <summary>
        /// This function draws the data avialable in each dataOut if it exist
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Any exception ends the frame quietly and leaves whatever was already drawn.
            try
            {

                e.Graphics.Clear(backColour);
                if (propertiesForm.drawGrid)
                {
                    //creates spaced X lines
                    for (int x = propertiesForm.yMin + 1; x < propertiesForm.yMax; x++)
                    {
                        if (x % propertiesForm.gridSpacing == 0)
                        {
                            int lineY = convertToWindowCordinates(0, (Int16)x).Y;
                            Pen myPen;
                            if (x == 0)
                                myPen = Pens.Black; //should xan be set to the zero line
                            else
                                myPen = Pens.Gray;

                            if (propertiesForm.drawGrid)
                                e.Graphics.DrawLine(myPen, 0, lineY, this.Width, lineY);
                            // After the first multiple is found, x advances by gridSpacing (this
                            // step plus the loop's x++), so later tests land on multiples
                            // directly. With yMin -1000, yMax 1000 and spacing 500, lines are
                            // drawn at -500, 0 (black) and 500. gridSpacing must be positive: zero
                            // makes the % throw, and the catch ends the frame after the Clear.
                            x += propertiesForm.gridSpacing - 1;
                        }
                    }
                }

                Point points;

                if (dataRef0 != null)
                {
                    lock (dataRef0)
                    {
                        // Returning here still releases the lock. An empty buffer leaves only the
                        // background and grid.
                        if (dataRef0.getDataLength() < 1)//-1 to allow for one delay when adding
                            return;

                        points = convertToWindowCordinates(0, dataRef0.getValue(0));

                        e.Graphics.FillEllipse(lineColour, points.X, points.Y, 3, 3);

                        int i;
                        // Samples are placed from index 0 on the time axis, and drawing stops at
                        // the first point past the right edge. Points before xMin get negative X
                        // and are clipped.
                        for (i = 1; i < dataRef0.getDataLength(); i++)
                        {
                            Point newPoints = convertToWindowCordinates(i, dataRef0.getValue(i));

                            //draw the lines
                            e.Graphics.FillEllipse(lineColour, newPoints.X - 2, newPoints.Y - 2, 3, 3);

                            if (propertiesForm.drawLines)
                            {
                                e.Graphics.DrawLine(penColour, newPoints, points);
                                points = newPoints;
                            }

                            if (newPoints.X > panel1.Width)
                                break;//if the current point is outside the pannel stop rendering
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void label_yMax_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            try
            {
                // Convert.ToInt16 throws on text that is not a number or lies outside
                // -32768..32767; the catch puts back the current limit.
                Int16 temp = Convert.ToInt16(label_yMax.Text);

                //make sure max is greater than min
                if (temp > propertiesForm.yMin)
                    propertiesForm.yMax = temp;
                else
                    label_yMax.Text = propertiesForm.yMax.ToString();
            }
            catch (Exception)
            {
                label_yMax.Text = propertiesForm.yMax.ToString();
            }
        }

        /// <summary>
        /// Gray marks an edit that is not committed yet. Enter commits through the Leave handler,
        /// which turns the box white again.
        /// </summary>
        private void label_yMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
            if (e.KeyChar == '\r')//check for enter
                label_yMax_Leave(sender, e);//pass of work
        }

        private void label_yMin_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            try
            {
                Int16 temp = Convert.ToInt16(label_yMin.Text);
                if (temp < propertiesForm.yMax)
                {
                    propertiesForm.yMin = temp;
                    this.updateLabels();
                }
                else
                    label_yMin.Text = propertiesForm.yMin.ToString();
            }
            catch (Exception)
            {
                label_yMin.Text = propertiesForm.yMin.ToString();
            }
        }

        private void label_yMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
            if (e.KeyChar == '\r')//check for enter
                label_yMin_Leave(sender, e);//pass of work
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
            if (e.KeyChar == '\r')//check for enter
                label_xMin_Leave(sender, e);//pass of work
        }

        /// <summary>
        /// Used to acactly all key presses so the user can see changes in realtime.
        /// </summary>
        private void label_xMin_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            try
            {
                Int16 temp = Convert.ToInt16(label_xMin.Text);

                //allow it to be ont less than the 0 mark, but this will display the bottom value
                if (temp < propertiesForm.xMax && temp >= 0)
                {
                    propertiesForm.xMin = temp;
                    this.updateLabels();
                }
                else
                    label_xMin.Text = propertiesForm.xMin.ToString();
            }
            catch (Exception)
            {
                label_xMin.Text = propertiesForm.xMin.ToString();
            }
        }

        private void label_xMax_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            try
            {
                Int16 temp = Convert.ToInt16(label_xMax.Text);

                //make sure max is greater than min
                if (temp > propertiesForm.xMin && temp > 0 && temp < hScrollBar.Maximum)
                {
                    propertiesForm.xMax = temp;
                    // Growing the buffer keeps enough samples to fill the new window. The upper
                    // limit of 4095 comes from the horizontal bar's Maximum.
                    if (dataRef0.getBufferSize() < temp)
                        dataRef0.setBufferLength((Int32)temp);//make sure the data is available that is to be viewed on screen
                    updateLabels();
                }
                else
                    label_xMax.Text = propertiesForm.xMax.ToString();
            }
            catch (Exception)
            {
                label_xMax.Text = propertiesForm.xMax.ToString();
            }
        }

        private void label_xMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((TextBox)sender).BackColor = Color.Gray;
            if (e.KeyChar == '\r')//check for enter
                label_xMax_Leave(sender, e);//pass of work
        }

        /// <summary>
        /// sets the defaults from the last auto calculation done on the data
        /// </summary>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            propertiesForm.xMax = propertiesForm.xMaxDefault;
            propertiesForm.xMin = propertiesForm.xMinDefault;
            propertiesForm.yMax = propertiesForm.yMaxDefault;
            propertiesForm.yMin = propertiesForm.yMinDefault;
            updateLabels();
        }

        public void adjustDefaults()
        {
            propertiesForm.xMaxDefault = dataRef0.getDataLength();
            propertiesForm.xMinDefault = 0;
            // The default view runs from 0 to 110% of the largest magnitude, capped at 32767: a
            // peak of 20000 gives 22000, and 30000 gives 33000, which is capped. Because
            // yMinDefault is 0, negative samples sit below the default view.
            int newMax = (int)(dataRef0.getMaxMagnitude() * 1.1);//10% overhead

            if (newMax > Int16.MaxValue)
                propertiesForm.yMaxDefault = Int16.MaxValue;
            else
                propertiesForm.yMaxDefault = (Int16)newMax;
            propertiesForm.yMinDefault = 0;

            //now set a sensible grid spacing

            propertiesForm.gridSpacing = adjustGridSpacing(propertiesForm.yMaxDefault - propertiesForm.yMinDefault);

            propertiesForm.setDefaults();//make it also update the updated default for the properties file
        }

        private int adjustGridSpacing(int fullScale)
        {
            try
            {
                // Outside 1..65535 a full scale of 3000 is used, which gives a spacing of 200.
                // Below 10, fullScale10 is 0, no digit is found and the spacing is 1.
                if (fullScale <= 0 || fullScale > 65535)
                    fullScale = 3000;//best guess

                int fullScale10 = fullScale / 10;

                int retVal = 1;
                //start at 1000.If resulting is 0 tell due to 1 less than max. Divide by 10
                for (int i = 1000; i >= 1; i/=10)
                {
                    // left and right differ only when the decimal digit at position i is nonzero,
                    // so the first hit is the largest power of ten not above fullScale10. The
                    // spacing then becomes i, 2i or 5i, which leaves about 8 to 20 intervals over
                    // the full scale. For example, fullScale 22000 gives fullScale10 2200, i=1000
                    // and a spacing of 2000.
                    int left = fullScale10 % i;
                    int right = fullScale10 % (i * 10);

                    if (right != left)
                    {
                        retVal = right-left;
                        if (fullScale10 >= 4 * i)
                            retVal = 5 * i;//as the 10 might be to lage a gap
                        else
                        {
                            if (fullScale10 >= 2 * i)
                                retVal = 2 * i;
                            else
                                retVal = i;
                        }
                        return retVal;
                    }
                }
            }
            catch (Exception)
            {
            }
            return 1;
        }

        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Moves the window to start at the thumb and shifts xMax by the same amount to keep
            // the visible width. For example, 0..400 scrolled to 100 becomes 100..500.
            int delta = e.NewValue - propertiesForm.xMin;
            propertiesForm.xMin = (Int16)(e.NewValue);
            propertiesForm.xMax += delta;//make sure we dont set a limit that cant be reached.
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
        /// Called when new data arrives, takes the value at the selected pixel and
        /// appends it to the buffer unless the view is paused or closed.
        /// </summary>
        public void update(System.Array dta, DateTime time)
        {
            try
            {
                short temp = 0;

                //not sure how type referancing works in C#, but it was case senstive, i had to get a propper link as library and compare
                //returns object value 
                object retVal = dta.GetValue(this.ix, this.iy);
                // Only short, double, long and int elements are accepted; anything else throws and
                // is dropped by the catch.
                Type type = retVal.GetType();

                //C# as it seems dosnt want my signed unsigned stuff it like short
                if (type == typeof(short))
                    temp = (Int16)retVal;
                else if (type == typeof(double))
                    temp = (Int16)(double)retVal;
                else if (type == typeof(long))
                    temp = (Int16)(long)retVal;
                else if (type == typeof(int))
                    temp = (Int16)(int)retVal;
                else
                    throw new Exception("Type not supported in osWindow");

                // The value is still read and converted while paused or closed; only the append is
                // skipped.
                if ((!paused) && (!closed))
                {
                    dataRef0.add(temp);
                }
                return;
            }
            catch (Exception)
            {
            }
            return;
        }


        public void updateLabels()
        {
            try
            {
                // The texts are written before the scroll bars, so they still update if a bar
                // assignment below throws and the catch skips the rest.
                label_yMin.Text = propertiesForm.yMin.ToString();
                label_xMin.Text = propertiesForm.xMin.ToString();
                label_yMax.Text = propertiesForm.yMax.ToString();
                label_xMax.Text = propertiesForm.xMax.ToString();

                // The buffer only grows here, so it can hold as many samples as the window can
                // show.
                if (dataRef0 != null && dataRef0.getBufferSize() < propertiesForm.xMax)
                    dataRef0.setBufferLength(propertiesForm.xMax);//make sure the data for the buffer is avalable when off screen

                //very posible these are out of range, prevent them from being set outside range
                int Val = propertiesForm.yMin + (propertiesForm.yMax - propertiesForm.yMin) / 2;
                if (Val < vScrollBar.Minimum)
                    Val = vScrollBar.Minimum;
                if (Val > vScrollBar.Maximum)
                    Val = vScrollBar.Maximum;

                vScrollBar.Value = Val;

                // An xMin above the bar's Maximum of 4095 makes this assignment throw, and the
                // catch leaves the bar where it was.
                hScrollBar.Value = propertiesForm.xMin;
            }
            catch (Exception)
            {
            }

            return;
        }

        private void setPanelSize()
        {
            // The form has no border, so its Width and Height are the whole area these offsets are
            // measured within.
            panel1.Top = OscilloscopeMultiView.topGraphOffset + 1;
            panel1.Left = OscilloscopeMultiView.leftGraphOffset + 2;
            panel1.Width = this.Width - (OscilloscopeMultiView.rightGraphOffset + OscilloscopeMultiView.leftGraphOffset + 2);
            panel1.Height = this.Height - (OscilloscopeMultiView.bottomGraphOffset + OscilloscopeMultiView.topGraphOffset + 2);

            vScrollBar.Height = panel1.Height - (label_yMax.Height + label_yMin.Height + 2);
            vScrollBar.Top = panel1.Top + label_yMax.Height;
            hScrollBar.Left = panel1.Left + label_xMin.Width + 1;
            hScrollBar.Width = panel1.Width - (label_xMin.Width + label_yMax.Width);
            hScrollBar.Top = panel1.Top + panel1.Height + 2;

            label_yMin.Top = panel1.Height + panel1.Top - label_yMin.Height;
            label_yMin.Left = 0;

            label_xMax.Top = panel1.Height + panel1.Top + 2; //sit below the plow area by 2
            label_xMax.Left = panel1.Left + panel1.Width - label_xMax.Width;

            label_xMin.Top = panel1.Height + panel1.Top + 2;//sit below the plow area by 2
            label_xMin.Left = panel1.Left;
            updateLabels();
        }


        /// <summary>
        /// +--------------> X
        /// |
        /// |
        /// |
        /// |
        /// |
        /// V Y
        ///
        /// Vvv
        ///
        /// +--------------->
        /// |
        /// |
        /// |    +-----+ Y
        /// |    |     |
        /// |    +-----+ Y+H
        /// |    X     X+W
        /// V
        /// convert the x,y middel is height/Range der width/range
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private Point convertToWindowCordinates(int x, Int16 y)
        {
            Point retVal = new Point();
            float xRange = Convert.ToSingle(propertiesForm.xMax - propertiesForm.xMin);
            float yRange = Convert.ToSingle(propertiesForm.yMax - propertiesForm.yMin);

            float yScale = panel1.Height / yRange;
            float xScale = panel1.Width / xRange;


            retVal.X = Convert.ToInt32(xScale * (x - propertiesForm.xMin));
            // Y is flipped because screen Y grows downward, so yMin maps to the bottom edge and
            // yMax to the top. With a 200 px panel, yMin 0, yMax 1000 and y=250, yScale is 0.2 and
            // Y is 200 - 50 = 150. A zero range gives an infinite scale, so Convert.ToInt32 throws
            // and the paint handler swallows it.
            retVal.Y = panel1.Height - Convert.ToInt32(yScale * (y - (int)propertiesForm.yMin));
            return retVal;
        }


        //allow the middle panel to scroll by draggin
        private Point mouseDownOnPanelPosition;
        private bool mouseDownOnPannel;

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDownOnPannel = true;
            mouseDownOnPanelPosition = e.Location;
            return;
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDownOnPannel = false;
            return;
        }

        private void panel1_MouseLeave(object sender, EventArgs e)
        {
            mouseDownOnPannel = false;
            return;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDownOnPannel)
            {
                float xRange = Convert.ToSingle(propertiesForm.xMax - propertiesForm.xMin);
                float yRange = Convert.ToSingle(propertiesForm.yMax - propertiesForm.yMin);
                float yScale = yRange / panel1.Height;
                float xScale = xRange / panel1.Width;
                // Pixel movement is turned into data units with the inverse of the drawing scale.
                // With 400 samples over 200 px, dragging 10 px left gives deltaX = +20, which
                // shows later samples. deltaY is negated because screen Y grows downward.
                int deltaX = Convert.ToInt32((mouseDownOnPanelPosition.X - e.X) * xScale);
                int deltaY = -Convert.ToInt32((mouseDownOnPanelPosition.Y - e.Y) * yScale);

                // The shift is applied only when the whole window stays inside the limits; a shift
                // that would cross them is dropped rather than shortened.
                if (propertiesForm.xMin + deltaX > 0 && propertiesForm.xMax + deltaX < 32767)
                {
                    propertiesForm.xMin += deltaX;
                    propertiesForm.xMax += deltaX;
                }

                //allow the new to be sligtly off schreen then shift back
                if (propertiesForm.xMin + deltaX < 0)
                {
                    propertiesForm.xMax -= propertiesForm.xMin;
                    propertiesForm.xMin = 0;
                }


                if (propertiesForm.yMin + deltaY > -32768 && propertiesForm.yMax + deltaY < 32767)
                {
                    propertiesForm.yMin += deltaY;
                    propertiesForm.yMax += deltaY;
                }

                // Taking the new position as the reference makes each move event apply only the
                // movement since the previous one.
                mouseDownOnPanelPosition = e.Location;
                updateLabels();
            }
            return;
        }

        /// <summary>
        /// The name of the spose internal 3D data from the Matlab code
        /// Could use some work to, but its good enough for now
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

        /// <summary>
        /// The name of the spose internal 3D data from the Matlab code
        /// Could use some work to, but its good enough for now
        /// </summary>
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

        private void panel1_DoubleClick(object sender, EventArgs e)
        {
            // label_xMax's visibility serves as the full-plot flag, since screenFull hides it and
            // screenNorm shows it.
            if (label_xMax.Visible == true)//can swich between the two
                screenFull();
            else
                screenNorm();
        }

        public void screenNorm()
        {
            label_xMax.Visible = true;
            label_xMin.Visible = true;
            label_yMax.Visible = true;
            label_yMin.Visible = true;
            vScrollBar.Visible = true;
            hScrollBar.Visible = true;
            // The offsets must be set before setPanelSize, which reads them.
            leftGraphOffset = panelAxisLabel.Width + vScrollBar.Width;
            bottomGraphOffset = hScrollBar.Height + 1;
            setPanelSize();
        }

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

        public void setColours(Brush myLine, Pen myPen, Color myBackground)
        {
            lineColour = myLine;
            penColour = myPen;
            backColour = myBackground;
        }
    }
}
