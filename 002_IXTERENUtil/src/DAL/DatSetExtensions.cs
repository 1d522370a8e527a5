using System.Data;

namespace IXTEREN.Util.DAL
{
    public static class DatSetExtensions
    {
        /// <summary>
        /// Verifica se o dataset passado possui registros ou não.
        /// </summary>
        /// <param name="pDataSet">DataSet</param>
        /// <returns>Retorna true caso possua pelo menos um registro</returns>
        public static bool TemRegistros(this DataSet pDataSet)
        {
            // Only the first table is inspected, and rows in later tables are ignored. Checking
            // Count first avoids an index error on an empty DataSet.
            return (pDataSet.Tables.Count > 0) && (pDataSet.Tables[0].Rows.Count > 0);
        }
    }
}
