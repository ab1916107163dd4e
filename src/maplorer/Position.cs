namespace maplorer
{
    /// <summary>
    /// Keeps track of position. Position = position record from GPS receiver + a correction.
    /// </summary>
    public class Position : Poi
    {
        public Nmea Nmea;
		public int OffsetX;
		public int OffsetY;
        /// <summary>
        /// The offsets are added to the raw receiver x/y; with both offsets at zero the corrected
        /// position equals the raw one.
        /// </summary>
        public int CorrectedX()
        {
            return this.x + this.OffsetX;
        }
        public int CorrectedY()
        {
            return this.y + this.OffsetY;
        }
    } // class Position
} // namespace maplorer
