/*
 * Gives typed access to two bitmaps and an icon in this assembly's Jallatia.Properties.Resources
 * resources, building the ResourceManager on first use and reusing it after that.
 */
using System.Drawing;
using System.Resources;

namespace Jallatia.Properties
{
    /// <summary>
    /// The program's images and icon, read from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Jallatia.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap setting0
        {
            // A name missing from the resources gives null, which the cast passes through; an
            // entry of another type makes the cast throw.
            get { return (Bitmap)ResourceManager.GetObject("setting0"); }
        }

        internal static Bitmap New_Modified_Beer_Lambert1
        {
            get { return (Bitmap)ResourceManager.GetObject("New_Modified_Beer_Lambert1"); }
        }

        internal static Icon DefaultFormIcon
        {
            get { return (Icon)ResourceManager.GetObject("DefaultFormIcon"); }
        }
    }
}
