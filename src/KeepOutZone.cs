/*
 * Holds one keep-out region as plain settable azimuth and elevation begin and end bounds.
 */
namespace SkyScanner
{
	public class KeepOutZone
    {
        public double azBegin { get; set; }

        public double azEnd { get; set; }

        public double elBegin { get; set; }

        public double elEnd { get; set; }
    } // Class KeepOutZone
} // namespace SkyScanner
