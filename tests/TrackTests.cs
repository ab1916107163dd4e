/*
 * Checks the loaders and the saver of Track against GPX text that WriteFile puts into temporary
 * files; the other test classes use WriteFile too. Test parallelization is switched off for the
 * whole assembly. As a result, tests that change the thread culture or write a shared file never
 * run at the same time as others.
 */
using System.IO;
using System.Xml.Serialization;
using maplorer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrackTests
{
	/// <summary>
	/// Writes the lines into a new temporary file and returns its path.
	/// </summary>
	public static string WriteFile(params string[] lines)
	{
		// GetTempFileName creates an empty file with a unique name, and WriteAllLines then
		// overwrites it, ending each line with a newline.
		string FileName = Path.GetTempFileName();
		File.WriteAllLines(FileName, lines);
		return FileName;
	}

	[Fact]
	public void LoadReadsPointsAltitudesAndName()
	{
		string FileName = WriteFile("<gpx version=\"1.1\">", "<metadata><bounds minlat=\"48.1\" minlon=\"11.5\" maxlat=\"48.2\" maxlon=\"11.6\"/></metadata>", "<trk><trkseg>",
			"<trkpt lat=\"48.1\" lon=\"11.5\">", "<ele>500.5</ele>", "</trkpt>",
			"<trkpt lat=\"48.1\" lon=\"11.5\">", "<ele>501</ele>", "</trkpt>",
			"<trkpt lat=\"48.2\" lon=\"11.6\">", "<ele>510</ele>", "</trkpt>",
			"</trkseg></trk></gpx>");
		Track track = new Track();
		track.Load(FileName);
		// The track takes the path passed to Load as its name.
		Assert.Equal(FileName, track.Name);
		// The first two points share one position, so two points are expected from three, and the
		// first keeps altitude 500.5. The bounds element in the metadata adds no point.
		Assert.Equal(2, track.WayPointList.Count);
		Assert.Equal(48.2, track.WayPointList[1].Latitude);
		Assert.Equal(11.6, track.WayPointList[1].Longitude);
		Assert.Equal(500.5, track.WayPointList[0].Altitude);
		Assert.Equal(510, track.WayPointList[1].Altitude);
	}

	[Fact]
	public void LoadReadsEveryPointLine()
	{
		Track track = new Track();
		track.Load(WriteFile("<gpx><trk><trkseg>",
			"<trkpt lat=\"1.5\" lon=\"2.5\"><ele>10</ele></trkpt>",
			"<trkpt lat=\"3.5\" lon=\"4.5\"><ele>20</ele></trkpt>",
			"<trkpt lat=\"5.5\" lon=\"6.5\"></trkpt>",
			"<trkpt lat=\"7.5\" lon=\"8.5\"></trkpt>",
			"</trkseg></trk></gpx>"));
		Assert.Equal(new double[] { 1.5, 3.5, 5.5, 7.5 }, track.WayPointList.ConvertAll(p => p.Latitude));
		// A point without an ele element is expected to get altitude 0.
		Assert.Equal(new double[] { 10, 20, 0, 0 }, track.WayPointList.ConvertAll(p => p.Altitude));

		// Loading again replaces the earlier points instead of adding to them, and a whole
		// document on one line still yields its one point.
		track.Load(WriteFile("<gpx><trk><trkseg><trkpt lat=\"1.5\" lon=\"2.5\"><ele>10</ele></trkpt></trkseg></trk></gpx>"));
		Assert.Single(track.WayPointList);
		Assert.Equal(10, track.WayPointList[0].Altitude);

		// A point line with no closing tag and no gpx wrapper still counts as a point.
		track.Load(WriteFile("<trkpt lat=\"1.5\" lon=\"2.5\">"));
		Assert.Single(track.WayPointList);
	}

	[Fact]
	public void LoadHomemadeReadsTrksegAndWptLines()
	{
		Track track = new Track();
		track.Load_homemade(WriteFile("<gpx>",
			"<wpt lat=\"1.0\" lon=\"2.0\"></wpt>",
			"<trk><trkseg>",
			"<trkpt lat=\"3.0\" lon=\"4.0\"></trkpt>",
			"<trkpt lat=\"5.0\" lon=\"6.0\"></trkpt>",
			"</trkseg></trk>",
			"<wpt lat=\"7.0\" lon=\"8.0\"></wpt>",
			"</gpx>"));
		// Load_homemade is expected to keep both wpt and trkpt lines, in file order: 1, 3, 5, 7.
		Assert.Equal(new double[] { 1, 3, 5, 7 }, track.WayPointList.ConvertAll(p => p.Latitude));
		Assert.Equal(new double[] { 2, 4, 6, 8 }, track.WayPointList.ConvertAll(p => p.Longitude));
	}

	[Fact]
	public void LoadXml2TakesTheTrackPoints()
	{
		Track track = new Track();
		string FileName = WriteFile("<?xml version=\"1.0\"?>",
			"<gpx version=\"1.1\" creator=\"test\">",
			"<trk><name>a</name><trkseg>",
			"<trkpt lat=\"48.1\" lon=\"11.5\"><ele>500</ele></trkpt>",
			"<trkpt lat=\"48.2\" lon=\"11.6\"><ele>510</ele></trkpt>",
			"</trkseg><trkseg><trkpt lat=\"48.3\" lon=\"11.7\"/></trkseg></trk>",
			"<trk><name>empty</name></trk>",
			"</gpx>");
		track.Load_Xml2(FileName);
		// Points from every segment are joined in order, including the one without ele, and a
		// track with no segments adds none.
		Assert.Equal(new double[] { 48.1, 48.2, 48.3 }, track.WayPointList.ConvertAll(p => p.Latitude));
		Assert.Equal(new double[] { 11.5, 11.6, 11.7 }, track.WayPointList.ConvertAll(p => p.Longitude));
		using (TextReader reader = new StreamReader(FileName))
		{
			// The same file, read directly into Gpx.GpxTree, keeps the track's name element.
			Assert.Equal("a", ((Gpx.GpxTree)new XmlSerializer(typeof(Gpx.GpxTree)).Deserialize(reader)).tracks[0].Name);
		}
	}

	[Fact]
	public void SaveWritesTheTrackAsXml()
	{
		Track track = new Track();
		track.Load(WriteFile("<trkpt lat=\"48.1\" lon=\"11.5\"><ele>500</ele></trkpt>", "<trkpt lat=\"48.2\" lon=\"11.6\"><ele>510</ele></trkpt>"));
		// Save takes no path, so the test reads the file back from the path it expects Save to use
		// and deletes it before asserting.
		track.Save();
		Track saved;
		using (TextReader reader = new StreamReader(@"\maplorer.gpx"))
		{
			// Reading the file back as a Track shows that Save writes the form XmlSerializer reads
			// for that type, including the name, coordinates and altitudes.
			saved = (Track)new XmlSerializer(typeof(Track)).Deserialize(reader);
		}
		File.Delete(@"\maplorer.gpx");
		Assert.Equal(track.Name, saved.Name);
		Assert.Equal(new double[] { 48.1, 48.2 }, saved.WayPointList.ConvertAll(p => p.Latitude));
		Assert.Equal(new double[] { 500, 510 }, saved.WayPointList.ConvertAll(p => p.Altitude));
	}
}
