using System.Windows.Forms;

namespace Jallatia
{
    /// <summary>
    /// A Panel that paints through a back buffer, so the scopes redraw without flicker.
    /// </summary>
    public class PanelDoubleBuffered : Panel
    {
        public PanelDoubleBuffered()
        {
            DoubleBuffered = true;
        }
    }
}
