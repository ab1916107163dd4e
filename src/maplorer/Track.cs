using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Gpx;
using System.Windows.Forms;

namespace maplorer
{
	/// <summary>
	/// Listado de tracks
	/// </summary>
	public class TrackList
	{
		public Track CurrentTrack = new Track();
		public List<Track> Tracks = new List<Track>();
	} // TrackList

	/// <summary>
	/// Track class, stores waypoints
	/// </summary>
	public class Track
	{
		public int OffsetX;
		public int OffsetY;
		public string Name;
		public bool visible = true;
		public List<Nmea> WayPointList = new List<Nmea>();

		public Track() {}

		public override string ToString()
		{
			return (Name);
		} // ToString

		public void AddWayPoint(Nmea Nmea)
		{
			// The first point is always kept, since there is nothing to compare it with.
			if (WayPointList.Count == 0) WayPointList.Add(Nmea);
			else
			{
				// Distance is in plain degrees, so a point is dropped when it lies within 0.000001
				// of the last one; this keeps repeated fixes from piling up while standing still.
				double D = Nmea.Distance(WayPointList[WayPointList.Count - 1]);
				if (D > 0.000001) WayPointList.Add(Nmea);
			}
		} // AddWayPoint

		/// <summary>
		/// Load any
		/// </summary>
		/// <returns></returns>
		public bool Load()
		{
			FileChooser FC = new FileChooser(FileChooser.ChooserType.FileChooser);
			FC.ShowDialog();
			// A negative SelectedIndex means nothing was picked, and the track is left untouched.
			if (FC.SelectedIndex > -1)
			{
				Load(FC.SelectedFile);
				return (true);
			}
			return (false);
		} // Load

		// carga gpx
		public bool Load_Xml1()
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "GPX|*.gpx|All files|*.*";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog1.FileName;
				string tmpFileName = fileName + ".tmp";

				using (StreamReader sr = new StreamReader(fileName, System.Text.Encoding.Default))
				{
					using (StreamWriter sw = new StreamWriter(tmpFileName))
					{
						int i = -1;

						string line;
						string Test;
						string s;
						while ((line = sr.ReadLine()) != null)
						{
							Test = line.ToUpper();
							// The match is done on an upper-cased copy so any casing of the gpx
							// tag is found, while the original line is what gets written out.
							i = Test.IndexOf("<GPX");

							if (i != -1)
							{
								s = line.Substring(0, i);
								sw.WriteLine(s);
								// The root tag is rewritten bare, so that whatever attributes it
								// had are not kept in the temporary copy.
								sw.WriteLine("<gpx >");
								line = line.Substring(i);
								i = line.IndexOf(">", 0);
								if (i != -1)
								{
									s = line.Substring(i, line.Length - i);
									sw.WriteLine(s);
								}
								else
								{
									i = -1;
									// When the root tag spans several lines, lines are skipped
									// until one holds the closing angle bracket.
									while (i == -1 && ((line = sr.ReadLine()) != null))
									{
										i = line.IndexOf(">");
									}
									if (i != -1)
									{
										line = line.Substring(i, line.Length - i);
									}
									sw.WriteLine(line);
								}

								i = -1;
							}
							else
							{
								sw.WriteLine(line);
							}
						}
					}
				}

				// Points are read from the temporary copy, which is deleted right after; an
				// exception in Load leaves the .tmp file on disk.
				Load(tmpFileName);
				this.Name = fileName;

				File.Delete(tmpFileName);
				return (true);
			}


