/*
 * Checks the box that Map keeps as bottom-left and top-right latitude and longitude. The tests
 * cover fitting the box to a track, widening it to take in a point, reading it from a position
 * file, and converting between coordinates and pixel positions. The input files come from
 * TrackTests.WriteFile.
 */
using System;
using maplorer;
using Xunit;

public class MapTests
{
	[Fact]
	public void FitMapHoldsEveryPoint()
	{
		Track track = new Track();
		track.Load(TrackTests.WriteFile(
			"<trkpt lat=\"48.100\" lon=\"11.500\"></trkpt>",
			"<trkpt lat=\"48.101\" lon=\"11.501\"></trkpt>",
			"<trkpt lat=\"48.102\" lon=\"11.502\"></trkpt>",
			"<trkpt lat=\"48.103\" lon=\"11.503\"></trkpt>"));
		Map map = new Map();
		// With four points rising in step, the fitted box is expected to match the first and last
		// point exactly, with no margin.
		map.FitMapToCurrentTrack(track, null);
		Assert.Equal(48.100, map.LatBL);
		Assert.Equal(11.500, map.LonBL);
		Assert.Equal(48.103, map.LatTR);
		Assert.Equal(11.503, map.LonTR);
	}

	[Fact]
	public void ExtendToWidensByTheRatio()
	{
		Map map = new Map();
		map.LatBL = 40; map.LonBL = 5; map.LatTR = 50; map.LonTR = 10;
		// A point inside the 40..50 by 5..10 box leaves the box as it is and returns false.
		Assert.False(map.ExtendTo(45, 7));
		Assert.True(map.ExtendTo(51, 10));
		Assert.Equal(51, map.LatTR, 9);
		// Going one degree above the top moves LatTR to 51 and LonTR from 10 to 10.2, while the
		// bottom stays at 40.
		Assert.Equal(10.2, map.LonTR, 9);
		Assert.Equal(40, map.LatBL);
		Assert.True(map.ExtendTo(36, 5));
		Assert.Equal(36, map.LatBL, 9);
		Assert.Equal(4.5, map.LonBL, 9);

		// An empty box starts at the point.
		map = new Map();
		// On a new map the call is expected to return false and put the top latitude and left
		// longitude at the point.
		Assert.False(map.ExtendTo(48, 11));
		Assert.Equal(48, map.LatTR);
		Assert.Equal(11, map.LonBL);
	}

	[Fact]
	public void ReadPosFileReadsDecimalAndDegrees()
	{
		Map map = new Map();
		Assert.True(map.ReadPosFile(TrackTests.WriteFile("LonBL=11.5", "LatBL=48.1", "LonTR=11.6", "LatTR=48.2")));
		Assert.Equal(new double[] { 11.5, 48.1, 11.6, 48.2 }, new double[] { map.LonBL, map.LatBL, map.LonTR, map.LatTR });

		// Degree values are written as degrees, 'd', minutes, an apostrophe and seconds, with an
		// optional closing quote. For example, 47d20'40.92" is 47 + 20/60 + 40.92/3600 = 47.3447,
		// and 9d0'36 is 9 + 36/3600 = 9.01.
		Assert.True(map.ReadPosFile(TrackTests.WriteFile("LonBL=8d30'0\"", "LatBL=47d20'40.92\"", "LonTR=9d0'36", "LatTR=48d0'0\"")));
		Assert.Equal(8.5, map.LonBL, 9);
		Assert.Equal(47.3447, map.LatBL, 9);
		Assert.Equal(9.01, map.LonTR, 9);
		Assert.Equal(48, map.LatTR, 9);

		// A file missing one of the four keys, a value that is no number, and a path that does not
		// exist are each expected to give false.
		Assert.False(map.ReadPosFile(TrackTests.WriteFile("LonBL=11.5", "LatBL=48.1", "LonTR=11.6")));
		Assert.False(map.ReadPosFile(TrackTests.WriteFile("LonBL=11.5", "LatBL=48.1", "LonTR=east", "LatTR=48.2")));
		Assert.False(map.ReadPosFile("missing.pos"));
	}

	[Fact]
	public void ProjectionGoesThereAndBack()
	{
		Map map = new Map();
		map.LatBL = 47; map.LonBL = 10; map.LatTR = 48; map.LonTR = 11;
		int x, y;
		// With the box 47..48 by 10..11 drawn at 200 by 100 pixels, longitude 10.5 lies halfway
		// across at x = 100, and latitude 47 lies on the bottom row at y = 100. The top latitude
		// maps to y = 0, so y grows downward.
		map.LatLon2xy(47, 10.5, 200, 100, out x, out y);
		Assert.Equal(100, x);
		Assert.Equal(100, y);
		map.LatLon2xy(48, 11, 200, 100, out x, out y);
		Assert.Equal(0, y);

		double lat, lon;
		map.LatLon2xy(47.6, 10.3, 200, 100, out x, out y);
		map.xy2LatLon(out lat, out lon, 200, 100, x, y);
		// A round trip through whole pixels may lose up to one pixel's worth: one degree over 100
		// rows in latitude, and one degree over 200 columns in longitude.
		Assert.True(Math.Abs(lat - 47.6) <= 1.0 / 100, lat.ToString());
		Assert.True(Math.Abs(lon - 10.3) <= 1.0 / 200, lon.ToString());
	}
}
