using System.Drawing;

namespace Jallatia
{
    /// <summary>
    /// The names, texts and icon that the program shows for the selected brand.
    /// </summary>
    public sealed class Branding
    {
        public enum BrandTypes
        {
            Zalridex
        };

        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        public static Branding Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new Branding();
                    }
                    return instance;
                }
            }
        }

        private static Branding instance = null;
        private static readonly object padlock = new object();

        private Branding()
        {
        }

        BrandTypes brandType = BrandTypes.Zalridex;
        public BrandTypes BrandType
        {
            set { brandType = value; }
        }

        public string CompanyName() { return "Zalridex"; }
        public string SensorName() { return "Jallatia"; }
        public string ShortName() { return "Jallatia"; }
        /// <summary>
        /// The settings files are written with this name and read back with SensorName() + " evaluation tool".
        /// </summary>
        public string SETAppName() { return SensorName() + " evaluation tool"; }
        public string GasDemoName() { return SensorName() + " gas demo"; }

        public string AboutProductSensorEvaluationTool { get { return SensorName() + " Sensor Evaluation Tool"; } }
        public string AboutProductFlameDetection { get { return SensorName() + " Flame Detection"; } }
        public string AboutProductGasDetection { get { return SensorName() + " Gas Detection"; } }
        public string AboutProductGestureMotion { get { return SensorName() + " Gesture and Motion"; } }

        public Icon DefaultFormIcon
        {
            get { return Properties.Resources.DefaultFormIcon; }
        }

        /// <summary>
        /// The board's firmware line as the status bar shows it: the text before the line end.
        /// </summary>
        public string ConvertFirmwareVersionDigital(string firmwareLine)
        {
            return firmwareLine.Trim();
        }
    }
}
