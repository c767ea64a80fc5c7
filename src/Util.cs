/*
 * Static helpers with no shared state: angle conversion, conversion between latitude/longitude and
 * Maidenhead grid squares, watts/dBm conversion, linear range mapping, the running assembly's
 * product version, debug logging to a file and the console, and time span formatting. Each method
 * stands alone.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace SkyScanner
{
    static class Util
    {

        public static double RadiansToDegrees(double radians)
        {
            return radians * (180.0 / Math.PI);
        }
        public static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        // Convert latitude and longitude to six character grid square.

        public static string latLonToGridSquare(double lat, double lon)
        {
            string grid1 = "ABCDEFGHIJKLMNOPQRSTUVWX";
            string grid2 = grid1.ToLower();

            if (double.IsNaN(lat))
            {
                throw (new Exception("lat is NaN"));
            }

            if (double.IsNaN(lon))
            {
                throw (new Exception("lon is NaN"));
            }

            // Shifts to non-negative ranges (lat 0..180, lon 0..360). For example, lat 51.5, lon
            // -0.1 give 141.5 and 179.9, so the fields are 'I' and 'O', the digits are 9 and 1,
            // and the result is "IO91wm".
            double lat1 = lat + 90;
            double lon1 = lon + 180;
            char gchar1 = grid1[(int)(lat1 / 10)];
            char gchar2 = grid1[(int)(lon1 / 20)];
            string schar1 = ((int)(lat1 % 10)).ToString();
            string schar2 = ((int)((lon1 / 2) % 10)).ToString();
            // Within the 1-degree latitude and 2-degree longitude squares, the remainders are in
            // minutes: 0..60 and 0..120. Dividing by 2.5 and 5 maps each to a subsquare index from
            // 0 to 23. In the example, lat2 is 30 (giving 'm') and lon2 is 114 (giving 'w').
            double lat2 = (lat1 - (int)lat1) * 60;
            double lon2 = (lon1 - 2 * (int)(lon1 / 2)) * 60;
            char latchar1 = grid2[(int)(lat2 / 2.5)];
            char lonchar1 = grid2[(int)(((lon2) / 5))];
            // Longitude comes before latitude at each level: field, then digit, then subsquare
            // letter.
            return (gchar2.ToString() + gchar1.ToString() + schar2 + schar1 + lonchar1.ToString() + latchar1.ToString());
        }

        public static void gridSquareToLatLon(String grid, ref double lat, ref double lon)
        {
            String ubase = "ABCDEFGHIJKLMNOPQRSTUVWX";
            String lbase = ubase.ToLower();
            String nbase = "0123456789";
            double rt = 0;

            // Grids shorter than four characters, or of odd length, yield 0,0.
            if ((grid.Length < 4) || ((grid.Length & 1) > 0))
            {
                lat = 0;
                lon = 0;
                return;
            }

            // Latitude is built from characters 1, 3 and 5, and longitude from characters 0, 2 and
            // 4.
            lat = (ubase.IndexOf(grid.Substring(1, 1).ToUpper()) * 10);
            lat += nbase.IndexOf(grid.Substring(3, 1));

            if (grid.Length > 4)
            {
                rt = lbase.IndexOf(grid.Substring(5, 1).ToLower()) / 24.0;
                // Subsquares span 1/24 degree of latitude, so adding half of that places the point
                // at the subsquare centre. A four-character grid gets no offset and yields the
                // square's south-west corner.
                rt += 0.02083335; /* center of subsquare */
            }
            else
            {
                rt = 0;
            }
            rt -= 90.0; lat += rt;

            lon = (ubase.IndexOf(grid.Substring(0, 1).ToUpper()) * 20);
            lon += (nbase.IndexOf(grid.Substring(2, 1)) * 2);

            if (grid.Length > 4)
            {
                rt = lbase.IndexOf(grid.Substring(4, 1).ToLower()) / 12.0;
                // Longitude subsquares span 1/12 degree, so half of that is added to reach the
                // centre.
                rt += 0.0416665; /* center of subsquare */
            }
            else
            {
                rt = 0;
            }

            rt -= 180.0; lon += rt;
        }


        public static string getVersion()
        {
            // Reads the product version from the file of the executing assembly.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return fvi.ProductVersion;
        }

        static public double MAP(double x, double in_min, double in_max, double out_min, double out_max)
        {
            // Equal input bounds would divide by zero, so out_min is returned. For example,
            // MAP(5,0,10,0,100) returns 50.
            if (in_min == in_max) return out_min;
            return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
        }

       public static double WtoDBM(double watts) // watts to dBm
        {
            // Log10 of zero is negative infinity, so -999 is returned instead. For example, 1 W
            // gives 30 dBm.
            if (watts == 0) return -999;
            return 10.0 * Math.Log10((watts * 1000));
        }

        public static double DBMtoW(double dBm) // dBm to watts
        {
             // Inverse of WtoDBM: 30 dBm gives 1 W.
             return Math.Pow(10,(dBm / 10)) / 1000;
        }

        public static void LogDebug(string message)
        {
            // Get path to log file

            string docdir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The folder is created under the user's Personal folder. A failed write is swallowed,
            // and the console line is still printed.
            Directory.CreateDirectory(docdir + "\\REPAM");
            string path = docdir + "\\REPAM\\debug.log";
            try
            {
                // Append log message to output file
                TextWriter tw = new StreamWriter(path, true);
                tw.WriteLine(DateTime.UtcNow.ToString("dd-MM-yy HH:mm:ss") + "." + DateTime.UtcNow.Millisecond.ToString("D3") + "::" + message);
                tw.Close();
            }
            catch (Exception) { }

            // Frame 1 is the caller, so the console line is tagged with the caller's type and
            // method name.
            StackTrace stackTrace = new StackTrace();
            string s = "[" + stackTrace.GetFrame(1).GetMethod().DeclaringType.Name + "." + stackTrace.GetFrame(1).GetMethod().Name +
                    "]";
            Console.WriteLine(DateTime.UtcNow.ToString("dd-MM-yy HH:mm:ss") + "." + DateTime.UtcNow.Millisecond.ToString("D3") + "::"  + s + "::" + message);
        }

        public static string prettyTimeSpan(TimeSpan time)
        {
            // Days are shown only for spans of one day or more.
            if (time.TotalDays >= 1) return (time.ToString("d\\:hh\\:mm\\:ss"));
            return (time.ToString("hh\\:mm\\:ss"));
        }

        public static string hmsTimeSpan(TimeSpan time)
        {
            // Spans over 59 minutes print hh:mm:ss without days. 90 seconds prints "01:30", and 45
            // seconds prints "45".
            if (time == TimeSpan.Zero) return "N/A";
            if (time.TotalMinutes > 59) return (time.ToString("hh\\:mm\\:ss"));
            if (time.TotalSeconds > 59) return (time.ToString("mm\\:ss"));
            return (time.ToString("ss"));
        }
    }
}
