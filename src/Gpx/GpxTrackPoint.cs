/*
 * Maps a GPX trkpt element for XmlSerializer: lat and lon are read from attributes as doubles, and
 * the optional desc child fills Description.
 */
using System.Xml.Serialization;


namespace Gpx
{
	/// <summary>
	/// Gestion des points GPS
	/// </summary>
	[XmlRoot("trkpt")]
	public class GpxTrackPoint
	{
		// Constructeur
		public GpxTrackPoint()
		{	}

		// Latitude
		private double _lat;
		[XmlAttribute(DataType = "double", AttributeName = "lat")]
		public double Lat
		{
			get { return _lat; }
			set{ _lat = value; }
		}

		// Longitude
		private double _lon;
		[XmlAttribute(DataType = "double", AttributeName = "lon")]
		public double Lon
		{
			get { return _lon; }
			set{ _lon = value; }
		}

		// Description du point
		private string _description;
		/// <summary>
		/// When a point has no desc element, Description keeps its default null.
		/// </summary>
		[XmlElement("desc")]
		public string Description
		{
			get{ return _description; }
			set{ _description = value; }
		}
	}
}
