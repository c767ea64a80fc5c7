using System.Collections.Generic;
using System.Linq;

namespace SkyScanner
{
    /// <summary>
    /// Moving average over the last "order" values
    /// </summary>
    public class Filter
    {
        // How many values are averaged
        public int order = 2;

        private readonly Queue<double> values = new Queue<double>();

        public double filter(double value)
        {
            values.Enqueue(value);
            while (values.Count > order)
            {
                values.Dequeue();
            }
            return values.Average();
        }
    }
}
