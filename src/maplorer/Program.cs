using System;
using System.Windows.Forms;

namespace maplorer
{
	/// <summary>
	/// Reads the GPX files named on the command line, or one picked, and shows their altitude.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Gps theGps = new Gps();
			foreach (string FileName in args)
			{
				Track aTrack = new Track();
				aTrack.Load(FileName);
				theGps.theTrackList.Tracks.Add(aTrack);
			}
			if (args.Length == 0)
			{
				Track aTrack = new Track();
				if (aTrack.Load()) theGps.theTrackList.Tracks.Add(aTrack);
			}
			Application.Run(new AltitudeForm(theGps, theGps.theTrackList.Tracks.Count > 0 ? 0 : -1));
		} // Main
	} // Program
} // namespace
