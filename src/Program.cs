/*
 * Starts the Windows Forms application by setting the board type and brand on shared singletons,
 * then runs the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace Jallatia
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            var brand = Branding.Instance;
            Application.EnableVisualStyles();
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            SensorConfiguration.Instance.BoardNumber = SensorConfiguration.BoardType.SensorEvalTool;
            brand.BrandType = Branding.BrandTypes.Zalridex;
            // Board and brand are set before this form is constructed.
            Application.Run(new ezPyro_Evaluation_Tool());
        }
    }
}
