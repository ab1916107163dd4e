using System.Collections.Generic;
using System.Xml.Serialization;


namespace Gpx
{
	/// <summary>
	/// Gestion des pistes GPS
	/// </summary>
	[XmlRoot("trk")]
	public class GpxTrack
	{
		public GpxTrack()
		{	}

		private string _name;
		[XmlElement("name")]
		public string Name
		{
			get{return _name;}
			set{_name = value;}
		} // Name

		/// <summary>
		/// Each trkseg child element becomes one segment; the list is null when there are none.
		/// </summary>
		[XmlElement("trkseg")]
		public List<GpxTrackSegment> TrackSegments;

		private string _comment;
		/// <summary>
		/// cmt is read from the child element of trk, like name.
		/// </summary>
		[XmlElement("cmt")]
		public string Comment
		{
			get{return _comment;}
			set{_comment = value;}
		} // Comment
	} // GpxTrack
} // namespace
