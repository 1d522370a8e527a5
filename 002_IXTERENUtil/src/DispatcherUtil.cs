/*
 * Builds a one-table DataSet listing the state codes held in Estado's constants, in the order
 * written here, with the code in both columns.
 */
using IXTEREN.Util.Tipos;
using System.Data;

namespace IXTEREN.Util
{
    public class DispatcherUtil
    {
        public static DataSet ListaDeEstados()
        {
            var ds = new DataSet();
            var tables = ds.Tables;

            var xtEstados = new DataTable();
            // Codigo and Descricao are the same column names Estado.ObterDataSetTodosEstados uses,
            // so either DataSet can be bound the same way.
            xtEstados.Columns.Add("Codigo", typeof(string));
            xtEstados.Columns.Add("Descricao", typeof(string));

            // Both columns get the code itself, matching ObterDataSetTodosEstados with
            // descricaoComNomeCompleto false; this list is written out by hand, so it does not
            // follow changes to TipoUF.
            xtEstados.Rows.Add(Estado.AC, Estado.AC);
            xtEstados.Rows.Add(Estado.AL, Estado.AL);
            xtEstados.Rows.Add(Estado.AM, Estado.AM);
            xtEstados.Rows.Add(Estado.AP, Estado.AP);
            xtEstados.Rows.Add(Estado.BA, Estado.BA);
            xtEstados.Rows.Add(Estado.CE, Estado.CE);
            xtEstados.Rows.Add(Estado.DF, Estado.DF);
            xtEstados.Rows.Add(Estado.ES, Estado.ES);
            xtEstados.Rows.Add(Estado.GO, Estado.GO);
            xtEstados.Rows.Add(Estado.MA, Estado.MA);
            xtEstados.Rows.Add(Estado.MG, Estado.MG);
            xtEstados.Rows.Add(Estado.MS, Estado.MS);
            xtEstados.Rows.Add(Estado.MT, Estado.MT);
            xtEstados.Rows.Add(Estado.PA, Estado.PA);
            xtEstados.Rows.Add(Estado.PB, Estado.PB);
            xtEstados.Rows.Add(Estado.PE, Estado.PE);
            xtEstados.Rows.Add(Estado.PI, Estado.PI);
            xtEstados.Rows.Add(Estado.PR, Estado.PR);
            xtEstados.Rows.Add(Estado.RJ, Estado.RJ);
            xtEstados.Rows.Add(Estado.RN, Estado.RN);
            xtEstados.Rows.Add(Estado.RO, Estado.RO);
            xtEstados.Rows.Add(Estado.RR, Estado.RR);
            xtEstados.Rows.Add(Estado.RS, Estado.RS);
            xtEstados.Rows.Add(Estado.SC, Estado.SC);
            xtEstados.Rows.Add(Estado.SE, Estado.SE);
            xtEstados.Rows.Add(Estado.SP, Estado.SP);
            xtEstados.Rows.Add(Estado.TO, Estado.TO);

            // The table is added without a name, so callers reach it by position.
            tables.Add(xtEstados);

            return ds;
        }
    }
}
