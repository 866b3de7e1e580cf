using System;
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
                Assert.Equal(290, multi.dataRef0.getValue(0));
                Assert.Equal(50, uints.dataRef.getDataLength());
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
    }
}
