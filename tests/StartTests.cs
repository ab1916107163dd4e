/*
 * Checks that AltitudeForm shows the chosen track as a label with its point count and a histogram
 * of its altitudes. Bar heights are measured by drawing the histogram into a bitmap and counting
 * the pixels that have its foreground color.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using maplorer;
using Xunit;

public class StartTests
{
	static Track LoadTrack(params int[] altitudes)
	{
		string[] lines = new string[altitudes.Length];
		for (int i = 0; i < altitudes.Length; i++)
		{
			// Each point gets its own latitude, 48.0, 48.1 and so on, so consecutive points differ
			// and every altitude stays a point of its own.
			lines[i] = "<trkpt lat=\"48." + i + "\" lon=\"11.5\"><ele>" + altitudes[i] + "</ele></trkpt>";
		}
		Track track = new Track();
		track.Load(TrackTests.WriteFile(lines));
		return track;
	}

	/// <summary>
	/// The heights of the bars drawn at the middle of each of n equal parts of the histogram.
	/// </summary>
	static int[] BarHeights(Form form, int n)
	{
		Histogram histogram = form.Controls.OfType<Histogram>().Single();
		int[] heights = new int[n];
		using (Bitmap bitmap = new Bitmap(histogram.Width, histogram.Height))
		{
			histogram.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			for (int i = 0; i < n; i++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					// The sampled column is the middle of part i, so for n = 2 and a width of 200
					// it is x = 50 and then x = 150. Every row there in the foreground color adds
					// to that bar's height.
					if (bitmap.GetPixel((2 * i + 1) * bitmap.Width / (2 * n), y).ToArgb() == histogram.ForeColor.ToArgb()) heights[i]++;
				}
			}
		}
		return heights;
	}

	[Fact]
	public void AltitudeFormShowsTheChosenTrack()
	{
		Gps gps = new Gps();
		gps.theTrackList.Tracks.Add(LoadTrack(100, 200, 300));
		gps.theTrackList.Tracks.Add(LoadTrack(1000, 5));
		using (AltitudeForm form = new AltitudeForm(gps, 0))
		{
			Label label = form.Controls.OfType<Label>().Single();
			int full = form.Controls.OfType<Histogram>().Single().Height;
			Assert.Equal("3 pts", label.Text);
			int[] heights = BarHeights(form, 3);
			Assert.True(heights[0] > 0 && heights[0] < heights[1] && heights[1] < heights[2], string.Join(",", heights));
			// The histogram gives the lowest value a bar of one pixel and the highest the full
			// height, so 100 stays above zero and 300 fills the control.
			Assert.Equal(full, heights[2]);

			form.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
			Assert.Equal("2 pts", label.Text);
			heights = BarHeights(form, 2);
			Assert.Equal(full, heights[0]);
			// After the second track is picked, 1000 fills the height, while 5 against 1000 must
			// leave a bar above zero but under a tenth of the height.
			Assert.True(heights[1] > 0 && heights[1] < full / 10, string.Join(",", heights));
		}
		using (AltitudeForm form = new AltitudeForm(gps, -1))
		{
			// With index -1 no track is shown, and the histogram draws no bars.
			Assert.Equal(new int[] { 0, 0 }, BarHeights(form, 2));
		}
	}
}
