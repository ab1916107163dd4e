using System;
using System.IO;
using System.Windows.Forms;

namespace maplorer
{
    public class Map
    {
        //Class variable declarations
        public string FileName;

		public double LonBL; //Longitude of Bottom-Left
		public double LatBL; //Latitude of Bottom-Left
		public double LonTR; //Longitude of Top-Right
		public double LatTR; //Latitude of Top-Right

        /// <summary>
        /// Fit a map to (somewhat more) than the extremes of a track.
        /// </summary>
        public void FitMapToCurrentTrack(Track theTrack, PictureBox pictureBox1)
        {
            // A null track leaves the four corners as they were.
            if (theTrack == null)
            {
                return;
            }

            // All four corners at zero mean "no box yet", so the first record seeds them.
            LatTR = 0;
            LatBL = 0;
            LonBL = 0;
            LonTR = 0;

            // At which record of the track we start.
            int startrecord = 1;
            // Keeps track of how many data-records we have read.
            int recordcount = 1;
            // Now scan the waypointlist to find the map-size.
            foreach (Nmea theNmea in theTrack.WayPointList)
            {
                // recordcount is incremented before the test and starts at 1, so with startrecord
                // 1 every record passes (the first gives 2 >= 1).
                if (++recordcount >= startrecord)
                {
                    // The seed is taken from the first record whatever its hemisphere flags are.
                    if (LatBL == 0 && LonBL == 0 && LatTR == 0 && LonTR == 0)
                    {
                        LatBL = theNmea.Latitude;
                        LatTR = theNmea.Latitude;
                        LonBL = theNmea.Longitude;
                        LonTR = theNmea.Longitude;
                    }

                    // Every record widens the box.
                    if (theNmea.Latitude < LatBL) LatBL = theNmea.Latitude;
                    if (theNmea.Latitude > LatTR) LatTR = theNmea.Latitude;
                    if (theNmea.Longitude < LonBL) LonBL = theNmea.Longitude;
                    if (theNmea.Longitude > LonTR) LonTR = theNmea.Longitude;
                }
            }
        }

        /// <summary>
        /// Extends the area of map, so that the point (Lat,Lon) is contained
        /// </summary>
        public bool ExtendTo(double Lat, double Lon)
        {
            // Returns true only when the point lay outside the box and the box was widened.
            bool isExtended = false;

            //If not boundary initiated yet, start boundaries with this point
            if (LatBL == 0 && LonBL == 0 && LatTR == 0 && LonTR == 0)
            {
                LatTR = Lat;
                LatBL = Lat;
                LonBL = Lon;
                LonTR = Lon;
            }

            //Just check normally
            if (LatBL != 0 && LonBL != 0 && LatTR != 0 && LonTR != 0)
            {
                double latExtend = 0;
                double lonExtend = 0;
                double commonExtendRatio = 0;
                bool doExtendTR = false;
                bool doExtendBL = false;

                if (Lat > LatTR)
                {
                    // The overshoot is taken as a ratio of the corner value: LatTR 50 and Lat 51
                    // give 0.02.
                    latExtend = Math.Abs((Lat - LatTR)/LatTR);
                    isExtended = true;
                    doExtendTR = true;
                }
                if (Lon > LonTR)
                {
                    lonExtend = Math.Abs((Lon - LonTR)/LonTR);
                    isExtended = true;
                    doExtendTR = true;
                }
                if (Lat < LatBL)
                {
                    latExtend = Math.Abs((Lat - LatBL)/LatBL);
                    isExtended = true;
                    doExtendBL = true;
                }
                if (Lon < LonBL)
                {
                    lonExtend = Math.Abs((Lon - LonBL)/LonBL);
                    isExtended = true;
                    doExtendBL = true;
                }

                // Both axes use the larger ratio. With 0.02, LatTR 50 becomes 51 and LonTR 10
                // becomes 10.2.
                commonExtendRatio = Math.Max(latExtend, lonExtend);

                if (doExtendTR)
                {
                    LatTR = LatTR + commonExtendRatio*LatTR;
                    LonTR = LonTR + commonExtendRatio*LonTR;
                }
                if (doExtendBL)
                {
                    // The bottom-left corner shrinks by the same ratio of its own values.
                    LatBL = LatBL - commonExtendRatio*LatBL;
                    LonBL = LonBL - commonExtendRatio*LonBL;
                }
            }

            return isExtended;
        }

