/*
 * Exposes one shared ModifiedBeerLambertCoefficients instance through static properties, so every
 * caller reads and writes the same coefficient set without passing a reference around. Each getter
 * and setter forwards directly to the matching member of that instance, with no validation,
 * conversion or change notification.
 */
namespace Jallatia
{
    public static class BeerLambertCoffsPropsDefinition
    {
        /// <summary>
        /// Created once when the type is initialised and never replaced, so a value set anywhere
        /// stays visible to every later reader for the life of the process.
        /// </summary>
        private static ModifiedBeerLambertCoefficients beerCoff = new ModifiedBeerLambertCoefficients();

        public static double BeerCoff_I0
        {
            get
            {
                return beerCoff.I0;
            }
            set
            {
                beerCoff.I0 = value;
            }
        }

        public static double BeerCoff_a
        {
            get
            {
                return beerCoff.a;
            }
            set
            {
                beerCoff.a = value;
            }
        }
        public static double BeerCoff_b
        {
            get
            {
                return beerCoff.b;
            }
            set
            {
                beerCoff.b = value;
            }
        }
        public static double BeerCoff_c
        {
            get
            {
                return beerCoff.c;
            }
            set
            {
                beerCoff.c = value;
            }
        }
        /// <summary>
        /// The window and moving-average settings are unsigned, so negative values cannot be
        /// stored; zero is accepted as it is.
        /// </summary>
        public static uint Beer_RMSWindow
        {
            get
            {
                return beerCoff.RMSWindow;
            }
            set
            {
                beerCoff.RMSWindow = value;
            }
        }
        public static uint Beer_OutputMovingAvg
        {
            get
            {
                return beerCoff.OutputMovingAvg;
            }
            set
            {
               beerCoff.OutputMovingAvg = value;
            }
        }
        public static bool Beer_RMSRollingFilter
        {
            get
            {
                return beerCoff.RMSRollingFilter;
            }
            set
            {
                beerCoff.RMSRollingFilter = value;
            }
        }


    }
}
