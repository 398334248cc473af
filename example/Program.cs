using System;

namespace BrabeFen.Example
{
    public static class Program
    {
        /// <summary>
        /// Prints a length given in decimal inches in each unit that Dec2UserUnits knows, with its
        /// spoken words.
        /// </summary>
        public static void Main(string[] args)
        {
            var inches = new NumHelper().EnsureDoubleOrZero(args[0], 4);
            var uom = new UomHelper();
            foreach (var unit in new[] { "Inches-double(INC)", "Inches-Fraction(INF)", "Feet-Inches-Fraction(FIF)", "Feet-Inches-Sixteenths(FIS)", "Centimeters", "Meters" })
            {
                var value = uom.Dec2UserUnits(inches, unit);
                Console.WriteLine(unit + ": " + value + " -> " + uom.UserUnits2SpokenWords(unit, value));
            }
        }
    }
}
