/*
 * Caches lists of database object names for the connection held in Udl. ObjetosBanco queries the
 * object catalog once, on its first read, and keeps the names sorted. ObterObjetosDB runs one
 * query per installation code that joins objects to their columns. It groups the rows into
 * ObjetoBD entries, appends them to one shared ObjetosBD and stores a sorted name list under the
 * trimmed code. ObjetosBancoInst returns that per-installation list and calls ObterObjetosDB first
 * when the code is not cached yet. Both queries switch to the legacy catalog names when the server
 * version converts to a number below 5.
 */
using IXTEREN.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IXTEREN.Dados
{
    public class Alias
    {
        /// <summary>
        /// Passed to every DALDados created here; the caches below do not depend on it, so changing
        /// it after a load does not refresh them.
        /// </summary>
        public string Udl;

        /// <summary>
        /// Null until ObjetosBanco is first read; after that it is returned as is and never
        /// reloaded.
        /// </summary>
        private List<string> objetosBanco;

        /// <summary>
        /// Keyed by trimmed installation code; each value is the sorted list of object names that
        /// ObterObjetosDB collected for that code.
        /// </summary>
        private Dictionary<string, List<string>> objetosBancoInst;

        /// <summary>
        /// Holds ObjetoBD entries for every installation loaded so far, each tagged with its
        /// trimmed installation code.
        /// </summary>
        private ObjetosBD objetosDB;

        /// <summary>
        /// Retorna todos os objetos de banco
        /// </summary>
        public List<string> ObjetosBanco
        {
            get
            {
                if (objetosBanco == null)
                {
                    DALDados dados = new DALDados(Udl);

                    int versao = Convert.ToInt32(dados.ObterVersaoSQL());

                    // A version below 5 reads sysobjects instead of sys.objects; both expose the
                    // name column used below.
                    DataSet ds = dados.GetDataSet2("JD_", "select name from " + (versao < 5 ? "sysobjects" : "sys.objects"));

                    objetosBanco = new List<string>();
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        objetosBanco.Add(ds.Tables[0].Rows[i].ItemArray[0].ToString());
                    }
                    // Sorted with the default string comparer, so callers get the names in order.
                    objetosBanco.Sort();
                }

                return objetosBanco;
            }
        }

        /// <summary>
        /// Construtor vazio
        /// </summary>
        public Alias()
        {
            this.Udl = string.Empty;
        }

        /// <summary>
        /// Construtor p/ UDL
        /// </summary>
        public Alias(string pUdl)
        {
            this.Udl = pUdl;
        }

        /// <summary>
        /// Objetos Banco por Instalação
        /// </summary>
        public List<string> ObjetosBancoInst(string inst)
        {
            if (objetosBancoInst == null)
            {
                objetosBancoInst = new Dictionary<string, List<string>>();
            }

            // Keys are trimmed, so " X " and "X" share one entry and one query.
            if (!objetosBancoInst.ContainsKey(inst.Trim()))
            {
                // Called for its side effect of adding the list to objetosBancoInst; its return
                // value is not needed here.
                ObterObjetosDB(inst);
            }

            return objetosBancoInst[inst.Trim()];
        }

        /// <summary>
        /// Retorna objetos de banco do alias
        /// </summary>
        public ObjetosBD ObterObjetosDB(string inst)
        {
            if (objetosDB == null)
            {
                objetosDB = new ObjetosBD();
            }

            if (objetosBancoInst == null)
            {
                objetosBancoInst = new Dictionary<string, List<string>>();
            }

            // Uses the trimmed code, the same value stored in Instalacao below, so each
            // installation is queried only once.
            if (!objetosDB.Exists(x => x.Instalacao == inst.Trim()))
            {

                DALDados dados = new DALDados(Udl, inst);

                int versao = Convert.ToInt32(dados.ObterVersaoSQL());

                // The LEFT JOIN keeps objects that have no columns, and their COLUNA comes back as
                // DBNull, which ToString turns into an empty string. The ORDER BY keeps all rows
                // of one object next to each other, and the grouping loop depends on that.
                string sql = "SELECT A.NAME AS OBJETO, B.NAME AS COLUNA, A.TYPE AS TIPO FROM SYS.OBJECTS AS A LEFT JOIN " +
                             "SYS.COLUMNS AS B ON A.OBJECT_ID = B.OBJECT_ID ORDER BY A.NAME, B.NAME, A.TYPE";

                if (versao < 5)
                {
                    // Maps the query to the legacy catalog; for example A.OBJECT_ID becomes A.ID
                    // and A.TYPE becomes A.XTYPE.
                    sql = sql.Replace("SYS.OBJECTS", "SYSOBJECTS").Replace("SYS.COLUMNS", "SYSCOLUMNS").Replace(".OBJECT_ID", ".ID").Replace(".TYPE", ".XTYPE");
                }

                DataSet ds = dados.GetDataSet2("JD_", sql);

                List<string> listaTabela = new List<string>();

                ObjetosBD objetos = new ObjetosBD();

                ObjetoBD objetodb = null;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string objeto = ds.Tables[0].Rows[i]["OBJETO"].ToString().ToUpper().Trim();
                    string coluna = ds.Tables[0].Rows[i]["COLUNA"].ToString().ToUpper().Trim();

                    // Starts a new ObjetoBD whenever the object name differs, ignoring case, from
                    // the previous row's. Example: rows (T1,C1), (T1,C2), (T2,C1) give two
                    // entries: T1 with two columns and T2 with one.
                    if (objetodb == null || string.IsNullOrEmpty(objetodb.Tabela) || !objetodb.Tabela.Equals(objeto, StringComparison.InvariantCultureIgnoreCase))
                    {
                        objetodb = new ObjetoBD();
                        objetodb.Tabela = objeto;
                        objetodb.Instalacao = inst.Trim();
                        objetodb.TipoObjeto = ds.Tables[0].Rows[i]["TIPO"].ToString().ToUpper().Trim();
                        objetodb.Colunas = new List<string>();
                        objetodb.Prefixo = new List<string>();
                        objetodb.AdicionarColuna(coluna);
                        objetos.Add(objetodb);
                        // Each object name is added once per group, and this list includes every
                        // object type, not only tables.
                        listaTabela.Add(objetodb.Tabela);
                    }
                    else
                    {
                        objetodb.AdicionarColuna(coluna);
                    }
                }

                // Both caches are updated only after the loop, so a query that throws adds nothing
                // for this code.
                objetosDB.AddRange(objetos);

                listaTabela.Sort();

                objetosBancoInst.Add(inst.Trim(), listaTabela);
            }

            // Returns the shared collection holding every installation loaded so far, not only
            // inst.
            return objetosDB;
        }
    }
}
