/*
 * Keeps one shared set of detector register images as byte arrays and exposes them through static
 * properties. The instance class allocates zero-filled arrays of fixed sizes (7, 5, 24, 4, 4 and 7
 * bytes). The static class holds a single instance of it and forwards each static getter and
 * setter to the matching instance property, so every caller in the process reads and writes the
 * same arrays.
 */
namespace Jallatia
{
    public class PYDK_Asic_Arran_v01_StaticProperties
    {
        // Setup
        byte[] _reg_CCP = new byte[7];
        /// <summary>
        /// Customer CMR error
        /// </summary>
        public byte[] reg_CCP
        {
            // Returns the stored array itself, so writing into its elements changes the shared
            // register image without calling the setter.
            get
            {
                return _reg_CCP;
            }
            set
            {
                _reg_CCP = value;
            }
        }
        byte[] _reg_AFE = new byte[5];
        /// <summary>
        /// AFE / Diagnostics
        /// </summary>
        public byte[] reg_AFE
        {
            get
            {
                return _reg_AFE;
            }
            set
            {
                _reg_AFE = value;
            }
        }
        byte[] _reg_WUP = new byte[24];
        /// <summary>
        /// Wakeup algorithm (WUP)
        /// </summary>
        public byte[] reg_WUP
        {
            get
            {
                return _reg_WUP;
            }
            set
            {
                _reg_WUP = value;
            }
        }
        byte[] _reg_ENG = new byte[4];
        /// <summary>
        /// Output engine
        /// </summary>
        public byte[] reg_ENG
        {
            get
            {
                return _reg_ENG;
            }
            set
            {
                _reg_ENG = value;
            }
        }
        byte[] _reg_VER = new byte[4];
        /// <summary>
        /// Version
        /// </summary>
        public byte[] reg_VER
        {
            get
            {
                return _reg_VER;
            }
            set
            {
                _reg_VER = value;
            }
        }
        byte[] _DetectorConfig = new byte[7];
        /// <summary>
        /// Detector configuration
        /// </summary>
        public byte[] DetectorConfig
        {
            get
            {
                return _DetectorConfig;
            }
            set
            {
                _DetectorConfig = value;
            }
        }
    }

    /// <summary>
    /// Callers use the short names here instead of creating an instance, and all of them share the
    /// one instance below.
    /// </summary>
    public static class PYDK_Asic_Arran_v01_StaticPropertiesDefinition
    {
       /// <summary>
       /// Created by the static initializer. Every static property reads or replaces an array
       /// inside this single object, and no locking guards it.
       /// </summary>
       static PYDK_Asic_Arran_v01_StaticProperties ezPyro = new PYDK_Asic_Arran_v01_StaticProperties();
        /// <summary>
        /// CCP register - Customer CMR error
        /// </summary>
        public static byte[] CCP
        {
            get
            {
                return ezPyro.reg_CCP;
            }
            // Replaces the whole array reference in the shared instance; references that callers
            // fetched earlier keep pointing at the old array.
            set
            {
                ezPyro.reg_CCP = value;
            }
        }
        /// <summary>
        /// AFE - analogue front end
        /// </summary>
        public static byte[] AFE
        {
            get
            {
                return ezPyro.reg_AFE;
            }
            set
            {
                ezPyro.reg_AFE = value;
            }
        }
        /// <summary>
        /// WUP - wakeup parameters
        /// </summary>
        public static byte[] WUP
        {
            get
            {
                return ezPyro.reg_WUP;
            }
            set
            {
                ezPyro.reg_WUP = value;
            }
        }
        /// <summary>
        /// ENG - engine - define output format
        /// </summary>
        public static byte[] ENG
        {
            get
            {
                return ezPyro.reg_ENG;
            }
            set
            {
                ezPyro.reg_ENG = value;
            }
        }
        /// <summary>
        /// VER - version
        /// </summary>
        public static byte[] VER
        {
            get
            {
                return ezPyro.reg_VER;
            }
            set
            {
                ezPyro.reg_VER = value;
            }
        }
        /// <summary>
        /// Config - enable or disable channels during normal operation
        /// </summary>
        public static byte[] Config
        {
            // Maps to DetectorConfig rather than a reg_ property; like the others it returns the
            // shared array itself.
            get
            {
                return ezPyro.DetectorConfig;
            }
            set
            {
                ezPyro.DetectorConfig = value;
            }
        }
    }
}
