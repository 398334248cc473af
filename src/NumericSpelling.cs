namespace BrabeFen
{
    public static class NumericSpelling
    {
        private static readonly string[] Ones = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten",
            "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
        private static readonly string[] Tens = { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };
        private static readonly string[] Scales = { "", " thousand", " million", " billion" };

        /// <summary>
        /// Spells a number from 0 up in lower-case words, with no "and" inside it: 21 gives
        /// "twenty-one", 105 "one hundred five", 2500 "two thousand five hundred".
        /// </summary>
        public static string ToVerbal(int number)
        {
            if (number == 0) return Ones[0];
            var words = "";
            // Each group of three digits is spelled on its own and followed by its scale word;
            // groups of zero are left out, so 3000000 gives "three million".
            for (var scale = 0; number > 0; scale++, number /= 1000)
            {
                var group = number % 1000;
                if (group == 0) continue;
                words = SpellGroup(group) + Scales[scale] + (words.Length > 0 ? " " + words : "");
            }
            return words;
        }

        private static string SpellGroup(int number)
        {
            var hundreds = number >= 100 ? Ones[number / 100] + " hundred" : "";
            number %= 100;
            var rest = number >= 20 ? Tens[number / 10] + (number % 10 > 0 ? "-" + Ones[number % 10] : "")
                : number > 0 ? Ones[number] : "";
            return (hundreds + " " + rest).Trim();
        }
    }
}
