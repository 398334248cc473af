/*
 * Checks UomHelper, which turns decimal inches into text for each unit name and reads such text
 * back, together with NumericSpelling.ToVerbal. The constants are the full unit names as they are
 * passed in. The expected strings are compared exactly, spacing included.
 */
using Xunit;

namespace BrabeFen.Tests
{
    public class UomHelperTests
    {
        private const string Inc = "Inches-double(INC)";
        private const string Inf = "Inches-Fraction(INF)";
        private const string Fif = "Feet-Inches-Fraction(FIF)";
        private const string Fis = "Feet-Inches-Sixteenths(FIS)";
        private readonly UomHelper uom = new UomHelper();

        [Fact]
        public void ConvertsMetricLengthsToInches()
        {
            // 1 m is about 39.37 in, and the metric check accepts "METERS" in capitals.
            Assert.Equal(39.37, uom.Meters2Inches(1), 2);
            Assert.Equal(1, uom.Millimeters2Inches(25.4), 9);
            Assert.Equal(1, uom.Centimeters2Inches(2.54), 9);
            Assert.True(uom.IsMetricMode("METERS"));
            Assert.False(uom.IsMetricMode(Inc));
        }

        [Fact]
        public void FormatsInchesInEveryUnit()
        {
            // 63.5 in is 5 ft (60 in) plus 3 1/2 in, and in FIS the half becomes 08 sixteenths.
            // 63.5 × 2.54 = 161.29, shown as 161.3 cm or 1.6 M. An unknown unit gives the plain
            // number.
            Assert.Equal("63.500", uom.Dec2UserUnits(63.5, Inc));
            Assert.Equal("63 1/2\"", uom.Dec2UserUnits(63.5, Inf));
            Assert.Equal("5'- 3 1/2\"", uom.Dec2UserUnits(63.5, Fif));
            Assert.Equal("05-03-08", uom.Dec2UserUnits(63.5, Fis));
            Assert.Equal("161.3 cm", uom.Dec2UserUnits(63.5, "Centimeters"));
            Assert.Equal("1.6 M", uom.Dec2UserUnits(63.5, "Meters"));
            Assert.Equal("63.5", uom.Dec2UserUnits(63.5, "Furlongs"));
            // 2.97 × 16 is 47.52, which rounds to 48/16, a whole 3 inches.
            Assert.Equal("3\"", uom.Dec2Inf(2.97));
            Assert.Equal("02-06-08", uom.Dec2Fis(30.5));
        }

        [Fact]
        public void Dec2UserUnitsSwitchesToSmallerUnitsForShortLengths()
        {
            // Under a foot, FIF drops the feet; 10 in asked for in Meters comes out in
            // centimetres.
            Assert.Equal("12 1/2\"", uom.Dec2UserUnits(12.5, Fif));
            Assert.Equal("25.4 cm", uom.Dec2UserUnits(10, "Meters"));
        }

        [Fact]
        public void FractionsReduceAndZeroDenominatorMeansHundredths()
        {
            // Every result fits halving both parts while both are even: 12/16 becomes 3/4, 50/100
            // becomes 25/50, and 8/100 becomes 2/25. Zero gives "".
            Assert.Equal("3/4", uom.Dec2Frac(0.75, 16));
            Assert.Equal("", uom.Dec2Frac(0, 16));
            Assert.Equal("25/50", uom.Dec2Frac(0.5, 0));
            Assert.Equal("2/25", uom.Dec2Frac(0.08, 0));
            Assert.Equal("", uom.Dec2Fif(0, 16));
        }

        [Fact]
        public void Dec2FisCarriesSixteenSixteenthsIntoTheInches()
        {
            // 30.99 is 2 ft 6.99 in. 0.99 × 16 = 15.84 rounds to 16 sixteenths, which is carried
            // as a whole inch.
            Assert.Equal("02-07-00", uom.Dec2Fis(30.99));
        }

