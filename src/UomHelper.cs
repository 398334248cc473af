/*
 * Converts lengths between decimal inches and text forms: whole inches with a fraction, feet with
 * inches and a fraction, hyphenated feet-inches-sixteenths, centimeters and meters. It also turns
 * those texts into spoken words. Dec2UserUnits and UserUnits2SpokenWords choose a converter by the
 * same exact unit labels, and Fif2Inf, Dec2Fif and Dec2Inf chain down to Dec2Frac. No state is
 * shared: each call builds its own Regex and NumHelper objects, and spelled numbers come from
 * NumericSpelling.ToVerbal.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace BrabeFen {
    public class UomHelper {
        /// <summary>
        /// The match ignores case because both sides go through ToLower, so "Meters" and "METERS"
        /// both count as metric. A null unit throws before any comparison.
        /// </summary>
        public bool IsMetricMode(string strUom) {
            var blnMetric = strUom.ToLower()=="centimeters"||strUom.ToLower()=="meters";
            return blnMetric;
        }
        public double Meters2Inches (double meters)
        {
            // The factor is inches per meter (1 / 0.0254), so 2 meters gives about 78.74.
            var value = meters * 39.3700787401575;
            return value;
        }
        public double Millimeters2Inches (double m)
        {
            // There are 25.4 millimeters per inch, so 50.8 gives 2.
            return m / 25.4;
        }
        /// <summary>
        /// The case labels must match exactly, with the same case, the labels Dec2UserUnits
        /// switches on, so its output can be passed back here with the same label. An unknown label
        /// returns the text unchanged.
        /// </summary>
        public string UserUnits2SpokenWords (string strUom, string strVal) {
            switch (strUom) {
                case "Inches-double(INC)":
                    strVal += " inches";
                    return strVal;
                case "Inches-Fraction(INF)":
                    strVal = Inf2SpokenWord(strVal);
                    return strVal;
                case "Feet-Inches-Fraction(FIF)":
                    strVal = Fif2SpokenWord(strVal);
                    return strVal;
                case "Feet-Inches-Sixteenths(FIS)":
                    strVal = Fis2SpokenWord(strVal);
                    return strVal;
                case "Centimeters":
					// This rewrites the " cm" suffix that Dec2UserUnits appends, so "76.2 cm"
					// becomes "76.2 Centimeters".
					strVal = strVal.Replace(" cm", " Centimeters");
                    return strVal;
                case "Meters":
					// Both suffixes are replaced because Dec2UserUnits shows values under one
					// meter in centimeters.
					strVal = strVal.Replace(" M", " Meters").Replace(" cm", " Centimeters");
                    return strVal;
                default:
                    return strVal;
            }
        }

        public string Fif2SpokenWord(string fif) {
            string rvVal = fif;
            Regex r = new Regex(@"\d*[']");
            // Feet are the digits just before an apostrophe, and an empty match leaves feet
            // unspoken. The whole text then goes to Inf2SpokenWord, whose patterns pick out only
            // the inch part.
            string feet = r.Match(fif).Groups[0].Value.Replace("\'", "").Trim();
            string feetVerbal = feet.Length > 0 ? NumericSpelling.ToVerbal(Convert.ToInt32(feet)) + " feet " : "";
            string inches = Inf2SpokenWord(fif);
            rvVal = feetVerbal + inches;
            return rvVal;
        }
        public string Inf2SpokenWord(string Inf)
        {
            string rvVal = Inf.Replace("\"", "");
            Regex r = new Regex(@"\d+[-]");
            var nh = new NumHelper();
            // Input that reads as a positive number once the inch mark is stripped, such as "12.5"
            // or 3", is spoken as that number with " inches" appended. Only fraction forms are
            // spelled out below.
            double decInches = nh.EnsureDoubleOrZero(rvVal, 4);
            if (decInches > 0) return rvVal + " inches";
            // This catches the hyphenated "3-1/2" form. In Dec2Fif output such as 5'- 10 1/2" no
            // digit stands right before the hyphen, so the fallback below finds "10 " instead.
            string whole = r.Match(Inf).Groups[0].Value.Replace("-", "").Trim();
            if (whole.Length == 0)
            {
                // Whole inches stand before a space or, with no fraction, before the inch mark.
                r = new Regex(@"(?<![/\d])\d+[\s\""]");
                whole = r.Match(Inf).Groups[0].Value.Replace(" ", "").Replace("\"", "").Trim();
            }

            r = new Regex(@"\d+[/]");
            // The numerator is the digits before the slash, and the denominator is the digits
            // between the slash and the inch mark. A fraction without a closing inch mark
            // therefore is not spelled.
            string num = r.Match(Inf).Groups[0].Value.Replace("/", "").Trim();
            r = new Regex(@"[/]\d+[\""]");
            string den = r.Match(Inf).Groups[0].Value.Replace("/", "").Replace("\"", "").Trim();

            string rest = "";
            if (num.Length > 0 && den.Length > 0)
            {
                
                string densp = NumericSpelling.ToVerbal(Convert.ToInt32(den));
                
                string denstr = "";
                switch (den)
                {
                        // Halves are always "half", even when num is not 1. Quarters take a
                        // plural, and other denominators get a "th" or "ths" suffix on the spelled
                        // number, which drops the last t of "eight", so 8 gives "eighth".
                        case "2":
                            denstr = " half ";
                            break;
                        case "4":
                            if (num == "1")
                            {
                                denstr = " quarter ";
                            }
                            else
                            {
                                denstr = " quarters ";
                            }
                            break;

                        default:
                            if (num == "1")
                            {
                                denstr = densp.TrimEnd('t') + "th";
                            }
                            else
                            {
                                denstr = densp.TrimEnd('t') + "ths";
                            }
                            break;
                }


                // The result is the spelled numerator, a space, then the denominator word. With
                // "1/2\"" that is the spelled 1 followed by " half ".
                rest = NumericSpelling.ToVerbal(Convert.ToInt32(num)) + " " + denstr;
            }

            
            string wholestr = whole.Length > 0 ? NumericSpelling.ToVerbal(Convert.ToInt32(whole)) : "";
            // When neither whole inches nor a fraction was found, the text becomes "zero inches".
            if (wholestr.Length == 0 && rest.Length == 0) {
                wholestr = "zero";
            }
            // " and " joins the parts only when both exist, so "10 1/2\"" gives spelled ten, " and
            // ", then the fraction words and " inches".
            rvVal = wholestr + (rest.Length > 0  && wholestr.Length > 0 ? " and " : "") + rest + " inches";

            return rvVal;
        }
        public string Fis2SpokenWord(string fis)
		{
            string rvVal = fis;
            // Exactly three hyphen-separated parts are read as feet, inches and sixteenths, with
            // the digits kept as written. "05-10-08" gives "05 feet and 10 inches and 08
            // sixteenths". Any other count returns the input unchanged.
            string[] fisParts = fis.Split('-');
            if (fisParts.Length==3) {
                rvVal =  fisParts[0] + " feet and " + fisParts[1] + " inches and " +  fisParts[2] + " sixteenths";
            }
            return rvVal;
		}
        public double Centimeters2Inches(double centimeters) {
            // This is inches per centimeter (1 / 2.54).
            double value = centimeters * .393700787401575;
            return value;
        }
        public string UnitsOfMeasureTypeAutoDetect(string unit) {
            // The checks run in order. A plain integer is "INC" first, then two hyphens give
            // "FIS", then any foot or inch mark gives "FIF". Anything else, including a decimal
            // such as "12.5", returns an empty string.
            int intIsInches;
            bool blnIsInches = Int32.TryParse(unit, out intIsInches);
            if (blnIsInches) {
                return "INC";
            }
            else {
                Regex r = new Regex(@"\d*[-]\d*[-]\d*");
                var blnIsFis = r.Match(unit).Success;
                if (blnIsFis) {
                    return "FIS";
                }
                bool blnIsFif = unit.Contains("'") || unit.Contains("''") || unit.Contains('"');
                if (blnIsFif) {
                    return "FIF";
                }
            }
            return "";
        }
        public string Dec2Inf(double decInches, int denominator = 16, bool blnDisplayZeroInches = true, bool blnUnitMarks = true)
        {
			// Only an exact zero takes this path, and it skips the inch mark. A value that rounds
			// to zero, such as 0.01, still runs through the rest and gives "0\"".
			if (decInches == 0) return blnDisplayZeroInches ? "0" : "";
            // Snapping to the nearest 1/denominator keeps the fraction exact. With 16, 3.53
            // becomes 56.48 sixteenths, rounds to 56, and gives 3.5. Math.Round rounds an exact
            // midpoint to the even neighbor.
            decInches = Math.Round(decInches * denominator, 0) / denominator;
            int wholenum = (int) decInches;
            double decpart = decInches - wholenum;
            // For 3.5 the whole part is 3 and decpart is 0.5, which Dec2Frac turns into 1/2. The
            // result is "3 1/2\"".
            string frac = Dec2Frac(decpart, denominator);
            string wholestr = wholenum.ToString();
            // wholenum.ToString never yields an empty string, so the space is added whenever a
            // fraction follows.
            wholestr += !(string.IsNullOrEmpty(frac) || string.IsNullOrEmpty(wholestr)) ? " " : "";
            if (!blnDisplayZeroInches && wholenum == 0) {
                // With zero inches hidden, 0.5 gives "1/2\"" rather than "0 1/2\"".
                wholestr = "";
            }
            string retVal = wholestr + frac;
            if (blnUnitMarks) {
                retVal += "\"";
            }
            return retVal;
        }
        public string Dec2Frac(double decpart, int denominator) {
            // A zero or negative denominator falls back to hundredths.
            denominator = denominator > 0 ? denominator : 100;
            // The cast truncates rather than rounds. Callers in this class snap the value to the
            // denominator first, so the product is already whole.
            int numerator = (int)(decpart * denominator);
            // Halves numerator and denominator while both are even, so a power-of-two fraction is
            // reduced to lowest terms. With denominator 16, 0.75 gives 12/16, then 6/8, then 3/4.
            while (numerator % 2 == 0 && denominator % 2 == 0 && numerator != 0) {
                numerator = numerator / 2;
                denominator = denominator / 2;
            }
            // A zero numerator gives an empty fraction, so whole inches print alone.
            string retVal = numerator != 0 ? numerator.ToString() + "/" + denominator.ToString() : "";
            return retVal;
        }
        public string Dec2Fif(double decInches, int denominator) {
            if (decInches == 0) return "";
            // Snapping to the nearest 1/denominator first lets an inch remainder that rounds up to
            // 12 carry into the feet.
            decInches = new NumHelper().Round2NearestFracInch(decInches, denominator);
            // 70.5 inches gives 5.875 feet, so 5 feet and 0.875 × 12 = 10.5 inches, which Dec2Inf
            // formats as "10 1/2\"". The result is "5'- 10 1/2\"". Because Dec2Inf snaps again,
            // small floating-point error from the division by 12 is absorbed.
            double wholeFeet = decInches / 12.0;
            int numberOfFeet = (int) wholeFeet;
            double remainingInches = (wholeFeet - numberOfFeet) * 12;
            string remainingInf = "";
            if (remainingInches > 0) {
                remainingInf = Dec2Inf(remainingInches, denominator);
            }

            // An exact number of feet, such as 60 inches, gives "5'" with no inch part. Under 12
            // inches only the inch text is returned.
            string retVal = numberOfFeet > 0 ? numberOfFeet.ToString() + "'" : "";
            retVal += numberOfFeet > 0 && !string.IsNullOrEmpty(remainingInf) ? "- " : "";
            retVal += !string.IsNullOrEmpty(remainingInf) ? remainingInf : "";
            return retVal;
        }
        public string Dec2Fis(double decInches) {
            // 70.5 inches gives 5.875 feet, so ft is 5, inDec is 10.5, x is 10, and the 0.5
            // remainder becomes 8 sixteenths. The result is "05-10-08".
            double ftDec = Math.Round((decInches / 12),4);
            int ft = (int)ftDec;
            double inDec = Math.Round(((ftDec - ft) * 12),3);
            int x = (int)inDec;
            double rest = inDec - x;
            double sixteenth = Math.Round(rest * 16);
            int s = (int)sixteenth;
            // A remainder that rounds up to 16/16 carries into the inches, and 12 inches into the
            // feet, so the sixteenths field stays between 0 and 15 and the inches between 0 and 11.
            if (s == 16) {
                x = x + 1;
                s = 0;
            }
            if (x == 12) {
                ft = ft + 1;
                x = 0;
            }
            // Each field is padded to at least two digits, so 100 feet or more prints wider than
            // the two-digit fields that Fis2Dec and IsFis read.
            string retVal = ft.ToString("00") + "-" + x.ToString("00") + "-" + s.ToString("00");
            return retVal;
        }
        public double Fis2Dec(string fis) {
            // Input without a match returns 0. Otherwise the first match anywhere in the text is
            // used, even inside a longer string.
            if (!IsFis(fis)) return 0;            
            Regex r = new Regex(@"\d{1,2}[-]\d{1,2}[-]\d{1,2}");
			Match m = r.Match(fis);
			if (m.Groups.Count == 0) return 0;

			var parts = m.Groups[0].ToString().Split('-');
			if (parts.Length!=3) return 0;

			string feet = parts[0];
			string inches = parts[1];
			string sixteenth = parts[2];
			var nh = new NumHelper();
            double intFt = nh.EnsureDoubleOrZero(feet, 4) * 12;
            double intIn = nh.EnsureDoubleOrZero(inches, 4);
            double intSix = nh.EnsureDoubleOrZero(sixteenth, 4) / 16;
            // This inverts Dec2Fis: "05-10-08" gives 60 + 10 + 8/16 = 70.5.
            double decInches = intFt + intIn + intSix;
            return decInches;
        }
        public bool IsFis(string text) {
            Regex r = new Regex(@"\d{1,2}[-]\d{1,2}[-]\d{1,2}");
			Match m = r.Match(text);
            return m.Success;
        }
        public string Fif2Inf(string fif) {

			double value = Fif2Double(fif);
            // The text is parsed to decimal inches and written back with no feet, to 1/16, with
            // zero inches hidden and the inch mark kept. So 5'- 10 1/2" becomes "70 1/2\"".
            string result = Dec2Inf(value,16,false,true);
            return result;
        }
        public double Fif2Double(string fif) {
            double value = 0;
            int feet = 0;
            int inches = 0;
            
            double numerator = 0;
            double denominator = 0;
            
            var nh = new NumHelper();

            // Feet are the first digits before an apostrophe. Parts that are absent or not numeric
            // stay 0.
            Regex r = new Regex(@"\d+[']");
            Match m = r.Match(fif);
            if (m.Success) {
                var x = m.Value.Replace("'", "");
                if (nh.IsNumeric(x)) {
                    feet = Convert.ToInt32(x);
                }
            }
            var isFraction = false;
            // A fraction counts only when the inch mark closes it, as in "1/2\"", which is the
            // form Dec2Inf writes.
            r = new Regex(@"\d+[/]\d+[\u0022]");
            m = r.Match(fif);
            if (m.Success) {
                isFraction = true;
                var parts = m.Value.Split('/');
                if (parts.Length==2) {
                    var x = parts[0].Replace("\"", "");
                    if (nh.IsNumeric(x)) {
                        numerator = Convert.ToDouble(x);
                    }
                    x = parts[1].Replace("\"","");
                    if (nh.IsNumeric(x)) {
                        denominator = Convert.ToDouble(x);
                    }
                }
            }
            if (isFraction) {
                // In the fraction form, whole inches are the first digits followed by whitespace,
                // which is how Dec2Inf separates them from the fraction. For 5'- 10 1/2" that is
                // "10 ", so the total is 60 + 10 + 0.5 = 70.5.
                r = new Regex(@"\d+\s");
                m = r.Match(fif);
                if (m.Success) {
                    var x = m.Value.Replace(" ","");
                    if (nh.IsNumeric(x)) {
                        inches = Convert.ToInt32(x);
                    }
                }
            }
            else {
                // Without a fraction, inches are the digits right before the inch mark, so 5'- 3"
                // gives 63.
                r = new Regex(@"\d+[\u0022]");
                m = r.Match(fif);
                if (m.Success) {
                    var x = m.Value.Replace("\"", "");
                    if (nh.IsNumeric(x)) {
                        inches = Convert.ToInt32(x);
                    }
                }
            }
            // A denominator of 0 means no fraction was found, which avoids a division by zero.
            value = feet * 12 + inches + (denominator > 0 ? numerator / denominator : 0.0);
            return value;
        }
        public double Round2Nearest(double dblInches, int multiple, bool roundUp = false) {
            decimal inches = (decimal) dblInches;
            // decimal.Round sends midpoints to the even integer, so 2.5 gives 2, while roundUp
            // takes the ceiling and gives 3.
            int rounded = (int)decimal.Round(inches, 0);
            if (roundUp) {
                rounded = (int)Math.Ceiling(inches);
            }
            int val = 0;
            // The loop counts up in steps of multiple from 0 until it reaches rounded. So 13.2
            // with multiple 4 rounds to 13 and returns 16, and a rounded value of zero or less
            // returns 0.
            while (rounded > val) {
                val += multiple;
            }
            return val;
        }
        public string Dec2UserUnits(double inches, string strUom, bool blnDisplayUnitMarks=true, bool blnDispZeroVal=true, int FractionalPrecision=16) {
            switch (strUom) {
                case "Inches-double(INC)":
                    // "N3" gives three decimals with group separators in the current culture, so
                    // 1234.5 shows as 1,234.500 under an English culture.
                    return inches.ToString("N3");
                case "Inches-Fraction(INF)":
                    return Dec2Inf(inches, FractionalPrecision, blnDispZeroVal, blnDisplayUnitMarks);
                case "Feet-Inches-Fraction(FIF)":
                    // Under 24 inches the plain inch fraction is used, so 18 shows as "18\""
                    // rather than in feet. Dec2Fif and Dec2Fis ignore the mark and zero flags, and
                    // Dec2Fis also ignores the precision.
                    if (inches < 24) return Dec2Inf(inches, FractionalPrecision, blnDispZeroVal, blnDisplayUnitMarks);
                    return Dec2Fif(inches, FractionalPrecision);
                case "Feet-Inches-Sixteenths(FIS)":
                    return Dec2Fis(inches);
                case "Centimeters":
                    return (inches * 2.54).ToString("N1") + " cm";
                case "Meters":
                    double val = inches * .0254;
                    // Lengths under one meter are shown in centimeters. So 30 inches gives 0.762 m
                    // and shows as "76.2 cm", while 48 inches gives "1.2 M".
                    if (val < 1) {
                        return (val*100).ToString("N1") + " cm";
                    }
                    else {
                        return val.ToString("N1") + " M";
                    }
                default:
                    return inches.ToString();
                    
            }                    
        }
}
}
