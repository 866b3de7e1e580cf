namespace Jallatia
{
    /// <summary>
    /// The floating scope that OscilloscopeWindow opens on a double-click: a window of its own that
    /// plots the same pixel.
    /// </summary>
    public class OscilloscopeView : OscilloscopeWindow
    {
        public OscilloscopeView(int x, int y) : base(x, y)
        {
        }
    }
}