        [Fact]
        public void ParsesFeetInchesForms()
        {
            // 24 + 6 + 8/16 = 30.5; unreadable text gives 0.
            Assert.Equal(30.5, uom.Fis2Dec("02-06-08"));
            Assert.Equal(0, uom.Fis2Dec("abc"));
            Assert.True(uom.IsFis("1-2-3"));
            Assert.Equal(63.5, uom.Fif2Double("5' 3 1/2\""));
            Assert.Equal(63, uom.Fif2Double("5' 3\""));
            Assert.Equal("63 1/2\"", uom.Fif2Inf("5' 3 1/2\""));
            // 13.4 goes to the nearest multiple of 5, which is 15; the true flag sends 2.1 up to
            // 3.
            Assert.Equal(15, uom.Round2Nearest(13.4, 5));
            Assert.Equal(3, uom.Round2Nearest(2.1, 1, true));
        }

        [Fact]
        public void AutoDetectTestsIntegerThenDashesThenQuotes()
        {
            Assert.Equal("INC", uom.UnitsOfMeasureTypeAutoDetect("36"));
            // Dashes are tested before quotes, so this reads as FIS despite the quote.
            Assert.Equal("FIS", uom.UnitsOfMeasureTypeAutoDetect("1-2-3\""));
            Assert.Equal("FIF", uom.UnitsOfMeasureTypeAutoDetect("5' 3\""));
            Assert.Equal("", uom.UnitsOfMeasureTypeAutoDetect("abc"));
        }

        [Fact]
        public void SpeaksLengthsInWords()
        {
            var fif = uom.Dec2UserUnits(63.5, Fif);
            // The double spaces around "half" are part of the expected text.
            Assert.Equal("five feet three and one  half  inches", uom.UserUnits2SpokenWords(Fif, fif));
            // In INF the digits are not spelled out.
            Assert.Equal("3 inches", uom.UserUnits2SpokenWords(Inf, uom.Dec2UserUnits(3, Inf)));
            Assert.Equal("five feet three inches", uom.UserUnits2SpokenWords(Fif, uom.Dec2UserUnits(63, Fif)));
            Assert.Equal("one  half  inches", uom.UserUnits2SpokenWords(Inf, uom.Dec2UserUnits(0.5, Inf, true, false)));
        }

        [Fact]
        public void SpeaksEachUnitInItsOwnWay()
        {
            Assert.Equal("12.5 inches", uom.Inf2SpokenWord("12.5"));
            Assert.Equal("zero and three  quarters  inches", uom.Inf2SpokenWord("0 3/4\""));
            Assert.Equal("one and three sixteenths inches", uom.Inf2SpokenWord("1 3/16\""));
            Assert.Equal("zero inches", uom.Inf2SpokenWord("abc"));
            Assert.Equal("02 feet and 06 inches and 08 sixteenths", uom.UserUnits2SpokenWords(Fis, "02-06-08"));
            Assert.Equal("1.6 Meters", uom.UserUnits2SpokenWords("Meters", "1.6 M"));
            Assert.Equal("7.6 Centimeters", uom.UserUnits2SpokenWords("Centimeters", "7.6 cm"));
        }

        [Fact]
        public void ToVerbalSpellsNumbersInWords()
        {
            // ToVerbal spells each three-digit group with its scale word. int.MaxValue splits into
            // 2, 147, 483 and 647, which the four entries of Scales cover.
            Assert.Equal("zero", NumericSpelling.ToVerbal(0));
            Assert.Equal("sixteen", NumericSpelling.ToVerbal(16));
            Assert.Equal("forty", NumericSpelling.ToVerbal(40));
            Assert.Equal("twenty-one", NumericSpelling.ToVerbal(21));
            Assert.Equal("one hundred five", NumericSpelling.ToVerbal(105));
            Assert.Equal("two thousand five hundred", NumericSpelling.ToVerbal(2500));
            Assert.Equal("three million", NumericSpelling.ToVerbal(3000000));
            Assert.Equal("two billion one hundred forty-seven million four hundred eighty-three thousand six hundred forty-seven",
                NumericSpelling.ToVerbal(int.MaxValue));
        }
    }
}
