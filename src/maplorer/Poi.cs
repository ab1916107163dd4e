namespace maplorer
{
	/// <summary>
	/// A point in pixels, as the receiver's position is drawn.
	/// </summary>
	public class Poi
	{
		public int x;
		public int y;
	} // Poi
} // namespace
