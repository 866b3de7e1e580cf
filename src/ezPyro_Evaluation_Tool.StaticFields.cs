/*
 * Holds static state shared by every instance of the main form: the branding singleton, a CSV
 * writer that starts null, a copied file name that starts empty, hour, minute, second and sample
 * counters starting at zero, and boolean flags starting false.
 */
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Imaging;

namespace Jallatia
{
    public partial class ezPyro_Evaluation_Tool : Form
    {
        private static Branding Brand = Branding.Instance;
        private static CSVFileWriter aCSVwriter = null;
        private static bool SaturationFlagForCSVFileHeader = false;
        private static string CSVFileNameCopy = "";
        private static bool MainUseTimingFeatures = false;
        private static ushort MainHours = 0;
        private static ushort MainMinutes = 0;
        private static ushort MainSeconds = 0;
        private static uint MainTimeSamples = 0;
        private static bool AppendRowWithDateandTime = false;
        private static bool SuppressSatCSVWarning = false;
        private static bool WarningDisplayed = false;
    }
}
