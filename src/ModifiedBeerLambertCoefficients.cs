/*
 * Plain settable holder for the coefficient set and the RMS and moving-average options; it stores
 * values and computes nothing.
 */
namespace Jallatia
{
    public class ModifiedBeerLambertCoefficients
    {
        public double I0 { get; set; }
        public double a { get; set; }
        public double b { get; set; }
        public double c { get; set; }
        public uint RMSWindow { get; set; }
        public uint OutputMovingAvg { get; set; }
        public bool RMSRollingFilter { get; set; }
    }
}
