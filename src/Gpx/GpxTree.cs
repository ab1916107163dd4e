/*
 * Maps the root gpx element for XmlSerializer: version and creator are attributes, and each trk
 * child becomes a GpxTrack in tracks.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Gpx
{
	[XmlRootAttribute("gpx")]
	public class GpxTree
	{
		public GpxTree() {}

		[XmlElement("xmlns")]
		public string xmlns;
		[XmlAttribute("version")]
		public string version;
		[XmlAttribute("creator")]
		public string creator;
		private List<GpxTrack> _tracks;
		[XmlElement("trk")]
		public List<GpxTrack> tracks
		{
			get{ return _tracks; }
			set{ _tracks = value; }
		}
	} // GpxTree
} // namespace
