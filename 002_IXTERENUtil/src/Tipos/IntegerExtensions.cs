/*
 * Formats a number with a custom format of tamanho zeros, so 42 with 5 gives "00042" and longer
 * numbers are not cut.
 */
using System;

namespace IXTEREN.Util.Tipos
{
    public static class IntegerExtensions
    {
        public static String ToZeroString(this long valor, int tamanho)
        {
            return String.Format("{0:" + string.Empty.PadLeft(tamanho, '0') + "}", valor);
        }

        public static String ToZeroString(this int valor, int tamanho)
        {
            return String.Format("{0:" + string.Empty.PadLeft(tamanho, '0') + "}", valor);
        }
    }
}
