/*
 * Tests Util's conversions between latitude/longitude and Maidenhead grid locators. The assembly
 * attribute runs all tests one at a time, because they share static settings, sockets and the
 * SKYSCANNER_WAV variable.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkyScanner.Tests
{
    public class UtilTests
    {
        [Fact]
        public void LatLonToGridSquareListsLongitudeBeforeLatitudeInEachPair()
        {
            Assert.Equal("JJ00aa", Util.latLonToGridSquare(0, 0));
            Assert.Equal("JO59jw", Util.latLonToGridSquare(59.95, 10.75));
        }

        [Fact]
        public void GridSquareToLatLonGivesTheCentreOfTheSubsquare()
        {
            // Both coordinates are ref values that the conversion overwrites.
            double lat = 0, lon = 0;
            Util.gridSquareToLatLon("JO59jw", ref lat, ref lon);
            Assert.Equal(59.9375, lat, 4);
            Assert.Equal(10.7917, lon, 4);
        }

        [Fact]
        public void ShortOrOddGridGivesZeroAndFourCharactersGiveTheCorner()
        {
            // Starting at 1 shows that the short locator actively sets both values to zero.
            double lat = 1, lon = 1;
            Util.gridSquareToLatLon("JO5", ref lat, ref lon);
            Assert.Equal(0, lat);
            Assert.Equal(0, lon);
            Util.gridSquareToLatLon("JO59", ref lat, ref lon);
            Assert.Equal(59, lat, 6);
            Assert.Equal(10, lon, 6);
        }
    }
}
