using System;

namespace SkyScanner
{
	/// <summary>
	/// Class to hold a sky noise value together with the antenna and sun positions
	/// </summary>
	public class NoiseMeasurement
    {
		public DateTime timestamp;
		public double   noise;
		public double   azAntenna, elAntenna;
		public double   azSun, elSun;

		/// <summary>
		/// The timestamp is taken at construction in local time, so create the object when the
		/// reading is taken, not later.
		/// </summary>
		public NoiseMeasurement(double noise, double azAntenna, double elAntenna, double azSun, double elSun)
		{
			timestamp = DateTime.Now;
			this.noise = noise;
			this.azAntenna = azAntenna;
			this.elAntenna = elAntenna;
			this.azSun = azSun;
			this.elSun = elSun;
		}
	} // class NoiseMeasurement

}
