/*
 * Reads typed values from a DataRow column by name and turns database nulls into a fallback value.
 * Each FieldTo pair works the same way: the short overload fixes a default (empty string, 0, false
 * or 1 January 1900) and calls the long one. The long one returns that default when the cell holds
 * DBNull.Value and otherwise converts the cell with the matching Convert method. Only ExisteCampo
 * checks for the column first; the others use the DataRow indexer, which throws when the column
 * name is unknown.
 */
using System;
using System.Data;

namespace IXTEREN.Util.DAL
{
    public static class DataRowExtensions
    {
        public static string FieldToString(this DataRow pLinha, string pFieldName)
        {
            return FieldToString(pLinha, pFieldName, string.Empty);
        }

        public static string FieldToString(this DataRow pLinha, string pFieldName, string pValorDefault)
        {
            string resultado = pValorDefault;

            if (pLinha[pFieldName] != DBNull.Value)
            {
                resultado = pLinha[pFieldName].ToString();
            }

            return resultado;
        }

        public static double FieldToDouble(this DataRow pLinha, string pFieldName)
        {
            return FieldToDouble(pLinha, pFieldName, 0);
        }

        public static double FieldToDouble(this DataRow pLinha, string pFieldName, double pValorDefault)
        {
            double resultado = pValorDefault;

            if (pLinha[pFieldName] != DBNull.Value)
            {
                resultado = Convert.ToDouble(pLinha[pFieldName]);
            }

            return resultado;
        }

        public static int FieldToInt(this DataRow pLinha, string pFieldName)
        {
            return FieldToInt(pLinha, pFieldName, 0);
        }

        public static int FieldToInt(this DataRow pLinha, string pFieldName, int pValorDefault)
        {
            int resultado = pValorDefault;

            if (pLinha[pFieldName] != DBNull.Value)
            {
                // Convert.ToInt32 rounds fractional values to the nearest even integer, so a cell
                // of 2.5 yields 2 and 3.5 yields 4. Values outside the int range throw
                // OverflowException instead of returning the default.
                resultado = Convert.ToInt32(pLinha[pFieldName]);
            }

            return resultado;
        }

        public static Int16 FieldToInt16(this DataRow pLinha, string pFieldName)
        {
            return FieldToInt16(pLinha, pFieldName, 0);
        }

        public static Int16 FieldToInt16(this DataRow pLinha, string pFieldName, Int16 pValorDefault)
        {
            Int16 resultado = pValorDefault;

            if (pLinha[pFieldName] != DBNull.Value)
            {
                // A stored number outside the Int16 range of -32768 to 32767, for example 40000,
                // throws OverflowException.
                resultado = Convert.ToInt16(pLinha[pFieldName]);
            }

            return resultado;
        }

        public static Int64 FieldToInt64(this DataRow pLinha, string pFieldName)
        {
            return FieldToInt64(pLinha, pFieldName, 0);
        }

        public static Int64 FieldToInt64(this DataRow pLinha, string pFieldName, Int64 pValorDefault)
        {
            Int64 resultado = pValorDefault;

            if (pLinha[pFieldName] != DBNull.Value)
            {
                resultado = Convert.ToInt64(pLinha[pFieldName]);
            }

            return resultado;
        }

        public static DateTime FieldToDateTime(this DataRow pLinha, string pFieldName)
        {
            // A null date comes back as 1 January 1900, so a caller that must tell a missing date
            // apart has to compare against that value.
            return FieldToDateTime(pLinha, pFieldName, new DateTime(1900, 1, 1));
        }

        public static DateTime FieldToDateTime(this DataRow pLinha, string pFieldName, DateTime pValorDefault)
        {
            DateTime resultado = pValorDefault;

            if (pLinha[pFieldName] != DBNull.Value)
            {
                resultado = Convert.ToDateTime(pLinha[pFieldName]);
            }

            return resultado;
        }

        public static bool FieldToBoolean(this DataRow pLinha, string pFieldName)
        {
            return FieldToBoolean(pLinha, pFieldName, false);
        }

        public static bool FieldToBoolean(this DataRow pLinha, string pFieldName, bool pValorDefault)
        {
            bool resultado = pValorDefault;

            if (pLinha[pFieldName] != DBNull.Value)
            {
                // Convert.ToBoolean treats any non-zero number as true and accepts the strings
                // "True" and "False" in any case. Other text, such as "S", throws FormatException.
                resultado = Convert.ToBoolean(pLinha[pFieldName]);
            }

            return resultado;
        }

        public static bool ExisteCampo(this DataRow pDr, string pNomeCampo)
        {
            // The column check runs first and && short-circuits, so an unknown name returns false
            // instead of throwing from the row indexer.
            return (pDr.Table.Columns.Contains(pNomeCampo))
                && (pDr[pNomeCampo] != DBNull.Value);
        }
    }
}
