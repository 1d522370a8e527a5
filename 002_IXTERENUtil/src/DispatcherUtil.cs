using IXTEREN.Util.Tipos;
using System.Data;

namespace IXTEREN.Util
{
    /// <summary>
    /// Builds a DataSet whose single table lists every state, with the abbreviation as both code
    /// and description.
    /// </summary>
    public class DispatcherUtil
    {
        public static DataSet ListaDeEstados()
        {
            var ds = new DataSet();
            var tables = ds.Tables;

            // The column names "Codigo" and "Descricao" match those in
            // Estado.ObterDataSetTodosEstados, so both sources can bind to the same controls.
            var xtDadosUsing = new DataTable();
            xtDadosUsing.Columns.Add("Codigo", typeof(string));
            xtDadosUsing.Columns.Add("Descricao", typeof(string));

            // The rows are added explicitly in alphabetical order of abbreviation. A state added
            // to TipoUF must also be added here.
            xtDadosUsing.Rows.Add(Estado.AC, Estado.AC);
            xtDadosUsing.Rows.Add(Estado.AL, Estado.AL);
            xtDadosUsing.Rows.Add(Estado.AM, Estado.AM);
            xtDadosUsing.Rows.Add(Estado.AP, Estado.AP);
            xtDadosUsing.Rows.Add(Estado.BA, Estado.BA);
            xtDadosUsing.Rows.Add(Estado.CE, Estado.CE);
            xtDadosUsing.Rows.Add(Estado.DF, Estado.DF);
            xtDadosUsing.Rows.Add(Estado.ES, Estado.ES);
            xtDadosUsing.Rows.Add(Estado.GO, Estado.GO);
            xtDadosUsing.Rows.Add(Estado.MA, Estado.MA);
            xtDadosUsing.Rows.Add(Estado.MG, Estado.MG);
            xtDadosUsing.Rows.Add(Estado.MS, Estado.MS);
            xtDadosUsing.Rows.Add(Estado.MT, Estado.MT);
            xtDadosUsing.Rows.Add(Estado.PA, Estado.PA);
            xtDadosUsing.Rows.Add(Estado.PB, Estado.PB);
            xtDadosUsing.Rows.Add(Estado.PE, Estado.PE);
            xtDadosUsing.Rows.Add(Estado.PI, Estado.PI);
            xtDadosUsing.Rows.Add(Estado.PR, Estado.PR);
            xtDadosUsing.Rows.Add(Estado.RJ, Estado.RJ);
            xtDadosUsing.Rows.Add(Estado.RN, Estado.RN);
            xtDadosUsing.Rows.Add(Estado.RO, Estado.RO);
            xtDadosUsing.Rows.Add(Estado.RR, Estado.RR);
            xtDadosUsing.Rows.Add(Estado.RS, Estado.RS);
            xtDadosUsing.Rows.Add(Estado.SC, Estado.SC);
            xtDadosUsing.Rows.Add(Estado.SE, Estado.SE);
            xtDadosUsing.Rows.Add(Estado.SP, Estado.SP);
            xtDadosUsing.Rows.Add(Estado.TO, Estado.TO);

            tables.Add(xtDadosUsing);

            return ds;
        }
    }
}
