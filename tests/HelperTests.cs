/*
 * Checks NumHelper, PropertyHelper, StringHelper, ImageHelper and the MultipleSort extension
 * against fixed inputs and exact expected outputs. The nested Board is the object that the
 * reflection helpers read and write. The relative-time checks measure from DateTime.Now, taken
 * once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Xunit;

namespace BrabeFen.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Only Name has a DisplayName. Pieces and Length are nullable, so writing them needs
        /// conversion to nullable types. Label is read-only and computed.
        /// </summary>
        public class Board
        {
            [DisplayName("Board name")]
            public string Name { get; set; }
            public int Count { get; set; }
            public int? Pieces { get; set; }
            public double? Length { get; set; }
            public string Label => Name + Count;
        }

        private readonly NumHelper num = new NumHelper();
        private readonly PropertyHelper property = new PropertyHelper();
        private readonly StringHelper text = new StringHelper();

        [Fact]
        public void ResizesABitmapToExactlyTheSizeAsked()
        {
            using (var original = new Bitmap(4, 4))
            {
                var resized = new ImageHelper().ResizeBitmap(original, new Size(10, 6));
                Assert.NotSame(original, resized);
                Assert.Equal(new Size(10, 6), resized.Size);
            }
        }

        [Fact]
        public void SortsByPropertyNamesThenBy()
        {
            // Count ascending puts b first. a and c tie on 2, and Name descending breaks the tie,
            // giving b, c, a.
            var boards = new[] { new Board { Name = "a", Count = 2 }, new Board { Name = "b", Count = 1 }, new Board { Name = "c", Count = 2 } };
            var sorted = boards.MultipleSort(new List<Tuple<string, string>> { Tuple.Create("Count", "asc"), Tuple.Create("Name", "desc") });
            Assert.Equal(new[] { "b", "c", "a" }, sorted.Select(b => b.Name));
            // With the direction written "ASC", the expected order is c, b, a, which is
            // descending.
            sorted = boards.MultipleSort(new List<Tuple<string, string>> { Tuple.Create("Name", "ASC") });
            Assert.Equal(new[] { "c", "b", "a" }, sorted.Select(b => b.Name));
            // An empty or null sort list returns the very same array instance.
            Assert.Same(boards, boards.MultipleSort(new List<Tuple<string, string>>()));
            Assert.Same(boards, boards.MultipleSort(null));
        }

        [Fact]
        public void ParsesNumbersFromText()
        {
            Assert.True(num.IsNumeric("1.5"));
            Assert.False(num.IsNumeric("abc"));
            Assert.True(num.IsDouble("1e3"));
            Assert.False(num.IsInt("1.5"));
            Assert.Equal(12, num.EnsureIntOrZero(" 12 "));
            Assert.Equal(0, num.EnsureIntOrZero("abc"));
            // With no digits argument the double is rounded to four places, so 1.23456 becomes
            // 1.2346; passing null keeps every digit.
            Assert.Equal(1.2346, num.EnsureDoubleOrZero("1.23456"));
            Assert.Equal(1.23456, num.EnsureDoubleOrZero("1.23456", null));
            Assert.Equal(0, num.EnsureDoubleOrZero("abc"));
            Assert.Equal(2.5f, num.EnsureFloatOrZero("2.50004"));
            Assert.Equal(1.5, num.NumberString2Double("1.5"));
            Assert.Null(num.NumberString2Double("abc"));
            // The expected 126 means the digits on both sides of "ft" are read as one number. Text
            // with no digits gives null.
            Assert.Equal(126, num.VBVal("12 ft 6"));
            Assert.Null(num.VBVal("ft"));
        }

        [Fact]
        public void RoundsAndTestsParity()
        {
            Assert.True(num.IsWholeNumber(4.0));
            Assert.False(num.IsWholeNumber(4.5));
            // Both expected values lie above the input: 2.1 gives 4, and −3.5 gives −2.
            Assert.Equal(4, num.NearestEven(2.1));
            Assert.Equal(-2, num.NearestEven(-3.5));
            Assert.True(num.IsOdd(-3));
            Assert.True(num.IsEven(0));
            // 17 goes up to the multiple 20; a multiple of 0 leaves the value unchanged.
            Assert.Equal(20, num.ForceInt2Multiple(17, 5));
            Assert.Equal(17, num.ForceInt2Multiple(17, 0));
            // 2.30 × 16 is 36.8, which rounds to 37/16 = 2.3125; a denominator of 0 gives the
            // whole number 2.
            Assert.Equal(2.3125, num.Round2NearestFracInch(2.30, 16));
            Assert.Equal(2, num.Round2NearestFracInch(2.30, 0));
            Assert.Equal(3.14, num.CutMyDoubleByDecimalLength(3.14159, 2));
            Assert.Equal(0, num.CutMyDoubleByDecimalLength(1.23456E-05, 2));
            // A double keeps no trailing zero, so 2.50 counts one place. 1.5E-05 counts the six
            // places of 0.000015, not its exponent form.
            Assert.Equal(1, num.GetDecimalCount(2.50));
            Assert.Equal(6, num.GetDecimalCount(1.5E-05));
        }

        [Fact]
        public void LabelsNumbers()
        {
            Assert.Equal("112th", num.AddOrdinal(112));
            Assert.Equal("21st", num.AddOrdinal(21));
            Assert.Equal("32nd", num.AddOrdinal(32));
            Assert.Equal("43rd", num.AddOrdinal(43));
            Assert.Equal("0", num.AddOrdinal(0));
            // Letters start at 0: 0 is A and 27 is AB.
            Assert.Equal("A", num.NumToLetters(0));
            Assert.Equal("AB", num.NumToLetters(27));
        }

        [Fact]
        public void CountsBoardFeetOnWholeInches()
        {
            // Sizes go to whole inches, so 1 × 6 × 96 / 144 gives 4 board feet; a zero length
            // gives 0.
            Assert.Equal(4, num.GetBoardFeet(0.75, 5.5, 96));
            Assert.Equal(0, num.GetBoardFeet(1, 6, 0));
        }

        [Fact]
        public void ReadsAndWritesPropertiesByName()
        {
            var board = new Board { Name = "oak" };
            // Each value is converted to the property's type: "5" to int, 7.0 to int?, "2.5" to
            // double?, and 12 to the string "12".
            property.SetPropValue(board, "Count", "5");
            property.SetPropValue(board, "Pieces", 7.0);
            property.SetPropValue(board, "Length", "2.5");
            property.SetPropValue(board, "Name", 12);
            Assert.Equal(new object[] { 5, 7, 2.5, "12" }, new[] { board.Count, board.Pieces, board.Length, property.GetPropValue(board, "Name") });
            Assert.Null(property.GetPropValue(board, "Missing"));
            // Reading a missing property gives null, but writing one throws
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => property.SetPropValue(board, "Missing", 1));
            property.ReplaceInPropValue(board, "Name", "1", "x");
            Assert.Equal("x2", board.Name);
            property.SetPropValue(board, "Name", null);
            property.ReplaceInPropValue(board, "Name", "1", "x");
            Assert.Null(board.Name);
            Assert.Equal(new[] { "Name", "Count", "Pieces", "Length", "Label" }, property.GetPropertyNames(typeof(Board)));
            Assert.Equal(new[] { "Name", "Label" }, property.GetProperties(board, typeof(string), false).Select(p => p.Name));
            Assert.Equal(3, property.GetProperties(board, typeof(string), true).Count);
        }

        [Fact]
        public void CopiesAndComparesWholeObjects()
        {
            var source = new Board { Name = "oak", Count = 3, Length = 1.5 };
            var copy = new Board();
            // After copying, Pieces is null on both objects, so they are exact dupes; setting
            // Pieces on the copy alone breaks that.
            property.CopyProperties(typeof(Board), source, copy);
            Assert.True(property.AreExactDupes(typeof(Board), source, copy));
            copy.Pieces = 1;
            Assert.False(property.AreExactDupes(typeof(Board), source, copy));
            Assert.Equal("Board name", property.GetAttributeDisplayName(typeof(Board).GetProperty("Name")));
            Assert.Null(property.GetAttributeDisplayName(typeof(Board).GetProperty("Count")));
        }

        [Fact]
        public void ShapesText()
        {
            Assert.Equal("Hello World", text.ToTitleCase("HELLO world"));
            // The slash and the run of trailing dots each end up as a single underscore.
            Assert.Equal("a_b_", text.MakeValidFileName("a/b..."));
            Assert.True(text.HasSpecialChars("a-b"));
            Assert.False(text.HasSpecialChars("a b"));
            // With true, a capital run such as HTML stays together as one word; with false,
            // HTMLText stays joined.
            Assert.Equal("This Is HTML Text", text.AddSpacesToSentence("ThisIsHTMLText", true));
            Assert.Equal("This Is HTMLText", text.AddSpacesToSentence("ThisIsHTMLText", false));
            Assert.Equal("item0000000002", text.PadNumbers("item2"));
            // Each hex digit gives four bits: A becomes 1010 and 3 becomes 0011. An invalid digit
            // gives "".
            Assert.Equal("10100011", text.Hex2Binary("A3"));
            Assert.Equal("", text.Hex2Binary("G"));
        }

        [Fact]
        public void TellsTimeRelativeToNow()
        {
            // A four-digit group followed by six dash-separated groups of one to three digits.
            Assert.Matches(@"^\d{4}(-\d{1,3}){6}$", text.GetDateUid());
            var now = DateTime.Now;
            Assert.Equal("3 days ago", text.DateTime2RelativeTime(now.AddDays(-3)));
            Assert.Equal("", text.DateTime2RelativeTime(null));
            // 90 seconds reads "a minute ago", 90 minutes "an hour ago", and 30 hours "yesterday".
            Assert.Equal("a minute ago", text.DateTime2RelativeTime(now.AddSeconds(-90)));
            Assert.Equal("an hour ago", text.DateTime2RelativeTime(now.AddMinutes(-90)));
            Assert.Equal("5 hours ago", text.DateTime2RelativeTime(now.AddHours(-5)));
            Assert.Equal("yesterday", text.DateTime2RelativeTime(now.AddHours(-30)));
            Assert.Equal("2 months ago", text.DateTime2RelativeTime(now.AddDays(-65)));
            Assert.Equal("one year ago", text.DateTime2RelativeTime(now.AddDays(-362)));
            Assert.Equal("2 years ago", text.DateTime2RelativeTime(now.AddDays(-800)));
        }

        [Fact]
        public void PicksDisplayColoursAndSpinners()
        {
            Assert.Contains(text.MagicWand(), new[] { @"\", "/", "|", "-" });
            Assert.Equal("#00FF00", text.GetHtmlColorByPercentage(100));
            Assert.Equal("#00FFFF", text.GetHtmlColorByPercentage(75));
            Assert.Equal("#FFFFFF", text.GetHtmlColorByPercentage(50));
        }
    }
}
