/*
 * Appends CSV pieces with the separator after each one, so a row ends with a trailing separator;
 * values are written as given, with no quoting.
 */
using System.Text;

namespace IXTEREN.Util.Tipos
{
    public static class StringBuilderExtensions
    {
        public static StringBuilder AddCsvColumn(this StringBuilder sb, string columnName, string separador = ";")
        {
            return sb.Append(columnName + separador);
        }

        public static StringBuilder AddCsvValue(this StringBuilder sb, object columnValue, string separador = ";")
        {
            return sb.Append(columnValue).Append(separador);
        }
    }
}
