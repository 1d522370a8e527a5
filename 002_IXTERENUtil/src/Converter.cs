/*
 * Converts loosely typed values, usually passed as object, into nullable numbers, strings and
 * dates. Each integer conversion sends the input through EmptyToNull, then Caracter.OnlyNr, then
 * TryParse. The ToXNull variants return null on failure and the NullToXZero variants return 0. The
 * remaining helpers format numbers and dates, either with a fixed en-US culture or with the
 * current culture, and parse pt-BR style text.
 */
using System;
using System.Globalization;

namespace IXTEREN.Util
{
    public class Converter
    {
        public static int? ToInt32Null(object pValor)
        {
            int xResultado;

            // Null or whitespace-only input becomes null here; other text comes back untrimmed,
            // exactly as ToString produced it.
            var xValor = EmptyToNull(pValor);

            if (xValor == null || !int.TryParse(Caracter.OnlyNr(xValor), out xResultado))
                return null;

            return xResultado;
        }

        public static double? NullToDouble(object pValor)
        {
            double xResultado;

            var xValor = EmptyToNull(pValor);

            // Unlike the integer variants, the text is not passed through Caracter.OnlyNr and is
            // parsed with the current culture; empty or unparsable input yields 0, so this method
            // never returns null.
            if (xValor == null || !double.TryParse(xValor, out xResultado))
                return 0;

            return xResultado;
        }
      
        public static int? NullToInt32Zero(object pValor)
        {
            int xResultado;

            var xValor = EmptyToNull(pValor);

            // Returns 0, not null, for empty or unparsable text, including values beyond int
            // range.
            if (xValor == null || !int.TryParse(Caracter.OnlyNr(xValor), out xResultado))
                return 0;

            return xResultado;
        }

        public static long? NullToInt64Zero(object pValor)
        {
            long xResultado;

            var xValor = EmptyToNull(pValor);

            if (xValor == null || !long.TryParse(Caracter.OnlyNr(xValor), out xResultado))
                return 0;

            return xResultado;
        }

        public static short? ToInt16Null(object pValor)
        {
            short xResultado;

            var xValor = EmptyToNull(pValor);

            if (xValor == null || !short.TryParse(Caracter.OnlyNr(xValor), out xResultado))
                return null;

            return xResultado;
        }

        public static short? NullToInt16Zero(object pValor)
        {
            short xResultado;

            var xValor = EmptyToNull(pValor);

            if (xValor == null || !short.TryParse(Caracter.OnlyNr(xValor), out xResultado))
                return 0;

            return xResultado;
        }

        public static byte? ToByteNull(object pValor)
        {
            byte xResultado;

            var xValor = EmptyToNull(pValor);

            // byte.TryParse fails for anything outside 0 to 255, so "300" gives null here and 0 in
            // NullToByteZero.
            if (xValor == null || !byte.TryParse(Caracter.OnlyNr(xValor), out xResultado))
                return null;

            return xResultado;
        }

        public static byte? NullToByteZero(object pValor)
        {
            byte xResultado;

            var xValor = EmptyToNull(pValor);

            if (xValor == null || !byte.TryParse(Caracter.OnlyNr(xValor), out xResultado))
                return 0;

            return xResultado;
        }

        public static string EmptyToNull(object pValor)
        {
            // The Trim only serves the emptiness test: "  12 " is returned as "  12 ", and
            // EmptyToNullTrim gives the trimmed form.
            if (pValor == null || string.IsNullOrEmpty(pValor.ToString().Trim()))
                return null;

            return pValor.ToString();
        }

        public static string EmptyToNullTrim(object pValor)
        {
            var xValor = EmptyToNull(pValor);

            if (xValor == null)
                return null;

            return xValor.Trim();
        }

        public static string NullToString(object pValor)
        {
            if (pValor == null || string.IsNullOrEmpty(pValor.ToString().Trim()))
                return string.Empty;

            return pValor.ToString();
        }

        public static string NullToStringUpper(object pValor)
        {
            if (pValor == null || string.IsNullOrEmpty(pValor.ToString().Trim()))
                return string.Empty;

            return Convert.ToString(pValor).ToUpper();
        }

        public static string NullOrZeroToString(object pValor)
        {
            // Only an exact "0" after trimming counts as zero; "0.0" or "00" are returned
            // unchanged.
            if (pValor == null || string.IsNullOrEmpty(pValor.ToString().Trim()) || pValor.ToString().Trim() == "0")
                return string.Empty;

            return pValor.ToString();
        }

        #region "ToStringISO"

        public static string ToStringISO(double pValor)
        {
            // The en-US culture fixes '.' as the decimal separator, so 1234.5 becomes "1234.5"
            // whatever the current culture is.
            return pValor.ToString("G", new CultureInfo("en-US"));
        }

        public static string ToStringISO(DateTime pValor)
        {
            return pValor.ToString("yyyy-MM-dd", new CultureInfo("en-US"));
        }

        #endregion

        #region "String"

        public static string FormataMonetario(double? pValor)
        {
            return string.Format("{0:#,##0.00}", pValor);
        }

        public static double StringToDouble(string pValor)
        {
            // Reads pt-BR style text: "1.234,56" loses its dots, the comma becomes a point, and
            // "1234.56" parses to 1234.56; text like "1.5" becomes 15, and null throws.
            return Convert.ToDouble(pValor.Replace(".", string.Empty).Replace(",", "."), new CultureInfo("en-US"));
        }

        public static string DoubleToString(double pValor, int pQtdCasas, bool pSubstituirPonto = true, bool pSubstituirVirgula = true)
        {
            // pQtdCasas zeros follow the point, so 2 gives "#,##0.00" and 0 leaves a bare point
            // with no decimals shown; with both flags set, in a culture using '.' and ',' as
            // separators, 1234.5 with 2 places becomes "123450".
            var xRetorno = string.Format("{0:#,##0." + string.Empty.PadLeft(pQtdCasas, '0') + "}", pValor);

            if (pSubstituirPonto)
                xRetorno = xRetorno.Replace(".", string.Empty);

            if (pSubstituirVirgula)
                xRetorno = xRetorno.Replace(",", string.Empty);

            return xRetorno;
        }

        public static string DoubleToStringPtBr(double pValor, int pQtdCasas)
        {
            return string.Format("{0:#,##0." + string.Empty.PadLeft(pQtdCasas, '0') + "}", pValor);
        }

        #endregion

        #region "Datas/ISO"

        public static DateTime StringToDatetimeISO(string pData)
        {
            DateTime xRetorno = new DateTime();
            // Parses with pt-BR day-month order; on failure TryParse leaves DateTime.MinValue in
            // xRetorno, which is returned without an error.
            DateTime.TryParse(pData, new CultureInfo("pt-BR"), DateTimeStyles.None, out xRetorno);
            return xRetorno;
        }

        #endregion
    }
}
