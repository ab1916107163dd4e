using System;

namespace maplorer
{
	/// <summary>
	/// One parsed receiver sentence. FixValid is 0 whenever the checksum fails, the sentence type
	/// is unknown or parsing throws.
	/// </summary>
	public class Nmea
	{
		// Variable Struture

		public double Latitude;
		public bool HemisphereN;
		public double Longitude;
		public bool HemisphereE;
		public double Altitude;
		public int FixValid;
		public int NumberSatellites;
		public string Time;
		public double Speed;
		public string Text;
		/// <summary>
		/// -1 marks a bearing that is not known; GGA sentences carry none.
		/// </summary>
		public double Bearing = -1;

		public Nmea()
		{
		}

		public Nmea(string Sentence)
		{
			Bearing = -1;
			Text = Sentence;

			// validate the Checksum
			if (!ValidateChecksum(Sentence))
			{
				FixValid = 0;
				return;
			}

			// Parse Sentence for relevant data
			try
			{
				String[] Fields = Sentence.Split(new Char[]{','});
				string sLatDegree, sLatMinute, sLonDegree, sLonMinute;
				if (Fields[0].CompareTo("$GPGGA") == 0)
				{
					// Get Latitude
					sLatDegree = Fields[2].Substring(0, 2);
					sLatMinute = Fields[2].Substring(2, 6);
					// Latitude comes as ddmm.mmmm: 4807.0380 gives 48 + 7.038/60 = 48.1173
					// degrees.
					Latitude = Tools.ParseString(sLatDegree) + (Tools.ParseString(sLatMinute) / 60.0);
					if (Fields[3].CompareTo("N") == 0)
					{
						HemisphereN = true;
					}
					else
					{
						HemisphereN = false;
						// Any hemisphere but N, even an empty field, is stored as south with a
						// negative value.
						Latitude *= -1;
					}

					// Get Longitude
					sLonDegree = Fields[4].Substring(0, 3);
					sLonMinute = Fields[4].Substring(3, 6);
					Longitude = Tools.ParseString(sLonDegree) + (Tools.ParseString(sLonMinute) / 60.0);
					if (Fields[5].CompareTo("E") == 0)
					{
						HemisphereE = true;
					}
					else
					{
						HemisphereE = false;
						Longitude *= -1;
					}

					// Get Altitude
					Altitude = Tools.ParseString(Fields[9]);

					// Get extra data
					FixValid = Convert.ToInt16(Fields[6]);
					NumberSatellites = Convert.ToInt16(Fields[7]);
					Time = Fields[1];
					// Records for the whole program that the receiver has sent at least one GGA
					// sentence.
					NmeaStack.KnowsGPGGA = true ;
					Bearing = -1;
					return;
				}
				else
				{
					if (Fields[0].CompareTo("$GPRMC") == 0)
					{
						// Get Latitude
						sLatDegree = Fields[3].Substring(0, 2);
						sLatMinute = Fields[3].Substring(2, 6);
						Latitude = Tools.ParseString (sLatDegree) + (Tools.ParseString(sLatMinute) / 60.0);
						if (Fields[4].CompareTo("N") == 0)
						{
							HemisphereN = true;
						}
						else
						{
							HemisphereN = false;
							Latitude *= -1;
						}

						// Get Longitude
						sLonDegree = Fields[5].Substring(0, 3);
						sLonMinute = Fields[5].Substring(3, 6);
						Longitude = Tools.ParseString (sLonDegree) + (Tools.ParseString (sLonMinute) / 60.0);
						if (Fields[6].CompareTo("E") == 0)
						{
							HemisphereE = true;
						}
						else
						{
							HemisphereE = false;
							Longitude *= -1;
						}

						// Get Extra Data
						if (Fields[2].CompareTo("A") == 0)
						{
							// RMC only says whether the fix is valid, so status A is mapped to 2
							// to count as a good fix.
							FixValid = 2;
						}
						else
						{
							FixValid = 0;
						}
						Time = Fields[1];

						Bearing = Tools.ParseString (Fields[8]);
						return;
					}
				}

			}
			catch
			{
			}
			// Reached for unknown sentence types and for malformed fields, since the catch
			// swallows index and format errors.
			FixValid = 0;
		} // Nmea.Sentence

		/// <summary>
		/// Validate The Checksum
		/// </summary>
		/// <param name="Sentence">Sentence</param>
		/// <returns>true if good, else false</returns>
		/// 
		/// Checksum every n message sentence from gps ;) : 
		/// compute and check if Checksum field is eqal to hex of calculated Checksum,
		/// if not drop that message
		/// 
		private bool ValidateChecksum(string Sentence)
		{
			int iChecksum = 0;

			char [] Chars = Sentence.ToCharArray();
			int i;
			// The XOR starts after the leading $ and stops at *, as the checksum rule requires.
			for (i = 1; i < Chars.Length; i++)
			{
				if (Chars[i] == '*') break;
				iChecksum = iChecksum ^ Chars[i];
			}
			if (i >= Chars.Length) return (false);
			// Two hex digits must follow the *, otherwise the sentence is rejected.
			if (i + 3 > Chars.Length) return (false);

			// Upper-case hex, so a sentence sent with lower-case checksum digits fails the check.
			string sHex = string.Format("{0:X2}", iChecksum);
			return (sHex.Equals(Sentence.Substring(i + 1, 2)));
		}  // ValidateCheckSum

		/// <summary>
		/// distance between current and specified Nmea
		/// </summary>
		/// <param name="pointB">a Nmea point</param>
		/// <returns></returns>
		public double Distance(Nmea pointB)
		{
			// Euclidean distance in degrees, with no earth curvature, meant only for comparing
			// nearby points.
			return (Math.Sqrt(Math.Pow(this.Latitude - pointB.Latitude, 2) + Math.Pow(this.Longitude - pointB.Longitude, 2)));
		} // Distance
	} // Nmea
} // namespace
