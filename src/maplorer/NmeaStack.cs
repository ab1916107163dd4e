/*
 * Keeps the ten latest valid fixes in a ring buffer: AddSentence parses a sentence, stores it only
 * if its fix is valid and refreshes altitude and bearing; LastNmea returns the newest one.
 */
namespace maplorer
{
	/// <summary>
	/// Description résumée pour NmeaStack.
	/// </summary>
	public class NmeaStack
	{
		private Nmea [] Nmea;
		private int NextIndex;
		private int Nvalid;
		public double Altitude;
		public double Bearing = -1;
		private int nInvalidBearings = 0;
		public static bool KnowsGPGGA = false;

		public NmeaStack()
		{
			this.Nmea = new Nmea[10];
		}


		public bool AddSentence(string Sentence)
		{
			Nmea Nmea = new Nmea(Sentence);
			if (Nmea.FixValid > 0)
			{
				this.Nmea[NextIndex] = Nmea;

				NextIndex ++;
				if (Nvalid < 10) Nvalid ++;
				// Wrapping past slot 9 lets the eleventh valid sentence overwrite the first.
				if (NextIndex > 9) NextIndex = 0;

				if (Nmea.Altitude != 0) this.Altitude = Nmea.Altitude;

				if ((Nmea.Bearing != -1) && (Nmea.Bearing != 0))
				{
					Bearing = Nmea.Bearing;
					nInvalidBearings = 0;
				} // else Bearing remember old value
				else
				{
					nInvalidBearings ++;
					// Missing bearings (-1 or 0) keep the old value for up to 50 valid fixes in a
					// row.
					if (nInvalidBearings > 50)
					{
						Bearing = -1;   // remove old value
					}
				}

				return (true);
			}
			return (false);
		} 

		//gibt den letzten NMEA-Satz zurück
		public Nmea LastNmea()
		{
			if (Nvalid <= 0)
			{
				return (new Nmea("invalid"));
			}
			if (NextIndex > 0)
				return (this.Nmea[NextIndex - 1]);
			else
				return (this.Nmea[9]);
		}
	} // NmeaStack
} // namespace
