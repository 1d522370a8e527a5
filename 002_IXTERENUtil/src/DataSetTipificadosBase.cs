/*
 * Treats a DataSet as a cursor over its first table. The indice field picks a row of that table's
 * DefaultView, the GetConteudo methods read from it, and SetConteudo writes through it to the
 * DataRow. Row insertion, clearing and CopiarLinhaParaDataSet use the Rows collection directly, so
 * their positions are table positions rather than view positions.
 */
using System;
using System.Data;

namespace IXTEREN.Util
{
    public class DataSetTipificadosBase
    {
        protected DataSet ds;
        /// <summary>
        /// Position in DefaultView of the current row; nothing checks its range, so an out-of-range
        /// value makes the accessors throw.
        /// </summary>
        public int indice;

        public DataSet DataSet
        {
            get { return ds; }
        }

        public int Count
        {
            // Gives 0 when ds is null or has no tables, otherwise the number of rows visible
            // through the first table's default view.
            get { return ds?.Tables.Count > 0 ? ds.Tables[0].DefaultView.Count : 0; }
        }

        public DataSetTipificadosBase(System.Data.DataSet pDs)
        {
            ds = pDs;
            indice = 0;
        }

        public void CopiarLinhaParaDataSet(DataRow pOrigem, int pIndice)
        {
            var xLinhaDestino = ds.Tables[0].Rows[pIndice];

            for (var i = 0; i < pOrigem.Table.Columns.Count; i++)
            {
                // Columns are matched by name; source columns missing from the destination table
                // are skipped.
                var xIdx = xLinhaDestino.Table.Columns.IndexOf(pOrigem.Table.Columns[i].ColumnName);

                if (xIdx >= 0)
                    xLinhaDestino[xIdx] = pOrigem[i];
            }
        }

        public void NovaLinhaNoFinal()
        {
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
        }

        public void NovaLinhaNoFinalEReposiciona()
        {
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            // Points indice at the last view position, which is the new row only while the view's
            // sort and filter leave it there.
            indice = Count - 1;
        }

        public void NovaLinhaNoInicio()
        {
            ds.Tables[0].Rows.InsertAt(ds.Tables[0].NewRow(), 0);
        }

        public void ExcluirTodasAsLinhas()
        {
            ds.Tables[0].Rows.Clear();
        }

        public object GetConteudo(string pNomeCampo)
        {
            return ds.Tables[0].DefaultView[indice][pNomeCampo] == DBNull.Value
                      ? null
                      : ds.Tables[0].DefaultView[indice][pNomeCampo];
        }

        public double GetConteudoDouble(string pNomeCampo)
        {
            return GetConteudoDouble(pNomeCampo, 0);
        }

        public double GetConteudoDouble(string pNomeCampo, double pDefault)
        {
            var xRetorno = pDefault;

            // A failed TryParse sets xRetorno to 0, so the default is restored here; DBNull's
            // ToString is empty and also falls back to the default.
            if (!double.TryParse(ds.Tables[0].DefaultView[indice][pNomeCampo].ToString(), out xRetorno)) xRetorno = pDefault;

            return xRetorno;
        }

        public int GetConteudoInt(string pNomeCampo)
        {
            return GetConteudoInt(pNomeCampo, 0);
        }

        public int GetConteudoInt(string pNomeCampo, int pDefault)
        {
            var xRetorno = pDefault;

            if (!int.TryParse(ds.Tables[0].DefaultView[indice][pNomeCampo].ToString(), out xRetorno)) xRetorno = pDefault;

            return xRetorno;
        }

        public DateTime GetConteudoDateTime(string pNomeCampo)
        {
            return GetConteudoDateTime(pNomeCampo, DateTime.MinValue);
        }

        public DateTime GetConteudoDateTime(string pNomeCampo, DateTime pDefault)
        {
            var xRetorno = pDefault;

            if (!DateTime.TryParse(ds.Tables[0].DefaultView[indice][pNomeCampo].ToString(), out xRetorno)) xRetorno = pDefault;

            return xRetorno;
        }

        public string GetConteudoString(string pNomeCampo)
        {
            return ds.Tables[0].DefaultView[indice][pNomeCampo].ToString();
        }

        public void SetConteudo(string pNomeCampo, object pConteudo)
        {
            // Null is stored as DBNull.Value, the DataRow representation of a missing value.
            if (pConteudo != null)
            {
                ds.Tables[0].DefaultView[indice].Row[pNomeCampo] = pConteudo;
            }
            else
            {
                ds.Tables[0].DefaultView[indice].Row[pNomeCampo] = DBNull.Value;
            }
        }
    }
}