			return (false);
		} // Load_Xml1

		/// <summary>
		/// Load GPX format
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns></returns>
		public bool Load_Xml2(string FileName)
		{
			XmlSerializer mySerializer = new System.Xml.Serialization.XmlSerializer (typeof(GpxTree));
			// Pour lire le fichier et le désérialiser,
			// nous devons l'ouvrir pour la lecture avec un TextReader
			GpxTree myGpxTree;
			using (TextReader myFileReader = new StreamReader(FileName))
			{
				// Appeler la méthode Deserialize 
				//  convertir le flux en un objet
				myGpxTree = (GpxTree)mySerializer.Deserialize(myFileReader);
			}

			WayPointList = new List<Nmea>();
			if (myGpxTree.tracks == null) return (true);
			foreach (GpxTrack aTrack in myGpxTree.tracks)
			{
				// A trk without trkseg has a null list and gives no point.
				if (aTrack.TrackSegments == null) continue;
				foreach (GpxTrackSegment aSegment in aTrack.TrackSegments)
				{
					if (aSegment.TrackPoints == null) continue;
					foreach (GpxTrackPoint aPoint in aSegment.TrackPoints)
					{
						Nmea Nmea = new Nmea();
						Nmea.Latitude = aPoint.Lat;
						Nmea.Longitude = aPoint.Lon;
						AddWayPoint(Nmea);
					}
				}
			}
			return (true);
		} // Load_Xml2

		/// <summary>
		/// Load GPX format
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns></returns>
		public bool Load_homemade(string FileName)
		{ 
			string line;
			using (System.IO.TextReader Stream = new StreamReader (FileName))
			{
				// Each load starts a new list, so earlier points are discarded even when the file
				// yields none.
				WayPointList = new List<Nmea>();
				while ((line = Stream.ReadLine()) != null)
				{
					if ((line.IndexOf("<trkseg>") != -1) || (line.IndexOf("<trkpt") != -1) || (line.IndexOf("<wpt") != -1))
					{
						// After a trkseg tag the point is expected on the next line; any other layout
						// stops the whole read, not just that entry.
						if (line.IndexOf("<trkseg>") != -1)
						{
							line = Stream.ReadLine();
						}
						if ((line == null) || (line.IndexOf("<trkpt") == -1 && line.IndexOf("<wpt") == -1))
						{
							break;
						}

						// Get latitude & longitude
						int iLatStart = line.IndexOf("lat=\"");
						int iLonStart = line.IndexOf("lon=\"");
						if ((iLatStart == -1) || (iLonStart == -1))
						{
							break;
						}

						// The offset of 5 skips the five characters of lat=" or lon=" so only the
						// number between the quotes is taken.
						int iLatEnd = line.IndexOf("\"", iLatStart + 5);
						int iLonEnd = line.IndexOf("\"", iLonStart + 5);
						if (iLatEnd == -1 || iLonEnd == -1)
						{
							break;
						}

						Nmea Nmea = new Nmea();
						Nmea.Latitude = Tools.ParseString(line.Substring(iLatStart + 5, iLatEnd - iLatStart - 5));
						Nmea.Longitude = Tools.ParseString(line.Substring(iLonStart + 5, iLonEnd - iLonStart - 5));

						AddWayPoint(Nmea);
					} // if <trk...
				} // while
			}
			return (true);
		} // Load_homemade


		/// <summary>
		/// Load GPX format
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns></returns>
		public bool Load(string FileName)
		{ 
			string line;
			using (System.IO.TextReader Stream = new StreamReader (FileName))
			{
				// Every line holding lat=" is taken as a point, whatever its tag, so waypoints and
				// track points end up in one list; the metadata's bounds are no point.
				WayPointList = new List<Nmea>();
				int i;
				string next = null;
				while ((line = next ?? Stream.ReadLine()) != null)
				{
					next = null;
					if (line.IndexOf("lat=\"") != -1 && line.IndexOf("<bounds") == -1)
					{
						// Get latitude & longitude
						int iLatStart = line.IndexOf("lat=\"");
						int iLonStart = line.IndexOf("lon=\"");
						// A line with lat but no lon, or an unclosed quote, ends the read early and
						// keeps the points found so far.
						if ((iLatStart == -1) || (iLonStart == -1))
						{
							break;
						}

						int iLatEnd = line.IndexOf("\"", iLatStart + 5);
						int iLonEnd = line.IndexOf("\"", iLonStart + 5);

						if (iLatEnd == -1 || iLonEnd == -1)
						{
							break;
						}
						Nmea Nmea = new Nmea();
						Nmea.Latitude = Tools.ParseString(line.Substring(iLatStart + 5, iLatEnd - iLatStart - 5));
						Nmea.Longitude = Tools.ParseString(line.Substring(iLonStart + 5, iLonEnd - iLonStart - 5));

						// Elevation is looked for on the same line first, then on the next one, unless
						// that one is a point of its own, which is left for the loop.
						if (line.IndexOf("<ele>") == -1)
						{
							next = Stream.ReadLine();
							if (next != null && next.IndexOf("lat=\"") == -1)
							{
								line = next;
								next = null;
							}
						}
						if (line.IndexOf("<ele>") != -1)
						{
							// get height
							i = line.IndexOf("<ele>");
							if (i != -1)
							{
								int j = line.IndexOf("</ele>", i + 5);
								if (j != -1)
								{
									// The offset of 5 skips the five characters of the ele tag; with
									// no ele tag, Altitude stays 0.
									Nmea.Altitude = Tools.ParseString(line.Substring(i + 5, j - i - 5));
								}
							}
						}
						AddWayPoint(Nmea);
					} // if <trk...
				} // while
				// The track is named after the file path it was read from.
				Name = FileName;
			}
			return (true);
		} // Load

		public bool LoadPropXml()
		{
			try
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog();
				openFileDialog1.Filter = "GPX|*.gpx|All files|*.*";

				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					string s = openFileDialog1.FileName;
					XmlSerializer mySerializer = new XmlSerializer(typeof(Track));
					// Pour lire le fichier et le désérialiser,
					// nous devons l'ouvrir pour la lecture avec un TextReader
					using (TextReader myFileReader = new StreamReader(s))
					{
						// Appeler la méthode Deserialize 
						//  convertir le flux en un objet
						Track myTrack = (Track)mySerializer.Deserialize(myFileReader);
						Name = myTrack.Name;
						WayPointList = myTrack.WayPointList;
					}
					return (true);
				}

			}
			catch (Exception)
			{
				// If the chosen file fails, a fixed file at the root of the device is tried
				// instead; a failure there is not caught.
				string s = @"\maplorer.gpx";
				XmlSerializer mySerializer = new XmlSerializer(typeof(Track));
				// Pour lire le fichier et le désérialiser,
				// nous devons l'ouvrir pour la lecture avec un TextReader
				using (TextReader myFileReader = new StreamReader(s))
				{
					// Appeler la méthode Deserialize 
					//  convertir le flux en un objet
					Track myTrack = (Track)mySerializer.Deserialize(myFileReader);
					Name = myTrack.Name;
					WayPointList = myTrack.WayPointList;
				}
				return (true);
			}
			return (false);
		} // LoadPropXml

		public void Save()
		{
			// set a default name:
			string s = @"\maplorer.gpx";
			XmlSerializer mySerializer = new XmlSerializer(typeof(Track));
			TextWriter myFileWriter = new StreamWriter(s);
			mySerializer.Serialize(myFileWriter, this);
			myFileWriter.Close();
		} // Save
	} // Track

} // namespace
