/*
 * Rounds doubles to a fixed number of decimals when used as a string.Format provider; GetFormat
 * hands back this instance so that Format is called.
 */
using System;
using System.Globalization;

namespace IXTEREN.Util.Formatter
{
    public class DecimalsNumberFormatter : ICustomFormatter, IFormatProvider
    {
        private readonly NumberFormatInfo _format;

        public DecimalsNumberFormatter(int decimalPlaces)
        {
            _format = new NumberFormatInfo { NumberDecimalDigits = decimalPlaces };
        }

        /// <summary>
        /// The format string is ignored: doubles use "F" with the constructor's digit count, e.g.
        /// 3.14159 at 2 places gives 3.14; other values use their own ToString.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is double)
                return ((double)arg).ToString("F", _format);
            return arg.ToString();
        }

        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }
    }
}
