using System;
using System.Collections.Generic;

namespace SkyScanner
{
	/// <summary>
	/// Sorting class to put the ZoneInfo array in order of Azimuth and Elevation
	/// </summary>
	public class ZoneInfoOrderingClass : IComparer<SkyScannerForm.ZoneInfo >
    {
		/// <summary>
		/// Orders by azimuth first; elevation only breaks ties, so all zones at one azimuth stay
		/// together in rising elevation.
		/// </summary>
		public int Compare(SkyScannerForm.ZoneInfo x, SkyScannerForm.ZoneInfo y)
		{
			int result = x.Azimuth.CompareTo(y.Azimuth);

			if (result == 0)
			{
				result = x.Elevation.CompareTo(y.Elevation);
			}
			return (result);
		}
	} // ZoneInfoOrderingClass

} // namespace
