using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace maplorer
{
	/// <summary>
	/// Draws the values added to it from left to right, one vertical bar each, scaled to its size
	/// between the lowest and the highest value in range.
	/// </summary>
	public class Histogram : System.Windows.Forms.Control
	{
		private List<double> Values = new List<double>();
		private double Min;
		private double Max;

		public Histogram()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public void Clear()
		{
			Values.Clear();
			Invalidate();
		} // Clear

		/// <summary>
		/// With Extend the range is widened to hold the value; the first value sets it.
		/// </summary>
		public void AddValue(double Value, bool Extend)
		{
			Values.Add(Value);
			if (Extend)
			{
				if (Values.Count == 1 || Value < Min) Min = Value;
				if (Values.Count == 1 || Value > Max) Max = Value;
			}
			Invalidate();
		} // AddValue

		/// <summary>
		/// Sets the range to the lowest and the highest value.
		/// </summary>
		public void Fit()
		{
			for (int i = 0; i < Values.Count; i++)
			{
				if (i == 0 || Values[i] < Min) Min = Values[i];
				if (i == 0 || Values[i] > Max) Max = Values[i];
			}
			Invalidate();
		} // Fit

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The lowest value keeps a bar of one pixel.
			double Range = (Max > Min) ? Max - Min : 1;
			using (Brush BarBrush = new SolidBrush(ForeColor))
			{
				for (int i = 0; i < Values.Count; i++)
				{
					int Left = i * Width / Values.Count;
					int Right = (i + 1) * Width / Values.Count;
					int BarHeight = 1 + (int)((Values[i] - Min) * (Height - 1) / Range);
					e.Graphics.FillRectangle(BarBrush, Left, Height - BarHeight, System.Math.Max(Right - Left, 1), BarHeight);
				}
			}
		} // OnPaint
	} // Histogram
} // namespace
