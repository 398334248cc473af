/*
 * Stateless text helpers for display and naming, each working only from its arguments, the clock
 * or a fresh Random. Several produce text meant for reading or sorting rather than parsing back,
 * such as unpadded date stamps, relative-time phrases, zero-padded numbers and HTML colour
 * strings.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;

namespace BrabeFen
{
    public class StringHelper
    {
        public string GetDateUid()
        {
            var dt = DateTime.Now;
            // The fields are not zero-padded, so the text is not fixed-width and does not sort by
            // time, and two calls within the same millisecond return the same value.
            var uid = dt.Year + "-" + dt.Month + "-" + dt.Day + "-" + dt.Hour + "-" + dt.Minute + "-" + dt.Second + "-" + dt.Millisecond;
            return uid;
        }

        public string ToTitleCase(string title)
        {
            var cultureInfo = new CultureInfo("en-US", false);
            var textInfo = cultureInfo.TextInfo;
            // TextInfo.ToTitleCase leaves all-caps words alone, so lowercasing first lets "HELLO
            // world" become "Hello World".
            title = textInfo.ToTitleCase(title.ToLower());
            return title;
        }

        public string MakeValidFileName(string name)
        {
            var invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            // The first alternative turns trailing dots, with any invalid characters just before
            // them, into one underscore, and the second turns each run of invalid characters into
            // one, so "a:b?.." gives "a_b_".
            var invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            return Regex.Replace(name, invalidRegStr, "_");
        }

        public bool HasSpecialChars(string str2check)
        {
            // Spaces pass, but punctuation, symbols, tabs and line breaks count as special; an
            // empty string gives false.
            return str2check.Any(ch => !Char.IsLetterOrDigit(ch) && !Char.IsSeparator(ch));
        }

        public string AddSpacesToSentence(string text, bool preserveAcronyms)
        {
            if (string.IsNullOrWhiteSpace(text))
                return string.Empty;
            var newText = new StringBuilder(text.Length * 2);
            newText.Append(text[0]);
            for (int i = 1; i < text.Length; i++)
            {
                // A space is added before a capital that follows a non-space, non-capital
                // character. With preserveAcronyms, one is also added before the last capital of a
                // run when a lowercase letter follows, so "HTMLParser" gives "HTML Parser".
                if (char.IsUpper(text[i]))
                    if ((text[i - 1] != ' ' && !char.IsUpper(text[i - 1])) ||
                        (preserveAcronyms && char.IsUpper(text[i - 1]) &&
                         i < text.Length - 1 && !char.IsUpper(text[i + 1])))
                        newText.Append(' ');
                newText.Append(text[i]);
            }

            return newText.ToString();
        }

        public string DateTime2RelativeTime(DateTime? dt2calc)
        {
            if (dt2calc == null) return "";
            // Get time difference between now and the given date.
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - dt2calc.Value.Ticks);

            // Get difference in seconds.
            double delta = Math.Abs(ts.TotalSeconds);

            // The bands are in seconds: 60 is a minute, 3600 an hour, 86400 a day, 2592000 thirty
            // days and 31104000 twelve thirty-day months.
            if (delta < 60)
            {
                return ts.Seconds == 1 ? "one second ago" : ts.Seconds + " seconds ago";
            }

            if (delta < 120)
            {
                return "a minute ago";
            }

            if (delta < 3600)
            {
                return ts.Minutes + " minutes ago";
            }

            if (delta < 7200)
            {
                return "an hour ago";
            }

            if (delta < 86400)
            {
                return ts.Hours + " hours ago";
            }

            if (delta < 172800)
            {
                return "yesterday";
            }

            if (delta < 2592000)
            {
                return ts.Days + " days ago";
            }

            if (delta < 31104000)
            {
                // Months are 30-day blocks, so 75 days gives "2 months ago" and 30 to 59 days give
                // "one month ago".
                int months = Convert.ToInt32(Math.Floor((double)ts.Days / 30));
                return months <= 1 ? "one month ago" : months + " months ago";
            }

            // Years are 365 days, so 360 to 729 days read "one year ago".
            int years = Convert.ToInt32(Math.Floor((double)ts.Days / 365));
            return years <= 1 ? "one year ago" : years + " years ago";
        }

        public string PadNumbers(string input)
        {
            // Pads each digit run to ten characters so that plain text ordering follows numeric
            // value: "file2" becomes "file0000000002" and sorts before "file0000000010". Longer
            // runs are unchanged.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        public string MagicWand()
        {
            var spinnyArray = new string[] { @"\", "/", "|", "-" };
            Random r = new Random();
            // Next's upper bound is exclusive, so the index is always 0 to 3.
            var rnd = r.Next(0, spinnyArray.Length);
            var spiny = spinnyArray[rnd];
            return spiny;
        }

        public string GetHtmlColorByPercentage(double percentage)
        {
            // Above 50 the colour is cyan and from 100 it is lime; anything else stays
            // transparent.
            var baseColor = Color.Transparent;
            if (percentage > 50)
            {
                baseColor = Color.Cyan;
            }

            if (percentage >= 100)
            {
                baseColor = Color.Lime;
            }

            var baseClr = ColorTranslator.ToHtml(baseColor);

            var newColor = ColorTranslator.FromHtml(baseClr);
            // Alpha 80 is used only when the colour read back equals Color.Lime; every other
            // colour gets 50.
            var alpha = newColor == Color.Lime ? 80 : 50;

            newColor = Color.FromArgb(alpha, newColor.R, newColor.G, newColor.B);

            var returnClr = ColorTranslator.ToHtml(newColor);
            return returnClr;
        }

        public string Hex2Binary(string hexstring)
        {
            try
            {
                // Each hex digit becomes exactly four bits, so "A3" gives "10100011". Null input
                // or any non-hex character makes the whole result empty.
                var final_string = String.Join(String.Empty,
                    hexstring.Select(
                        c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')
                    )
                );
                return final_string;
            }
            catch { }
            return "";
        }
    }
}
