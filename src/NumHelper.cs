using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace BrabeFen
{
    public class NumHelper
    {
        public bool IsNumeric(string text2check)
        {
            var result = false;
            try
            {
                float retNum;

                result = float.TryParse(text2check, out retNum);
            }
            catch
            {
                // ignored
            }
            return result;
        }

        public bool IsWholeNumber(double double2check)
        {
            var result = false;
            try
            {
                // Only whole values leave no remainder after division by 1: 4.0 gives true and 4.5
                // leaves 0.5, so it gives false; NaN and infinity also give false.
                result = double2check % 1 == 0;
            }
            catch
            {
                // ignored
            }
            return result;
        }

        public int NearestEven(double num2round)
        {
            var result = 0;
            try
            {
                // Rounds up first, then moves odd results up by one: 2.1 becomes 3 and then 4, 4.0
                // stays 4, and -3.5 becomes -3 and then -2.
                var num = (int)Math.Ceiling(num2round);

                result = num % 2 == 0 ? num : num + 1;
            }
            catch
            {
                // ignored
            }
            return result;
        }

        public bool IsOdd(int value)
        {
            // Compares against nonzero so that negative odd numbers, whose remainder is -1, also
            // count as odd.
            return value % 2 != 0;
        }

        public bool IsEven(int value)
        {
            return value % 2 == 0;
        }

        public int EnsureIntOrZero(string strVal)
        {
            strVal = strVal.Trim();
            var result = 0;
            try
            {
                // VBVal joins every digit run in the text, so "12abc34" gives 1234; a null result
                // becomes 0.
                int? v = VBVal(strVal);
                result = v ?? 0;
            }
            catch
            {
                // ignored
            }
            return result;
        }

        public double EnsureDoubleOrZero(string strVal, int? precision = 4)
        {
            Debug.WriteLine(strVal);
            strVal = strVal.Trim();
            // Non-numeric text becomes 0 before rounding; with the default precision of 4,
            // "3.14159" gives 3.1416.
            var result = IsNumeric(strVal) ? Convert.ToDouble(strVal) : 0;

            // A null, zero or negative precision skips rounding and returns the parsed value as it
            // is.
            if (precision != null && precision > 0)
            {
                // Math.Round rejects more than 15 digits; that error is logged and the unrounded
                // value is kept.
                try
                {
                    result = Math.Round(result, precision.Value, MidpointRounding.AwayFromZero);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                }
            }
            return result;
        }

        public float EnsureFloatOrZero(string strVal, int? precision = 4)
        {
            Debug.WriteLine(strVal);
            strVal = strVal.Trim();
            // The parsed double is narrowed to float, widened again for Math.Round, and then
            // narrowed back.
            var result = (float)(IsNumeric(strVal) ? Convert.ToDouble(strVal) : 0);

            if (precision != null && precision > 0)
            {
                try
                {
                    result = (float)Math.Round(result, precision.Value, MidpointRounding.AwayFromZero);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                }
            }
            return result;
        }

        public double? NumberString2Double(string strVal, int? precision = 4)
        {
            strVal = strVal.Trim();
            // Unlike the Ensure methods, non-numeric text gives null rather than 0, so callers can
            // tell a missing value from a zero.
            double? result = IsNumeric(strVal) ? Convert.ToDouble(strVal) : (double?)null;
            if (result == null)
                return null;

            if (precision != null && precision > 0)
            {
                try
                {
                    result = Math.Round(result.Value, precision.Value, MidpointRounding.AwayFromZero);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                }
            }
            return result;
        }

        public string AddOrdinal(int num)
        {
            // Zero and negative numbers get no suffix, so -1 stays "-1".
            if (num <= 0) return num.ToString();

            // Endings of 11, 12 and 13 (such as 111 or 212) take "th" before the last-digit rule,
            // which would otherwise give "11st".
            switch (num % 100)
            {
                case 11:
                case 12:
                case 13:
                    return num + "th";
            }

            switch (num % 10)
            {
                case 1:
                    return num + "st";
                case 2:
                    return num + "nd";
                case 3:
                    return num + "rd";
                default:
                    return num + "th";
            }
        }

        public string NumToLetters(int num)
        {
            var name = string.Empty;
            do
            {
                // Builds spreadsheet-style column letters from a zero-based index, last letter
                // first. The decrement after each division makes the letters run A to Z, then AA:
                // 26 gives 'A', becomes 1 and then 0, which gives another 'A', so the result is
                // "AA".
                name = ((char)(65 + (num % 26))) + name;
                num /= 26;
                num--;
            }
            while (num >= 0);

            return name;
        }

        public bool IsDouble(string str2check)
        {
            if (double.TryParse(str2check, out _))
                return true;

            return false;
        }

        public bool IsInt(string str2check)
        {
            // Decimal text such as "3.5" fails here, while IsDouble accepts it.
            if (int.TryParse(str2check, out _))
                return true;

            return false;
        }

        public int ForceInt2Multiple(int numToRound, int multiple)
        {
            // A zero multiple would divide by zero, so the input is returned unchanged.
            if (multiple == 0) return numToRound;

            var remainder = numToRound % multiple;
            if (remainder == 0) return numToRound;
            // For positive inputs this rounds up to the next multiple: 17 with 5 leaves a
            // remainder of 2, giving 17 + 5 - 2 = 20.
            var roundedNum = numToRound + multiple - remainder;
            return roundedNum;
        }

        public double Round2NearestFracInch(double val2round, double denominator)
        {
            // A non-positive denominator falls back to 1, which is whole-number rounding.
            denominator = denominator > 0 ? denominator : 1;
            // With a denominator of 8, 2.3 becomes 18.4, rounds to 18 and gives 2.25; Math.Round
            // here rounds exact halves to even.
            var valRounded = Math.Round(val2round * denominator) / denominator;
            return valRounded;
        }

        /// <summary>
        /// Truncates rather than rounds: 3.14159 with 2 gives 3.14. Exponent form, such as
        /// 1.5E-05, is written out in full first, so 1.5E-05 with 2 gives 0. Whole numbers come
        /// back unchanged.
        /// </summary>
        public double CutMyDoubleByDecimalLength(double MyDouble, int DecCutoff)
        {
            var MyStringNumber = MyDouble.ToString("R");
            if (MyStringNumber.Contains("E")) MyStringNumber = MyDouble.ToString("F99");
            // The split expects a period as the decimal separator; if the current culture writes a
            // comma, there are no two parts and the value comes back unchanged.
            var MyParts = MyStringNumber.Split('.');
            if (MyParts.Length == 2)
            {
                var INTPart = MyParts[0];
                var DECPart = MyParts[1];
                // A cutoff of 0 leaves text such as "3.", which parses back to 3.
                if (DECPart.Length > DecCutoff)
                {
                    DECPart = DECPart.Substring(0, DecCutoff);
                }
                string s = INTPart + "." + DECPart;
                if (IsNumeric(s))
                {
                    MyDouble = Convert.ToDouble(s);
                }
            }
            return MyDouble;
        }

        /// <summary>
        /// Counts digits in the shortest round-trip text, so 2.50 reports 1. Exponent form is
        /// written out in full first, so 1.5E-05 reports 6.
        /// </summary>
        public int GetDecimalCount(double val)
        {
            var result = 0;
            var strVal = val.ToString();
            // TrimEnd strips the padding zeros of the fixed form, so only significant places are
            // counted.
            if (strVal.Contains("E")) strVal = val.ToString("F99").TrimEnd('0');
            var parts = strVal.Split('.');
            // Whole numbers have no '.' and report 0.
            if (parts.Length == 2)
            {
                result = parts[1].Length;
            }
            return result;
        }

        public double GetBoardFeet(double thick_inches, double width_inches, double length_inches)
        {
            // Board feet are thickness × width × length in feet / 12, with thickness and width
            // rounded up to whole inches: 0.75 × 5.5 × 96 becomes 1 × 6 × 8 / 12 = 4.
            if (length_inches <= 0) return 0;

            int thickRounded = Convert.ToInt32(Math.Ceiling(thick_inches));
            int width = Convert.ToInt32(Math.Ceiling(width_inches));
            var length_ft = length_inches / 12;
            var bd_ft = (thickRounded * width * length_ft) / 12;
            return bd_ft;
        }

        public int? VBVal(string sInput)
        {
            var consecInts = string.Empty;

            // Matches each run of digits, optionally led by a minus sign, and joins all the runs,
            // so "a-1b2" gives "-12". Text with no digits leaves an empty string, which
            // Convert.ToInt32 rejects, so null is returned.
            MatchCollection m1 = Regex.Matches(sInput, @"-?[0-9]\d*");

            foreach (Match m in m1)
            {
                consecInts += m.ToString();
            }

            try
            {
                // Joined text that overflows an int or holds two signs, such as "-5-3", throws
                // here and also yields null.
                var validInt = Convert.ToInt32(consecInts);
                return validInt;
            }
            catch { }
            return null;
        }
    }
}
