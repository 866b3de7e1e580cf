/*
 * Exercises OscilloscopeMultiView and OscilloscopeViewUInt without the main form. Frames go in
 * through updateEvent, and UI input is simulated by calling the controls' non-public On* handlers
 * through Raise. Private controls are fetched by field name with DialogTests.Field, and
 * MainForm.Pump lets the shown windows process their messages between steps.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>The spare scope windows, created by a caller and fed frames through updateEvent.</summary>
    public class ScopeWindowTests
    {
        [Fact]
        public void TheSpareScopeWindowsPlotTheirPixelOfEachFrame()
        {
            var multi = new OscilloscopeMultiView(2, 0);
            var uints = new OscilloscopeViewUInt(2, 0);
            multi.Show();
            uints.Show();
            try
            {
                for (int n = 0; n < 50; n++)
                {
                    multi.updateEvent(new short[,] { { 0 }, { 0 }, { (short)(n * 10 - 200) } }, DateTime.Now);
                    // Board frames as the driver delivers them.
                    uints.updateEvent(new uint[,] { { 0 }, { 0 }, { (uint)(1000 + n) } }, DateTime.Now);
                    MainForm.Pump(10);
                }
                Assert.Equal(50, multi.dataRef0.getDataLength());
                // Row 2 of the 50th frame is 49 * 10 - 200 = 290, so index 0 of the data holds the
                // newest sample.
                Assert.Equal(290, multi.dataRef0.getValue(0));
                Assert.Equal(50, uints.dataRef.getDataLength());
                // 1000 + 49 = 1049, the same newest-first order for the uint window.
                Assert.Equal(1049u, uints.dataRef.getValue(0));
                multi.Refresh();
                uints.Refresh();
                MainForm.Pump(300);
            }
            finally
            {
                multi.Close();
                uints.Close();
            }
        }

        /// <summary>
        /// Looks the handler up by name among the non-public instance methods of the control's
        /// runtime type and invokes it with e, as if the event had come from Windows.
        /// </summary>
        static void Raise(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        [Fact]
        public void TheUIntScopeClampsItsYRangeAtTheEndsOfUIntAndPlotsSamplesBelowIt()
        {
            var uints = new OscilloscopeViewUInt(2, 0);
            uints.Show();
            try
            {
                var vScroll = DialogTests.Field<VScrollBar>(uints, "vScrollBar");
                // Default, then the wheel turned up over the vertical bar: the whole range stays.
                // (Each paint of the whole range scans it for grid lines: no pumping here.)
                Raise(DialogTests.Field<Button>(uints, "defaultButton"), "OnClick", EventArgs.Empty);
                Raise(vScroll, "OnMouseEnter", EventArgs.Empty);
                // A delta of 120 is one wheel notch upward; the MouseEnter just before it puts the
                // pointer over the vertical bar.
                Raise(uints, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
                Assert.Equal(0u, uints.yMin);
                Assert.Equal(uint.MaxValue, uints.yMax);

                // y 0..3000, the thumb moved down 10: the range stops at 0.
                uints.yMin = 0;
                uints.yMax = 3000;
                // SmallIncrement from 1500 to 1510 moves the thumb down by 10, which pushes the
                // range toward 0, where it must stop.
                Raise(vScroll, "OnScroll", new ScrollEventArgs(ScrollEventType.SmallIncrement, 1500, 1510));
                Assert.Equal(0u, uints.yMin);
                Assert.True(uints.yMax > uints.yMin && uints.yMax <= 3000);

                // y 1000..1100 typed into the limit boxes, then a sample below 1000 arrives.
                var yMinBox = DialogTests.Field<TextBox>(uints, "label_yMin");
                var yMaxBox = DialogTests.Field<TextBox>(uints, "label_yMax");
                // yMax is set first: the scroll left yMax anywhere in 1..3000, so typing yMin =
                // 1000 first could put it above yMax.
                yMaxBox.Text = "1100";
                Raise(yMaxBox, "OnLeave", EventArgs.Empty);
                yMinBox.Text = "1000";
                Raise(yMinBox, "OnLeave", EventArgs.Empty);
                Assert.Equal(1000u, uints.yMin);
                uints.updateEvent(new uint[,] { { 0 }, { 0 }, { 1050 } }, DateTime.Now);
                uints.updateEvent(new uint[,] { { 0 }, { 0 }, { 500 } }, DateTime.Now);
                // Drawing the panel into a bitmap paints it at once with the 500 sample below
                // yMin; the test only needs that paint to finish without throwing.
                var panel = DialogTests.Field<Panel>(uints, "panel1");
                using (var bitmap = new Bitmap(panel.Width, panel.Height))
                    panel.DrawToBitmap(bitmap, panel.ClientRectangle);
            }
            finally
            {
                uints.Close();
            }
        }
    }
}
