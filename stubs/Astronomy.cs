// Stand-in for CosineKitty's Astronomy Engine, which is not served here. It computes where the
// Sun and the Moon stand with the low-precision formulas published in the Astronomical Almanac
// (a few hundredths of a degree for the Sun, a few tenths for the Moon, topocentric for the Moon).
// Only the members that NoiseMeasureForm calls.
using System;

namespace CosineKitty
{
    public enum Body { Sun, Moon }

    public enum EquatorEpoch { OfDate }

    public enum Aberration { Corrected }

    public enum Refraction { None, Normal }

    public class Observer
    {
        public double latitude;
        public double longitude;
        public double height;

        public Observer(double latitude, double longitude, double height)
        {
            this.latitude = latitude;
            this.longitude = longitude;
            this.height = height;
        }
    }

    public class AstroTime
    {
        /// <summary>Days since 2000-01-01 12:00 UT</summary>
        public readonly double ut;

        public AstroTime(DateTime time)
        {
            DateTime utc = time.Kind == DateTimeKind.Utc ? time : time.ToUniversalTime();
            ut = (utc - new DateTime(2000, 1, 1, 12, 0, 0, DateTimeKind.Utc)).TotalDays;
        }
    }

    public class Equatorial
    {
        /// <summary>Right ascension in hours</summary>
        public double ra;
        /// <summary>Declination in degrees</summary>
        public double dec;
    }

    public class Topocentric
    {
        /// <summary>Degrees from north through east</summary>
        public double azimuth;
        public double altitude;
    }

    public static class Astronomy
    {
        private const double Deg = Math.PI / 180.0;

        private static double sin(double degrees) { return Math.Sin(degrees * Deg); }
        private static double cos(double degrees) { return Math.Cos(degrees * Deg); }

        private static double normalize(double degrees)
        {
            degrees %= 360.0;
            return degrees < 0 ? degrees + 360.0 : degrees;
        }

        /// <summary>Local sidereal time in degrees</summary>
        private static double siderealTime(AstroTime time, Observer observer)
        {
            return normalize(280.46061837 + 360.98564736629 * time.ut + observer.longitude);
        }

        /// <summary>
        /// The epoch and aberration arguments are ignored, the observer's height is never read, and
        /// for the Sun the observer is not used at all, so the Sun's place is geocentric; Astronomy
        /// Engine's Equator applies the chosen epoch and aberration and gives a topocentric place
        /// for every body.
        /// </summary>
        public static Equatorial Equator(Body body, AstroTime time, Observer observer, EquatorEpoch epoch, Aberration aberration)
        {
            double x, y, z;
            if (body == Body.Sun)
            {
                double n = time.ut;
                double g = 357.528 + 0.9856003 * n;
                double lambda = 280.460 + 0.9856474 * n + 1.915 * sin(g) + 0.020 * sin(2 * g);
                double epsilon = 23.439 - 0.0000004 * n;
                x = cos(lambda);
                y = cos(epsilon) * sin(lambda);
                z = sin(epsilon) * sin(lambda);
            }
            else
            {
                double t = time.ut / 36525.0;
                double lambda = 218.32 + 481267.881 * t
                    + 6.29 * sin(135.0 + 477198.87 * t) - 1.27 * sin(259.3 - 413335.36 * t)
                    + 0.66 * sin(235.7 + 890534.22 * t) + 0.21 * sin(269.9 + 954397.74 * t)
                    - 0.19 * sin(357.5 + 35999.05 * t) - 0.11 * sin(186.5 + 966404.03 * t);
                double beta = 5.13 * sin(93.3 + 483202.02 * t) + 0.28 * sin(228.2 + 960400.89 * t)
                    - 0.28 * sin(318.3 + 6003.15 * t) - 0.17 * sin(217.6 - 407332.21 * t);
                double parallax = 0.9508 + 0.0518 * cos(135.0 + 477198.87 * t) + 0.0095 * cos(259.3 - 413335.36 * t)
                    + 0.0078 * cos(235.7 + 890534.22 * t) + 0.0028 * cos(269.9 + 954397.74 * t);
                // Geocentric distance in earth radii, then the observer's place is subtracted
                double r = 1.0 / sin(parallax);
                double theta = siderealTime(time, observer);
                x = r * cos(beta) * cos(lambda) - cos(observer.latitude) * cos(theta);
                y = r * (0.9175 * cos(beta) * sin(lambda) - 0.3978 * sin(beta)) - cos(observer.latitude) * sin(theta);
                z = r * (0.3978 * cos(beta) * sin(lambda) + 0.9175 * sin(beta)) - sin(observer.latitude);
            }
            return new Equatorial
            {
                ra = normalize(Math.Atan2(y, x) / Deg) / 15.0,
                dec = Math.Atan2(z, Math.Sqrt(x * x + y * y)) / Deg
            };
        }

        /// <summary>
        /// The returned Topocentric carries only azimuth and altitude, while the library's also
        /// holds the right ascension and declination seen from the horizon.
        /// </summary>
        public static Topocentric Horizon(AstroTime time, Observer observer, double ra, double dec, Refraction refraction)
        {
            double hourAngle = siderealTime(time, observer) - ra * 15.0;
            double lat = observer.latitude;
            double altitude = Math.Asin(sin(lat) * sin(dec) + cos(lat) * cos(dec) * cos(hourAngle)) / Deg;
            double azimuth = Math.Atan2(-cos(dec) * sin(hourAngle), sin(dec) * cos(lat) - cos(dec) * sin(lat) * cos(hourAngle)) / Deg;
            if (refraction == Refraction.Normal && altitude > -1.0)
            {
                // Saemundsson's formula, in arc minutes
                altitude += 1.02 / Math.Tan((altitude + 10.3 / (altitude + 5.11)) * Deg) / 60.0;
            }
            return new Topocentric { azimuth = normalize(azimuth), altitude = altitude };
        }
    }
}
