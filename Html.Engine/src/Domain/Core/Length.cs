/*
 * A length is a whole number plus a unit, pixel or percent. Parse turns attribute text into one,
 * and ToString writes it back with its unit suffix.
 */
using System.Linq;
using System.Collections.Generic;

namespace Html.Engine.Domain.Core
{
    public sealed class Length
    {
        /// <summary>
        /// Always 0 pixels; Parse also returns it for null or empty text.
        /// </summary>
        public static Length Default;

        /// <summary>
        /// Maps each suffix to its unit; ToString searches it in reverse to find a unit's suffix.
        /// </summary>
        private static IDictionary<string, UnitMeasure> UnitMap;

        private int value;

        private UnitMeasure unit;


        static Length()
        {
            Default = new Length(0, UnitMeasure.Pixel);

            UnitMap = new Dictionary<string, UnitMeasure>();
            UnitMap.Add("px", UnitMeasure.Pixel);
            UnitMap.Add("%", UnitMeasure.Percent);
        }

        public Length(int value, UnitMeasure unit)
        {
            this.value = value;
            this.unit = unit;
        }

        public int Value { get { return value; } }

        public UnitMeasure Unit { get { return unit; } }

        /// <summary>
        /// Reads leading digits as the value and the rest as the unit, e.g. " 50 % " gives 50
        /// Percent, "12" gives 12 Pixel, "3em" gives 3 Unknown; without digits, as in "auto", the
        /// value is 0.
        /// </summary>
        public static Length Parse(string data)
        {
            if (string.IsNullOrEmpty(data))
                return Default;

            data = data.Trim();

            var numbers = data
                .ToCharArray()
                .TakeWhile(x => char.IsDigit(x))
                .ToArray();

            var value = new string(numbers);
            // The remainder is lowercased, so "50PX" gives Pixel; "-5px" has no leading digits, so
            // it gives 0 Unknown.
            var unit = data.Substring(value.Length).Trim().ToLower();
            // A run of digits beyond the int range makes int.Parse throw OverflowException.
            var number = value.Length == 0 ? 0 : int.Parse(value);

            if (unit.Length == 0)
                return new Length(number, UnitMeasure.Pixel);

            if (!UnitMap.ContainsKey(unit))
                return new Length(number, UnitMeasure.Unknown);

            return new Length(number, UnitMap[unit]);
        }

        public override string ToString()
        {
            // An Unknown unit prints only the number, so "3em" is written back as "3".
            if (unit == UnitMeasure.Unknown) return value.ToString();

            return value.ToString() + UnitMap.First(x => x.Value == unit).Key.ToString();
        }
    }
}
