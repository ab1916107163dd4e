/*
 * Maps a GPX trkseg element; each trkpt child becomes one GpxTrackPoint in TrackPoints.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Gpx
{
	[XmlRootAttribute("trkseg")]
	public class GpxTrackSegment
	{
		public GpxTrackSegment()
		{	}

		[XmlElement("trkpt")]
		public List<GpxTrackPoint> TrackPoints;
	} // GpxTrackSegment
} // namespace
