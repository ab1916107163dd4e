/*
 * Checks how Nmea parses single NMEA sentences and which fixes NmeaStack keeps. FixValid is
 * expected to be 1 for a GGA sentence and 2 for an RMC sentence. It is expected to be 0 for a
 * wrong or missing checksum, a sentence type that is not handled, or a number that does not parse.
 */
using System.Globalization;
using System.Threading;
using maplorer;
using Xunit;

public class NmeaTests
{
	/// <summary>
	/// A GGA sentence with its checksum.
	/// </summary>
	static string Gga(string time, string altitude)
	{
		// Only the time and altitude fields vary; the position and the other fields stay fixed.
		string body = "GPGGA," + time + ",4807.038,N,01131.000,E,1,08,0.9," + altitude + ",M,46.9,M,,";
		// The checksum XORs every character between '$' and '*', and X2 writes it as two
		// upper-case hex digits.
		int checksum = 0;
		foreach (char c in body) checksum ^= c;
		return "$" + body + "*" + checksum.ToString("X2");
	}

	[Fact]
	public void SentencesGiveTheirFields()
	{
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// A German culture uses a decimal comma, so parsing under it shows that numbers are read
		// the same whatever the current culture. The finally block restores the thread's culture
		// even if the constructor throws.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		Nmea gga;
		try
		{
			gga = new Nmea("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47");
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
		Assert.Equal(1, gga.FixValid);
		// The latitude field 4807.038 is degrees and minutes, 48 + 7.038/60 = 48.1173, and the
		// longitude field 01131.000 gives 11 + 31/60 = 11.516667.
		Assert.Equal(48.1173, gga.Latitude, 6);
		Assert.Equal(11.516667, gga.Longitude, 6);
		Assert.True(gga.HemisphereN && gga.HemisphereE);
		Assert.Equal(545.4, gga.Altitude, 6);
		Assert.Equal(8, gga.NumberSatellites);
		Assert.Equal("123519", gga.Time);
		// A GGA sentence carries no course, so its bearing is expected to be -1.
		Assert.Equal(-1, gga.Bearing);

		Nmea rmc = new Nmea("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A");
		Assert.Equal(2, rmc.FixValid);
		Assert.Equal(84.4, rmc.Bearing, 6);

		// South and west are negative; an empty course reads 0 and the fix stays valid.
		rmc = new Nmea("$GPRMC,123519,A,4807.038,S,01131.000,W,022.4,,230394,003.1,W*43");
		Assert.Equal(2, rmc.FixValid);
		Assert.Equal(-48.1173, rmc.Latitude, 6);
		Assert.Equal(-11.516667, rmc.Longitude, 6);
		Assert.Equal(0, rmc.Bearing);
	}

	[Fact]
	public void BadSentencesAreNoFix()
	{
		Assert.Equal(0, new Nmea("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*48").FixValid);
		Assert.Equal(0, new Nmea("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,").FixValid);
		Assert.Equal(0, new Nmea("$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1*39").FixValid);
		// The 'x' inside the latitude stops the number from parsing, and the result is expected to
		// be no fix rather than an exception.
		Assert.Equal(0, new Nmea("$GPGGA,123519,48x7.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*0F").FixValid);
	}

	[Fact]
	public void StackKeepsTheLatestFixes()
	{
		NmeaStack stack = new NmeaStack();
		// An empty stack still returns a sentence, one that has no fix.
		Assert.Equal(0, stack.LastNmea().FixValid);
		for (int i = 1; i <= 11; i++)
		{
			Assert.True(stack.AddSentence(Gga("0000" + i.ToString("00"), "500")));
		}
		Assert.Equal("000011", stack.LastNmea().Time);
		// Changing the altitude after the checksum was computed makes the checksum wrong, so the
		// stack refuses the sentence and the last fix stays at 000011.
		Assert.False(stack.AddSentence(Gga("000012", "600").Replace(",600,", ",601,")));
		Assert.Equal("000011", stack.LastNmea().Time);

		// An altitude of 0 or an empty one is missing: the old one stays.
		Assert.True(stack.AddSentence(Gga("000013", "0")));
		Assert.True(stack.AddSentence(Gga("000014", "")));
		Assert.Equal(500, stack.Altitude);

		// A missing bearing keeps the old one for 50 fixes, then -1.
		Assert.True(stack.AddSentence("$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A"));
		// Fifty GGA fixes that carry no bearing still report the RMC's 84.4, and the fifty-first
		// gives -1.
		for (int i = 0; i < 50; i++) stack.AddSentence(Gga("000015", "500"));
		Assert.Equal(84.4, stack.Bearing, 6);
		stack.AddSentence(Gga("000016", "500"));
		Assert.Equal(-1, stack.Bearing);
	}
}
