/*
 * Turns a value into SQL literal text for building statements by hand. Strings and dates are
 * single-quoted, numbers use a dot as decimal separator, booleans become 1 or 0, and null becomes
 * the word null. By default, empty strings, DateTime.MinValue and numeric zero are also written as
 * null.
 */
using System;
using System.Globalization;

namespace IXTEREN.Dados
{
    public class DadosUtil
    {
        public static String TratarRegBD(Object pRegistro)
        {
            return TratarRegBD(pRegistro, true);
        }

        /// <summary>
        /// The runtime type of the value picks the formatting branch; a null value has no type and
        /// is handled first.
        /// </summary>
        public static String TratarRegBD(Object pRegistro, Boolean pSeVazioDBNull)
        {
            Type vTipoDado = null;
            if (pRegistro != null)
            {
                vTipoDado = pRegistro.GetType();
            }

            return TratarRegBD(pRegistro, pSeVazioDBNull, vTipoDado);
        }

        private static String TratarRegBD(Object pRegistro, Boolean pSeVazioDBNull, Type pTipoBD)
        {
            if (pRegistro == null)
            {
                return "null";
            }
            else if (pTipoBD == typeof(String))
            {
                if (pSeVazioDBNull)
                {
                    if (string.IsNullOrEmpty(pRegistro.ToString()))
                        return "null";
                }

                // Single quotes are removed rather than escaped, so O'Brien is written as
                // 'OBrien'.
                pRegistro = pRegistro.ToString().Replace("'", string.Empty);
                return AplicaAspas(pRegistro.ToString());
            }
            else if (pTipoBD == typeof(DateTime))
            {
                DateTime vDateTime = Convert.ToDateTime(pRegistro);
                if (pSeVazioDBNull && vDateTime == DateTime.MinValue)
                {
                    return "null";
                }
                else
                {
                    // Seconds are kept and fractions are dropped; the T separator gives an ISO
                    // 8601 style literal.
                    return AplicaAspas(vDateTime.ToString("yyyy-MM-ddTHH:mm:ss"));
                }
            }
            else if (pTipoBD == typeof(Double) || pTipoBD == typeof(Decimal))
            {
                // Decimal goes through double, and the current culture's text has its comma
                // replaced by a dot: under a comma-decimal culture, 1234.5 prints as 1234,5 and is
                // written as 1234.5.
                if (pSeVazioDBNull && Convert.ToDouble(pRegistro) == 0)
                    return "null";
                else
                    return Convert.ToDouble(pRegistro).ToString().Replace(',', '.');
            }
            else
            {
                // Booleans ignore pSeVazioDBNull, so false gives 0, never null.
                if (pRegistro is Boolean)
                    return (Boolean)pRegistro ? "1" : "0";

                // Other types are written as their invariant-culture text without quotes. For example, an
                // int 42 becomes 42.
                if (pSeVazioDBNull)
                {
                    if (string.IsNullOrEmpty(pRegistro.ToString()))
                        return "null";
                }
            }

            return Convert.ToString(pRegistro, CultureInfo.InvariantCulture);

        }

        private static string AplicaAspas(string pPalavra)
        {
            return "'" + pPalavra + "'";
        }

    }
}
