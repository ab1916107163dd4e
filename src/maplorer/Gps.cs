namespace maplorer
{
	/// <summary>
	/// Holds the tracks of the program.
	/// </summary>
	public class Gps
	{
		public TrackList theTrackList = new TrackList();
	} // Gps
} // namespace
