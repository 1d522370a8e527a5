/*
 * Runs stored procedures and SQL text against a SQL Server or OLE DB connection, the provider
 * being chosen by a client-type value, and can record a trace of each call. Each public call
 * follows one path: an access check from the base class, Open to take a share of a
 * reference-counted connection, and a command built with the current transaction and timeout.
 * Parameters are then filled, the command runs, output values are copied back into the caller's
 * array, Close runs, and GravaTrace runs in a finally block. BeginTrans holds one connection share
 * until Commit or Rollback, so commands issued in between reuse that connection and join its
 * transaction. Traces from all instances collect in one static list that ObterListaTracer drains.
 */
using IXTEREN.Dados.Infraestrutura;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Only the static trace list is guarded by a lock; the connection counter, connection and
    /// transaction are plain instance fields shared by every call made on the same instance.
    /// </summary>
    public class DALDados : DALDadosRegraAcesso, IDALDados, IDadosParaLogin
    {
        /// <summary>
        /// Source of the connection string; each constructor fills it through FactoryDados with the
        /// arguments it receives.
        /// </summary>
        private IDadosParaLogin dadoslogin = null;
        /// <summary>
        /// Command timeout in seconds, as IDbCommand.CommandTimeout measures it, used by every
        /// overload that takes no timeout; it is public, so a caller can change it on an instance
        /// before a call.
        /// </summary>
        public int CMD_TIMEOUT = 600;
        /// <summary>
        /// Static lock shared by all instances; every add to and drain of the static traces list
        /// happens inside it.
        /// </summary>
        private static object Objectlock = new object();

        /// <summary>
        /// Number of outstanding Open calls: the connection is created and opened when this rises
        /// from 0 and closed when it falls back to 0.
        /// </summary>
        private int qtdopen = 0;
        /// <summary>
        /// Replaced by a new connection object each time Open starts from zero shares.
        /// </summary>
        private IDbConnection idConnection;
        /// <summary>
        /// Null outside a transaction; CreateCommandSP and CreateCommandQuery attach it to each
        /// command they build, so commands issued between BeginTrans and Commit or Rollback run
        /// inside it.
        /// </summary>
        private IDbTransaction idTransaction = null;

        //Objeto para trace
        private static List<TraceHostAplicacao> traces = new List<TraceHostAplicacao>();
        /// <summary>
        /// Static switch read by GravaTrace; while it is false no trace is built or stored for any
        /// instance.
        /// </summary>
        public static bool GravarTrace = false;

        /// <summary>
        /// Selects which provider classes, OLE DB or SqlClient, the factory methods below build;
        /// only the constructor taking pTpServidorBase replaces this environment default.
        /// </summary>
        private tpCliDB dadosServidor = Ambiente.tpcliac;

        /// <summary>
        /// Keeps the environment's default provider type and builds login data from the system name
        /// alone.
        /// </summary>
        public DALDados(string Sistema)
            : base(Sistema)
        {
            dadoslogin = FactoryDados.CreateDadosParaLogin(Sistema);
        }

        /// <summary>
        /// The only constructor that sets dadosServidor, and so the way to pick the provider
        /// explicitly; login data is built with tpBaseConexao.Acesso and empty code and
        /// installation strings.
        /// </summary>
        public DALDados(string Sistema, string pTiposDeRecuperacaoParametrosBase, tpCliDB pTpServidorBase)
            : base(Sistema)
        {
            dadoslogin = FactoryDados.CreateDadosParaLogin(Sistema, pTiposDeRecuperacaoParametrosBase, String.Empty, tpBaseConexao.Acesso, String.Empty, pTpServidorBase);
            this.dadosServidor = pTpServidorBase;
        }

        /// <summary>
        /// Keeps the default provider type; login data is built from the system name and
        /// installation code.
        /// </summary>
        public DALDados(string Sistema, string pCodigoInstalacao)
            : base(Sistema)
        {
            dadoslogin = FactoryDados.CreateDadosParaLogin(Sistema, pCodigoInstalacao);
        }

        /// <summary>
        /// Same as the next constructor with an empty installation code.
        /// </summary>
        public DALDados(string Sistema, string pTiposDeRecuperacaoParametrosBase, string pCodigoBack, tpBaseConexao pTpBase)
            : base(Sistema)
        {
            dadoslogin = FactoryDados.CreateDadosParaLogin(Sistema, pTiposDeRecuperacaoParametrosBase, pCodigoBack, pTpBase, string.Empty);
        }

        public DALDados(string Sistema, string pTiposDeRecuperacaoParametrosBase, string pCodigoBack, tpBaseConexao pTpBase, string pCodigoInstalacao)
            : base(Sistema)
        {
            dadoslogin = FactoryDados.CreateDadosParaLogin(Sistema, pTiposDeRecuperacaoParametrosBase, pCodigoBack, pTpBase, pCodigoInstalacao);
        }

        #region Traces

        /// <summary>
        /// Recupera lista de traces e limpa lista de traces
        /// </summary>
        /// <returns></returns>
        public static List<TraceHostAplicacao> ObterListaTracer()
        {
            // The capacity is only a size hint taken before the lock; AddRange inside the lock
            // copies whatever the list holds at that moment.
            List<TraceHostAplicacao> retorno = new List<TraceHostAplicacao>(traces.Count);

            // Copying and clearing happen inside one lock, and GravaTrace adds inside the same
            // lock, so a trace from another thread ends up either in this result or in the next
            // one.
            lock (DALDados.Objectlock)
            {
                retorno.AddRange(traces);

                traces.Clear();
            }

            return retorno;
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Public despite its region; ExisteObjetoAlias uses it to build its own separate
        /// SqlConnection.
        /// </summary>
        public string StringConexao()
        {
            return dadoslogin.StringConexao();
        }

        /// <summary>
        /// Builds a new, unopened connection for the provider in dadosServidor; only Open calls it,
        /// and only when no share is outstanding.
        /// </summary>
        private void CreateConection()
        {
            switch (dadosServidor)
            {
                case tpCliDB.Ole:
                    idConnection = new OleDbConnection(dadoslogin.StringConexao());
                    break;

                case tpCliDB.SQL:
                    idConnection = new SqlConnection(dadoslogin.StringConexao());
                    break;
            }
        }

        /// <summary>
        /// Stored-procedure command using the instance timeout CMD_TIMEOUT.
        /// </summary>
        private IDbCommand CreateCommandSP(string pSQL)
        {
            return CreateCommandSP(pSQL, this.CMD_TIMEOUT);
        }
        /// <summary>
        /// Binds the command to the current idConnection and idTransaction, so Open must run first;
        /// the text-query methods reuse it and then switch CommandType to Text.
        /// </summary>
        private IDbCommand CreateCommandSP(string pSQL, int timeOut)
        {
            IDbCommand retorno = null;

            switch (dadosServidor)
            {
                case tpCliDB.Ole:
                    retorno = new OleDbCommand(pSQL, (OleDbConnection)idConnection);
                    break;

                case tpCliDB.SQL:
                    retorno = new SqlCommand(pSQL, (SqlConnection)idConnection);
                    break;
            }

            retorno.CommandType = CommandType.StoredProcedure;
            retorno.Transaction = idTransaction;
            retorno.CommandTimeout = timeOut;
            return retorno;
        }

        /// <summary>
        /// Same as CreateCommandSP but with CommandType.Text; ExecuteCmdSemValidacao2 is its only
        /// caller.
        /// </summary>
        private IDbCommand CreateCommandQuery(string pSQL, int timeOut)
        {
            IDbCommand retorno = null;

            switch (dadosServidor)
            {
                case tpCliDB.Ole:
                    retorno = new OleDbCommand(pSQL, (OleDbConnection)idConnection);
                    break;

                case tpCliDB.SQL:
                    retorno = new SqlCommand(pSQL, (SqlConnection)idConnection);
                    break;
            }

            retorno.CommandType = CommandType.Text;
            retorno.Transaction = idTransaction;
            retorno.CommandTimeout = timeOut;
            return retorno;
        }

        /// <summary>
        /// Returns an empty parameter from the provider that matches dadosServidor, so it fits
        /// commands built by the factory methods above.
        /// </summary>
        private IDbDataParameter GetNewParam()
        {
            IDbDataParameter retorno = null;

            switch (dadosServidor)
            {
                case tpCliDB.Ole:
                    retorno = new OleDbParameter();
                    break;

                case tpCliDB.SQL:
                    retorno = new SqlParameter();
                    break;
            }

            return retorno;
        }

        /// <summary>
        /// The cast must match dadosServidor, so the command passed in has to come from the same
        /// provider as the adapter being created.
        /// </summary>
        private IDataAdapter CreateAdapter(IDbCommand pCmd)
        {
            IDataAdapter retorno = null;

            switch (dadosServidor)
            {
                case tpCliDB.Ole:
                    retorno = new OleDbDataAdapter((OleDbCommand)pCmd);
                    break;

                case tpCliDB.SQL:
                    retorno = new SqlDataAdapter((SqlCommand)pCmd);
                    break;
            }

            return retorno;
        }

        /// <summary>
        /// The length of pParamName drives the loop, so pValor and pTipo need at least as many
        /// entries. Parameters are appended after those the command already holds: when
        /// addParamRetCod ran first, caller parameter i sits at command index i + 1.
        /// </summary>
        private void PreecherParameter(ref IDbCommand pCmd, string[] pParamName, object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao)
        {
            for (int i = 0; i < pParamName.Length; i++)
            {
                IDbDataParameter param = GetNewParam();
                param.ParameterName = pParamName[i];
                param.DbType = pTipo[i];
                param.Value = pValor[i];
                // pDirecao may be null or shorter than pParamName; parameters past its end keep
                // the default Input direction.
                if (pDirecao != null && i < pDirecao.Length)
                {
                    // Size is set only for non-input string parameters with non-empty text and
                    // equals the current text length; for example, an output string passed as
                    // "ABCD" gets Size 4.
                    if (pDirecao[i] != ParameterDirection.Input && param.DbType == DbType.String && pValor[i].ToString() != string.Empty)
                    {
                        param.Size = pValor[i].ToString().Length;
                    }
                    param.Direction = pDirecao[i];
                }

                pCmd.Parameters.Add(param);
            }
        }

        private void PreecherRetParameter(ref IDbCommand cmd, ref object[] pValor)
        {
            // Starts at 1 because index 0 is always the @RETCODINT return parameter added before
            // the caller's parameters; output value i goes back to pValor[i - 1].
            for (int i = 1; i < cmd.Parameters.Count; i++)
            {
                // Only Output, InputOutput and ReturnValue parameters are copied back; slots of
                // pValor that belong to input parameters keep the caller's values.
                if (((IDataParameter)cmd.Parameters[i]).Direction != ParameterDirection.Input)
                {
                    pValor[i - 1] = ((IDataParameter)cmd.Parameters[i]).Value;
                }
            }
        }

        private void PreecherRetParameterSemValidacao(ref IDbCommand cmd, ref object[] pValor)
        {
            for (int i = 0; i < cmd.Parameters.Count; i++)
            {
                if (((IDataParameter)cmd.Parameters[i]).Direction != ParameterDirection.Input)
                {
                    pValor[i] = ((IDataParameter)cmd.Parameters[i]).Value;
                }
            }
        }

        private void addParamRetCod(ref IDbCommand pCmd)
        {
            IDbDataParameter param = GetNewParam();
            param.ParameterName = "@RETCODINT";
            param.DbType = DbType.Int32;
            param.Direction = ParameterDirection.ReturnValue;
            pCmd.Parameters.Add(param);
        }

        /// <summary>
        /// Names, types and directions come from the base-class access rules for the procedure in
        /// CommandText, so CommandText must already hold the procedure name; pValor is matched to
        /// regra.Parametros by position and needs at least that many entries.
        /// </summary>
        private void PreecherParameterXML(ref IDbCommand pCmd, object[] pValor)
        {
            var regra = DevolverParameterXML(pCmd.CommandText, pValor, "");

            for (int i = 0; i < regra.Parametros.Count; i++)
            {
                IDbDataParameter param = GetNewParam();
                param.ParameterName = regra.Parametros[i].Nome;
                param.DbType = StrToDbType(regra.Parametros[i].Tipo);
                param.Value = pValor[i];
                param.Direction = StrToParamDirection(regra.Parametros[i].TipoParametro);

                // Unlike PreecherParameter, this sizes every non-input string parameter from its
                // current text, including an empty value, whose length is 0.
                if (param.Direction != ParameterDirection.Input && param.DbType == DbType.String)
                {
                    param.Size = pValor[i].ToString().Length;
                }
                pCmd.Parameters.Add(param);
            }
        }

        /// <summary>
        /// Reference-counted: only the first share creates and opens a connection, and nested
        /// calls, such as commands inside BeginTrans, reuse it. Each Open must be paired with
        /// exactly one Close.
        /// </summary>
        private void Open()
        {
            if (qtdopen == 0)
            {
                CreateConection();
                // If opening throws, qtdopen is not incremented, so the caller has no share to
                // release.
                idConnection.Open();
            }
            qtdopen++;
        }

        /// <summary>
        /// Closes only when the last share is released, so a transaction's connection stays open
        /// while the commands inside it run and finish.
        /// </summary>
        private void Close()
        {
            qtdopen--;
            if (qtdopen == 0)
            {
                idConnection.Close();
            }
        }

        /// <summary>
        /// Returns null without building anything while GravarTrace is off. Otherwise it renders
        /// the call as a T-SQL batch and stores it with thread id, time, duration in milliseconds,
        /// database name and error text.
        /// </summary>
        public TraceHostAplicacao GravaTrace(string pProcName, IDbCommand pCommand, double pTotalMilesegundos, string pBase, string pMsgErro)
        {
            if (!GravarTrace)
            {
                return null;
            }

            // Example: procedure spX with @RETCODINT (ReturnValue), @a = "x" (Input) and @b = 5
            // (InputOutput) becomes "declare @RETCODINT int exec @RETCODINT = spX @a = 'x', @b = 5
            // output select @RETCODINT as [@RETCODINT] ".
            System.Text.StringBuilder strSQL = new System.Text.StringBuilder();
            strSQL.Append(pProcName + " ");
            if (pCommand != null)
            {
                var parameterCollection = pCommand.Parameters;
                if (parameterCollection.Count > 0)
                {
                    var returnParameterName = string.Empty;
                    var scripted = false;
                    for (int p = 0; p < parameterCollection.Count; p++)
                    {
                        var param = (IDbDataParameter)parameterCollection[p];
                        // The return-value parameter is not listed as an argument; its name is
                        // kept so the call can be wrapped in declare, exec and select below.
                        if (param.Direction == ParameterDirection.ReturnValue)
                        {
                            returnParameterName = param.ParameterName;
                            continue;
                        }
                        scripted = true;

                        if (param.Value == null)
                        {
                            strSQL.AppendFormat("{0} = default", param.ParameterName);
                        }
                        else
                        {
                            var valueType = param.Value.GetType();
                            if (valueType == typeof(string))
                            {
                                strSQL.AppendFormat("{0} = '{1}'"
                                    , param.ParameterName
                                    , param.Value);
                            }
                            else if (valueType == typeof(char))
                            {
                                strSQL.AppendFormat("{0} = '{1}'"
                                    , param.ParameterName
                                    , param.Value);
                            }
                            else if (valueType == typeof(DateTime))
                            {
                                // Dates use the invariant sortable "s" pattern, so the text has
                                // the same layout whatever the thread culture is.
                                strSQL.AppendFormat(CultureInfo.InvariantCulture
                                    , "{0} = '{1:s}'"
                                    , param.ParameterName
                                    , param.Value);
                            }
                            else if (valueType == typeof(DBNull))
                            {
                                strSQL.AppendFormat("{0} = null"
                                    , param.ParameterName);
                            }
                            else
                            {
                                // Numbers and other values are formatted with the invariant
                                // culture, so a decimal is written with a point regardless of
                                // thread culture.
                                strSQL.AppendFormat(CultureInfo.InvariantCulture
                                    , "{0} = {1}"
                                    , param.ParameterName
                                    , param.Value);
                            }

                            // Only InputOutput gets the output marker; Output-only parameters are
                            // written as plain arguments.
                            if (param.Direction == ParameterDirection.InputOutput)
                            {
                                strSQL.AppendFormat(" output");
                            }
                            strSQL.AppendFormat(", ");
                        }
                    }

                    // Removes the ", " left after the last argument; it is skipped when the return
                    // value was the only parameter, so nothing is cut from the procedure name.
                    if (scripted)
                    {
                        strSQL.Remove(strSQL.Length - 2, 2);
                    }

                    if (!string.IsNullOrEmpty(returnParameterName))
                    {
                        strSQL.Insert(0, string.Format("declare {0} int " + "exec {0} = ", returnParameterName));
                        strSQL.AppendFormat(" select {0} as [{0}] ", returnParameterName);
                    }
                }
            }

            TraceHostAplicacao trace = new TraceHostAplicacao();
            trace.Sql = strSQL.ToString();
            trace.IdThread = Thread.CurrentThread.ManagedThreadId;
            trace.DataHoraExecucao = DateTime.Now;
            trace.TempoExecucao = pTotalMilesegundos;
            trace.MsgErro = pMsgErro;
            trace.NomeBase = pBase;

            // Same lock that ObterListaTracer uses for its copy and clear.
            lock (DALDados.Objectlock)
            {
                traces.Add(trace);
            }

            return trace;
        }

        #endregion

        public VersaoSql ObterVersaoSQL()
        {
            string versaoOriginal = string.Empty;
            try
            {
                DataSet ds = this.GetDataSet2("JD_", "SELECT @@VERSION AS VERSAO");

                // An empty result leaves versaoOriginal empty; that matches none of the tests
                // below, so the method returns Desconhecida.
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    versaoOriginal = ds.Tables[0].DefaultView[0].Row["VERSAO"].ToString();
                }
            }
            catch
            {
                return VersaoSql.Desconhecida;
            }

            // Tests run top to bottom and the first match wins; the older releases need both the
            // product text and the build prefix, while the last three match on the product name
            // alone.
            if (versaoOriginal.Contains("SQL Server 6.0") && versaoOriginal.Contains("6.00."))
            {
                return VersaoSql.Sql60;
            }

            if (versaoOriginal.Contains("SQL Server 6.5") && versaoOriginal.Contains("6.50."))
            {
                return VersaoSql.Sql65;
            }

            if (versaoOriginal.Contains("SQL Server 7.0") && versaoOriginal.Contains("7.00"))
            {
                return VersaoSql.Sql70;
            }

            if (versaoOriginal.Contains("2000") && versaoOriginal.Contains("8.00."))
            {
                return VersaoSql.Sql2000;
            }

            if (versaoOriginal.Contains("2005") && versaoOriginal.Contains("9.00."))
            {
                return VersaoSql.Sql2005;
            }

            // Both the 2008 and the 2008 R2 texts map to Sql2008.
            if ((versaoOriginal.Contains("2008") && versaoOriginal.Contains("10.0.")) || (versaoOriginal.Contains("2008 R2") && versaoOriginal.Contains("10.5")))
            {
                return VersaoSql.Sql2008;
            }

            if (versaoOriginal.Contains("2012") && versaoOriginal.Contains("11.0."))
            {
                return VersaoSql.Sql2012;
            }

            if (versaoOriginal.Contains("SQL Server 2016"))
            {
                return VersaoSql.Sql2016;
            }

            if (versaoOriginal.Contains("SQL Server 2019"))
            {
                return VersaoSql.Sql2019;
            }
            if (versaoOriginal.Contains("SQL Server 2022"))
            {
                return VersaoSql.Sql2022;
            }

            return VersaoSql.Desconhecida;
        }
        /// <summary>
        /// Checks whether an object with the given type code and name exists by running a
        /// parameterized catalog query on its own SqlConnection. The version lookup runs first and
        /// is itself a full database call.
        /// </summary>
        public bool ExisteObjetoAlias(string pNameObject, string pXType)
        {
            Stopwatch watch = Stopwatch.StartNew();

            string baseDados = string.Empty;
            string msgErro = string.Empty;

            SqlCommand command = null;

            int vervao = Convert.ToInt32(this.ObterVersaoSQL());

            var cmd = "SELECT NAME FROM SYS.OBJECTS WHERE TYPE = @type AND NAME = @name";

            // When the numeric value of the VersaoSql result is below 5, the query is rewritten to
            // use SYSOBJECTS.
            if (vervao < 5)
            {
                cmd = cmd.Replace("SYS.OBJECTS", "SYSOBJECTS").Replace(".TYPE", ".XTYPE");
            }

            try
            {
                // Takes a share of the instance connection even though the query runs on conn; the
                // inner finally releases that share.
                this.Open();

                try
                {
                    watch = Stopwatch.StartNew();

                    // The adapter opens and closes conn itself during Fill, and the using block
                    // disposes it when the method returns.
                    using (SqlConnection conn = new SqlConnection(this.StringConexao()))
                    {
                        command = new SqlCommand(cmd, conn);

                        command.Parameters.AddWithValue("@type", pXType);
                        command.Parameters.AddWithValue("@name", pNameObject);

                        baseDados = command.Connection.Database;

                        var adapter = this.CreateAdapter(command);

                        DataSet retorno = new DataSet();

                        adapter.Fill(retorno);

                        watch.Stop();

                        // True when at least one catalog row matched both the type and the name.
                        return retorno.Tables[0].Rows.Count > 0;
                    }
                }
                finally
                {
                    this.Close();
                }
            }
            catch (Exception excP)
            {
                FactoryDados.Logger.Trace(excP, "ExisteObjetoAlias {0}", excP.Message);

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(cmd, excP.Message), excP);
            }
            finally
            {
                // Traces in every outcome; command is still null if the failure happened before it
                // was built.
                this.GravaTrace(cmd, command, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }

        /// <summary>
        /// These short overloads funnel into the five-array version with null directions, so every
        /// caller parameter is Input.
        /// </summary>
        public System.Data.DataSet GetDataSet(string pProcName, string[] pParamName, object[] pValor, DbType[] pTipo)
        {
            return GetDataSet(pProcName, pParamName, ref pValor, pTipo, null);
        }
        public System.Data.DataSet GetDataSet(string pProcName, string pParamName, object pValor, DbType pTipo)
        {
            return GetDataSet(pProcName, new string[] { pParamName }, new object[] { pValor }, new DbType[] { pTipo });
        }

        public System.Data.DataSet GetDataSet(string pProcName)
        {
            return GetDataSet(pProcName, new string[0], new object[0], new DbType[0]);
        }

        public System.Data.DataSet GetDataSet(string pChave, string pSql)
        {
            return this.GetDataSet(pChave, pSql, this.CMD_TIMEOUT);
        }

        /// <summary>
        /// Runs pSql as text after comandoValido accepts pChave. A refused key returns null instead
        /// of throwing, and execution errors are logged and rethrown unchanged rather than wrapped.
        /// </summary>
        public System.Data.DataSet GetDataSet(string pChave, string pSql, int pTimeOut)
        {
            if (!comandoValido(pChave))
            {
                return null;
            }

            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;

            // Open sits before the try, so if it throws no trace is written and Close is not
            // reached, which matches the share that was never taken.
            Open();
            try
            {
                watch = Stopwatch.StartNew();

                // CreateCommandSP supplies the connection, transaction and timeout; the command
                // type is then switched to Text.
                IDbCommand cmd = this.CreateCommandSP(pSql, pTimeOut);
                cmd.CommandType = CommandType.Text;
                baseDados = cmd.Connection.Database;

                var adapter = CreateAdapter(cmd);
                DataSet retorno = new DataSet();
                adapter.Fill(retorno);

                watch.Stop();

                return retorno;
            }
            catch (Exception excP)
            {
                FactoryDados.Logger.Trace(excP, "GetDataSet {0}", excP.Message);

                if (watch != null)
                    watch.Stop();

                throw;
            }
            finally
            {
                // No command is passed, so the trace holds only the SQL text, without arguments.
                this.GravaTrace(pSql, null, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);

                Close();
            }
        }
        public System.Data.DataSet GetDataSet(string pProcName, ref object[] pValor)
        {
            return this.GetDataSet(pProcName, ref pValor, this.CMD_TIMEOUT);
        }
        /// <summary>
        /// Procedure call whose parameter layout comes from the access rules; if comandoValidoXML
        /// refuses the name, an exception is thrown instead of returning null. Output values are
        /// written back into pValor by position.
        /// </summary>
        public System.Data.DataSet GetDataSet(string pProcName, ref object[] pValor, int pTimeOut)
        {
            Stopwatch watch = Stopwatch.StartNew();
            string baseDados = String.Empty;
            string msgErro = String.Empty;

            IDbCommand cmd = null;
            try
            {
                if (!comandoValidoXML(pProcName))
                {
                    throw new Exception(NaoDisponivelNasRegrasDeAcesso(pProcName));
                }

                Open();
                try
                {
                    watch = Stopwatch.StartNew();

                    cmd = this.CreateCommandSP(pProcName, pTimeOut);

                    this.addParamRetCod(ref cmd);
                    PreecherParameterXML(ref cmd, pValor);
                    baseDados = cmd.Connection.Database;

                    var adapter = CreateAdapter(cmd);
                    DataSet retorno = new DataSet();
                    adapter.Fill(retorno);
                    // Runs after Fill, once output parameters hold their values.
                    PreecherRetParameter(ref cmd, ref pValor);

                    watch.Stop();

                    return retorno;
                }
                finally
                {
                    Close();
                }
            }
            catch (Exception excP)
            {
                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(pProcName, excP.Message), excP);
            }
            finally
            {
                GravaTrace(pProcName, cmd, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }

        /// <summary>
        /// Output values still reach the caller, because they are written into the same array
        /// instance the caller passed.
        /// </summary>
        public System.Data.DataSet GetDataSet(string pProcName, object[] pValor)
        {
            return GetDataSet(pProcName, ref pValor);
        }
        /// <summary>
        /// The wrapping array is local and is discarded, so output values are not returned to the
        /// caller.
        /// </summary>
        public System.Data.DataSet GetDataSet(string pProcName, object pValor)
        {
            return GetDataSet(pProcName, new object[] { pValor });
        }
        public System.Data.DataSet GetDataSet(string pProcName, string pParamName, object pValor, DbType pTipo, ParameterDirection pDirecao)
        {
            object[] valores = new object[] { pValor };
            return GetDataSet(pProcName, new string[] { pParamName }, ref valores, new DbType[] { pTipo }, new ParameterDirection[] { pDirecao });
        }
        public System.Data.DataSet GetDataSet(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao)
        {
            if (!comandoValido(pProcName))
            {
                return null;
            }

            IDbCommand cmd = null;
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;

            Open();
            try
            {
                watch = Stopwatch.StartNew();

                cmd = CreateCommandSP(pProcName);
                this.addParamRetCod(ref cmd);
                PreecherParameter(ref cmd, pParamName, pValor, pTipo, pDirecao);
                baseDados = cmd.Connection.Database;

                var adapter = CreateAdapter(cmd);
                DataSet retorno = new DataSet();
                adapter.Fill(retorno);
                PreecherRetParameter(ref cmd, ref pValor);

                watch.Stop();

                return retorno;
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(pProcName, excP.Message), excP);
            }
            finally
            {
                // Close runs before GravaTrace here; the trace reads only cmd.Parameters, an
                // in-memory collection that does not need an open connection.
                Close();
                GravaTrace(pProcName, cmd, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }

        public System.Data.DataSet GetDataSet2(string pChave, string pSql)
        {
            return this.GetDataSet2(pChave, pSql, this.CMD_TIMEOUT);
        }

        /// <summary>
        /// Same text execution as GetDataSet(pChave, pSql, pTimeOut), but a refused key throws and
        /// every error is wrapped with FalhaNaExecucaoScript.
        /// </summary>
        public System.Data.DataSet GetDataSet2(string pChave, string pSql, int pTimeOut)
        {
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;

            try
            {
                // validando se é possível executar
                if (!comandoValido(pChave))
                {
                    throw new Exception(ComandoInvalido(pChave));
                }

                Open();
                try
                {
                    watch = Stopwatch.StartNew();

                    IDbCommand cmd = this.CreateCommandSP(pSql, pTimeOut);
                    cmd.CommandType = CommandType.Text;
                    baseDados = cmd.Connection.Database;

                    var adapter = CreateAdapter(cmd);
                    DataSet retorno = new DataSet();
                    adapter.Fill(retorno);

                    watch.Stop();

                    return retorno;
                }
                finally
                {
                    Close();
                }
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoScript(excP.Message), excP);
            }
            finally
            {
                GravaTrace(pSql, null, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }

        /// <summary>
        /// Uses rule-driven parameters. pResultado gets the first column of the first row, output
        /// values go back into pValor, and the procedure's return code is the method's result.
        /// </summary>
        public int ExecuteScalar(string pProcName, ref object[] pValor, out object pResultado)
        {
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;
            IDbCommand cmd = null;
            try
            {
                if (!comandoValidoXML(pProcName))
                {
                    throw new Exception(NaoDisponivelNasRegrasDeAcesso(pProcName));
                }

                Open();
                try
                {
                    watch = Stopwatch.StartNew();

                    cmd = this.CreateCommandSP(pProcName);

                    this.addParamRetCod(ref cmd);
                    this.PreecherParameterXML(ref cmd, pValor);
                    baseDados = cmd.Connection.Database;

                    pResultado = cmd.ExecuteScalar();

                    this.PreecherRetParameter(ref cmd, ref pValor);

                    // Read by name after the command has run, which is when the return value is
                    // filled in; a null object converts to 0 through Convert.ToInt32.
                    int retorno = Convert.ToInt32(((IDataParameter)cmd.Parameters["@RETCODINT"]).Value);

                    watch.Stop();

                    return retorno;
                }
                finally
                {
                    this.Close();
                }
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(pProcName, excP.Message), excP);
            }
            finally
            {
                this.GravaTrace(pProcName, cmd, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }
        /// <summary>
        /// Counterpart of the previous method with explicit arrays; access is checked with
        /// comandoValido, and a refusal throws the ComandoInvalido message.
        /// </summary>
        public int ExecuteScalar(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao, out object pResultado)
        {
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;
            IDbCommand cmd = null;
            try
            {
                if (!comandoValido(pProcName))
                {
                    throw new Exception(ComandoInvalido(pProcName));
                }

                Open();
                try
                {
                    watch = Stopwatch.StartNew();

                    cmd = this.CreateCommandSP(pProcName);

                    this.addParamRetCod(ref cmd);
                    this.PreecherParameter(ref cmd, pParamName, pValor, pTipo, pDirecao);
                    baseDados = cmd.Connection.Database;

                    pResultado = cmd.ExecuteScalar();

                    this.PreecherRetParameter(ref cmd, ref pValor);

                    int retorno = Convert.ToInt32(((IDataParameter)cmd.Parameters["@RETCODINT"]).Value);

                    watch.Stop();

                    return retorno;
                }
                finally
                {
                    this.Close();
                }
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(pProcName, excP.Message), excP);
            }
            finally
            {
                this.GravaTrace(pProcName, cmd, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }
        /// <summary>
        /// Uses the instance timeout CMD_TIMEOUT.
        /// </summary>
        public int ExecuteCmd(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao)
        {
            return this.ExecuteCmd(pProcName, pParamName, ref pValor, pTipo, pDirecao, this.CMD_TIMEOUT);
        }
        /// <summary>
        /// Runs the procedure without reading rows and returns its return code; Output and
        /// InputOutput values are copied back into pValor by position.
        /// </summary>
        public int ExecuteCmd(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao, int timeOut)
        {
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;
            IDbCommand cmd = null;
            try
            {
                if (!comandoValido(pProcName))
                {
                    throw new Exception(ComandoInvalido(pProcName));
                }

                Open();
                try
                {
                    watch = Stopwatch.StartNew();

                    cmd = this.CreateCommandSP(pProcName, timeOut);

                    this.addParamRetCod(ref cmd);
                    this.PreecherParameter(ref cmd, pParamName, pValor, pTipo, pDirecao);
                    baseDados = cmd.Connection.Database;

                    cmd.ExecuteNonQuery();

                    this.PreecherRetParameter(ref cmd, ref pValor);

                    int retorno = Convert.ToInt32(((IDataParameter)cmd.Parameters["@RETCODINT"]).Value);

                    watch.Stop();

                    return retorno;
                }
                finally
                {
                    this.Close();
                }
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(pProcName, excP.Message), excP);
            }
            finally
            {
                this.GravaTrace(pProcName, cmd, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }
        public int ExecuteCmd(string pProcName, ref object[] pValor)
        {
            return ExecuteCmd(pProcName, ref pValor, this.CMD_TIMEOUT);
        }
        /// <summary>
        /// Rule-driven counterpart: the parameter layout comes from the access rules, and a refusal
        /// is reported with NaoDisponivelNasRegrasDeAcesso.
        /// </summary>
        public int ExecuteCmd(string pProcName, ref object[] pValor, int timeOut)
        {
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;
            IDbCommand cmd = null;
            try
            {
                if (!comandoValidoXML(pProcName))
                {
                    throw new Exception(NaoDisponivelNasRegrasDeAcesso(pProcName));
                }

                Open();
                try
                {
                    watch = Stopwatch.StartNew();

                    cmd = this.CreateCommandSP(pProcName, timeOut);

                    this.addParamRetCod(ref cmd);
                    this.PreecherParameterXML(ref cmd, pValor);
                    baseDados = cmd.Connection.Database;

                    cmd.ExecuteNonQuery();

                    this.PreecherRetParameter(ref cmd, ref pValor);

                    int retorno = Convert.ToInt32(((IDataParameter)cmd.Parameters["@RETCODINT"]).Value);

                    watch.Stop();

                    return retorno;
                }
                finally
                {
                    this.Close();
                }
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(pProcName, excP.Message), excP);
            }
            finally
            {
                this.GravaTrace(pProcName, cmd, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }
        /// <summary>
        /// Executes pSql as text, with no parameters and no result, once comandoValido accepts
        /// pChave.
        /// </summary>
        public void ExecuteCmd2(string pChave, string pSql)
        {
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;

            try
            {
                // validando se é possível executar
                if (!comandoValido(pChave))
                {
                    throw new Exception(ComandoInvalido(pChave));
                }

                Open();
                try
                {
                    watch = Stopwatch.StartNew();

                    IDbCommand cmd = this.CreateCommandSP(pSql);
                    cmd.CommandType = CommandType.Text;
                    baseDados = cmd.Connection.Database;

                    cmd.ExecuteNonQuery();

                    watch.Stop();
                }
                finally
                {
                    Close();
                }
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                var exceptionPersonalizada = new Exception(FalhaNaExecucaoScript(msgErro), excP);

                // The wrapper copies the inner exception's HelpLink.EvtID data entry, so callers
                // reading Data on the outer exception still find it.
                if (excP.Data.Contains("HelpLink.EvtID"))
                {
                    exceptionPersonalizada.Data["HelpLink.EvtID"] = excP.Data["HelpLink.EvtID"];
                }

                throw exceptionPersonalizada;
            }
            finally
            {
                GravaTrace(pSql, null, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }

        public void ExecuteCmdSemValidacao(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao)
        {
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;

            IDbCommand cmd = null;

            Open();
            try
            {
                watch = Stopwatch.StartNew();

                cmd = this.CreateCommandSP(pProcName);
                this.PreecherParameter(ref cmd, pParamName, pValor, pTipo, pDirecao);
                baseDados = cmd.Connection.Database;

                cmd.ExecuteNonQuery();

                this.PreecherRetParameterSemValidacao(ref cmd, ref pValor);

                watch.Stop();

                return;
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(pProcName, excP.Message), excP);
            }
            finally
            {
                Close();
                GravaTrace(pProcName, cmd, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }

        /// <summary>
        /// Bare text execution with the default timeout: no access check, no parameters and no
        /// trace, and errors propagate unchanged.
        /// </summary>
        public void ExecuteCmdSemValidacao2(string pSQL)
        {
            Stopwatch watch = null;

            Open();
            try
            {
                watch = Stopwatch.StartNew();

                var cmd = this.CreateCommandQuery(pSQL, this.CMD_TIMEOUT);
                cmd.ExecuteNonQuery();

                watch.Stop();

                return;
            }
            catch (Exception)
            {
                if (watch != null)
                    watch.Stop();

                throw;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Takes a connection share that stays held until Commit or Rollback, so commands in
        /// between find qtdopen above zero, reuse idConnection and get idTransaction attached.
        /// </summary>
        public void BeginTrans()
        {
            Open();
            idTransaction = idConnection.BeginTransaction();
        }

        public void Commit()
        {
            try
            {
                // idTransaction is cleared only when Commit succeeds, while Close in the finally
                // releases the BeginTrans share either way.
                idTransaction.Commit();
                idTransaction = null;
            }
            finally
            {
                Close();
            }
        }

        public void Rollback()
        {
            try
            {
                // As in Commit, the field is cleared only on success, and Close always releases
                // the share taken by BeginTrans.
                idTransaction.Rollback();
                idTransaction = null;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Same as the explicit-array GetDataSet but with no comandoValido check, so it never
        /// returns null for a refused key.
        /// </summary>
        public System.Data.DataSet GetDataSetSemValidacao(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao)
        {
            IDbCommand cmd = null;
            Stopwatch watch = null;
            string baseDados = String.Empty;
            string msgErro = String.Empty;

            Open();
            try
            {
                watch = Stopwatch.StartNew();

                cmd = CreateCommandSP(pProcName);
                this.addParamRetCod(ref cmd);
                PreecherParameter(ref cmd, pParamName, pValor, pTipo, pDirecao);
                baseDados = cmd.Connection.Database;

                var adapter = CreateAdapter(cmd);
                DataSet retorno = new DataSet();
                adapter.Fill(retorno);
                PreecherRetParameter(ref cmd, ref pValor);

                watch.Stop();

                return retorno;
            }
            catch (Exception excP)
            {
                msgErro = excP.Message;

                if (watch != null)
                    watch.Stop();

                throw new Exception(FalhaNaExecucaoComando(pProcName, excP.Message), excP);
            }
            finally
            {
                Close();
                this.GravaTrace(pProcName, cmd, watch == null ? 0 : watch.Elapsed.TotalMilliseconds, baseDados, msgErro);
            }
        }
    }
}