        /// <summary>
        /// ConvertDegMinSec: Converts a string representing a latitude/longitude in the form:
        ///      47d20'40.92"
        /// into a double.
        /// </summary>
        /// <returns>
        /// A double representing the information from the string.
        /// </returns>
        public double ConvertDegMinSec(string Coordinate)
        {
            Coordinate.Trim();
            double DecCoord;
            // Only the first 'd', the first ' and the first " are used. 47d20'40.92" gives 47 +
            // 20/60 + 40.92/3600 = 47.3447.
            int degidx = Coordinate.IndexOf('d');
            int minidx = Coordinate.IndexOf('\'');
            int secidx = Coordinate.IndexOf('"');

            //Coordinate = N47d20'40.92" and no decimal form
            if (degidx != -1 && minidx != -1)
            {
                //If we have no "no seconds" then adjust secidx to the full lenth of string
                if (secidx == -1)
                {
                    secidx = Coordinate.Length;
                }

                //definition of degrees, minutes and seconds
                string Deg = Coordinate.Substring(0, degidx);
                string Min = Coordinate.Substring(degidx + 1, minidx - degidx - 1);
                string Sec = Coordinate.Substring(minidx + 1, secidx - minidx - 1);

                DecCoord = Convert.ToDouble(Deg) + (Convert.ToDouble(Min) / 60) + (Convert.ToDouble(Sec) / 3600);
            } //if found deg or min sec
            else
            {
                DecCoord = Tools.ParseString(Coordinate);
            }
            return DecCoord;
        }

        /// <summary>
        /// ReadPosFile: Reads a .pos and put its information into two POINTS;
        /// SW (the Bottom-Left point) and NE (the Top-Right point)
        /// </summary>
        /// <returns>
        /// 1 if a file was read and two POINT generated
        /// 0 if no file or could not read.
        /// </returns>
        public bool ReadPosFile(string FileName)
        {
            // The file must hold four key=value lines in this order: LonBL, LatBL, LonTR, LatTR.
            if (File.Exists(FileName))
            {
                try
                {
                    FileStream MyPosFile = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                    using (StreamReader sr = new StreamReader(MyPosFile))
                    {
                        string Line;

                        // A short file returns false, but corners read before that point stay
                        // overwritten.
                        Line = sr.ReadLine();
                        if (Line == null) return false;
                        // Only the text between the first and second '=' is used. A line without
                        // '=' throws, which the catch turns into false.
                        LonBL = ConvertDegMinSec(Line.Split('=')[1]);

                        Line = sr.ReadLine();
                        if (Line == null) return false;
                        LatBL = ConvertDegMinSec(Line.Split('=')[1]);

                        Line = sr.ReadLine();
                        if (Line == null) return false;
                        LonTR = ConvertDegMinSec(Line.Split('=')[1]);

                        Line = sr.ReadLine();
                        if (Line == null) return false;
                        LatTR = ConvertDegMinSec(Line.Split('=')[1]);

                        sr.Close();
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        } //ReadPosFile

        /// <summary>
        /// LatLon2xy(BL, TR, Lat, Lon, x, y, w, h): Converts a Lat/Lon coordinates into x/y in a mapWidth x mapHeight area,
        /// within a "BottomLeft" to "TopRight" box.
        /// </summary>
        /// <returns>
        /// x and y of X/Y
        /// </returns>
        public void LatLon2xy(double Latitude, double Longitude, int mapWidth, int mapHeight, out int x, out int y)
        {
            //exclude corners
            double BLy = LatBL; //translation from Longitude to X; left margin of map
            double TRy = LatTR; //right margin of -- " --
            double BLx = LonBL; //translation from Latitude to Y; top margon
            double TRx = LonTR; //--"--

            // Longitude is scaled by the cosine of the latitude's distance above the bottom edge.
            // At LatBL the ratio is 1, and one degree higher it is about 0.99985.
            double Ratio = Math.Cos((Latitude - BLy) * Math.PI / 180);
            double xCorrect = 1;
            double xf = xCorrect * Longitude * Ratio;
            double yf = xCorrect * Latitude;

            // x runs linearly from LonBL (0) to LonTR (mapWidth). At LatBL with LonBL 10, LonTR
            // 11, width 200 and Longitude 10.5, x is 100.
            x = (int)Math.Round(((xf - BLx) * mapWidth) / (TRx - BLx));
            // Pixel y grows downward, so LatBL maps to mapHeight and LatTR maps to 0.
            y = mapHeight - (int)Math.Round((yf - BLy) * mapHeight / (TRy - BLy));

        } // LatLon2xy

        /// <summary>
        /// xy2LatLon(BL, TR, Lat, Lon, x, y, w, h): Converts a x/y coordinate in a mapWidth x mapHeight area,
        /// within a "BottomLeft" to "TopRight" box into Latitude and Longitude.
        /// </summary>
        public void xy2LatLon(out double Latitude, out double Longitude, int mapWidth, int mapHeight, int x, int y)
        {
            //exclude corners
            double BLy = LatBL; //translation from Longitude to X; left margin of map
            double TRy = LatTR; //right margin of -- " --
            double BLx = LonBL; //translation from Latitude to Y; top margon
            double TRx = LonTR; //--"--

            double xCorrect = 1;

            // The inverse of LatLon2xy. Results differ slightly because LatLon2xy rounds to whole
            // pixels.
            double xf = x*(TRx-BLx)/ mapWidth + BLx;
            double yf = (y-mapHeight)*(TRy-BLy)/mapHeight*-1 + BLy;

            // Latitude must be computed first because the cosine ratio for longitude depends on
            // it.
            Latitude = yf/xCorrect;
            double Ratio = Math.Cos((Latitude-BLy)*Math.PI/180);
            Longitude = xf/ (xCorrect*Ratio);

        } // xy2LatLon
    } // class Map
} // namespace maplorer
