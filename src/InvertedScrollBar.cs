using System.Windows.Forms;

namespace SkyScanner
{
	/// <summary>
	/// Vertical scrollbar whose value runs from bottom (minimum) to top (maximum).
	/// </summary>
	public class InvertedScrollBar : VScrollBar
    {
		/// <summary>
		/// Mirrors Value across the range so the top of the bar reads Maximum. With Minimum 0 and
		/// Maximum 90, a thumb at Value 10 reads 80.
		/// </summary>
		public int InvertedValue
		{
			get
			{
				var range = base.Value - base.Minimum;
				return base.Maximum - range;
			}
			set
			{
				// Inverse of the getter; the result must still lie within Minimum and Maximum or
				// the base setter rejects it.
				var range = base.Maximum - value;
				base.Value = base.Minimum + range;
			}
		}

	}
}
