/*
 * Holds shared sentinel values and S/N flags, with helpers that turn the date sentinel into DBNull
 * and check a flag value.
 */
using System;

namespace IXTEREN.Util
{
    public class Constantes
    {
        public static readonly DateTime DataIndeterminada = new DateTime(2079, 2, 2);
        public static readonly string HoraInicial = "00:00:00";
        public static readonly string HoraFinal = "23:59:59";
        public static readonly string CondicaoSim = "S";
        public static readonly string CondicaoNao = "N";

        public static object ObterDataOuDBNull(DateTime pData)
        {
            // The sentinel date goes out as DBNull; any other date is returned boxed.
            if (pData == DataIndeterminada)
                return DBNull.Value;
            else
                return pData;
        }

        public static bool VerificaSimOuNao(string pArg)
        {
            // Case-sensitive, so only exactly "S" or "N" pass; "s", " S" or null give false.
            return ((pArg != CondicaoSim) && (pArg != CondicaoNao)) ? false : true;
        }
    }
}
