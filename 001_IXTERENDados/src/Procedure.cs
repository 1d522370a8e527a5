using IXTEREN.Dados.App_GlobalResources;
using IXTEREN.Util.Tipos;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace IXTEREN.Dados
{
    public class Procedure
    {
        protected const int C_MAXNAMEPROC = 128;

        /// <summary>
        /// Constante que contem os comandos separados por pipe "|".
        /// </summary>
        public const string comandos = "WITH|WHERE|JOIN|INNER|LEFT|RIGHT|SET|GROUP|ORDER|VALUES|FROM";

        /// <summary>
        /// Matches a CREATE or DROP PROC/PROCEDURE/FUNCTION header. The keyword plus its trailing
        /// whitespace goes into cmdsql, an optional prefix ending in a dot goes into owner, and the
        /// object name goes into proc; this is used to force an owner onto the object name.
        /// </summary>
        public static Regex regFixaOwnerAtacado = new Regex(@"(?si)\b(?<cmdsql>(CREATE|DROP)\s*\b(PROC(EDURE)?|FUNCTION?)\s*)(((?<owner>\w*[.])(?<proc>\w*\b))|(?<proc>\w*\b))", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches the FROM, UPDATE, INTO or JOIN keywords and the tokens that follow them. The
        /// lookaheads stop a capture from running into one of the keywords listed in comandos.
        /// </summary>
        public static Regex regObtemTabelasProcedure = new Regex(@"(((?![\/][*][-]))|(NEXT)|)((\s|^)FROM\s*|(\s|^)UPDATE\s*|(\s|^)INTO\s*|(\s|^)JOIN\s*)\S*\s*(?!(" + comandos + @"))\w*\S*\s*(?!(" + comandos + "))\\s*(?!(" + comandos + @"))\S*", RegexOptions.Compiled);
        /// <summary>
        /// Captures the procedure name and the parameter text that lies between the name and the
        /// first AS.
        /// </summary>
        public static Regex regPegaCampos = new Regex(@"(?si)\bCREATE\s*\bPROC(EDURE)?\s*(?<proc>\w*\b)(?<campos>.*?\bAS\b)", RegexOptions.Compiled);
        public static Regex regPegaCamposCreate = new Regex(@"(?si)(\bCREATE\s*\b(?<tipo>PROCEDURE|PROC|VIEW|FUNCTION|TRIGGER)\b\s\/\*\{(OWNER)\}\*\/([\s\w]*?[\.])\.?\s*((?<proc>\w*\b)|.*\.(?<proc>\w*\b))(?<campos>.*?\bAS\b))|(\bCREATE\s*\b(?<tipo>PROCEDURE|PROC|VIEW|FUNCTION|TRIGGER)?\s*((?<proc>\w*\b)|.*\.(?<proc>\w*\b))(?<campos>.*?\bAS\b))|(\bCREATE\s*\b(?<tipo>FUNCTION)\s*((?<proc>\w*\b)|.*\.(?<proc>\w*\b)))", RegexOptions.Compiled);
        public static Regex regRemoveWithNoLock = new Regex(@"(?i)(?<TAGSUB>\/\*\[(?<UDL>\w+)]\*\/(?<BASE>[\s\w]+)[\.](?<OWNER>[\s|\w]*)[\.])(?<TABELA>\w*)(\s*(?<ALIAS>\w*)?\s*(?<LOCK>WITH\s*[(]\s*NOLOCK\s*[)]))?", RegexOptions.Compiled);
        /// <summary>
        /// Splits parameter declarations into the name after one or two @ signs, the type, and a
        /// trailing word that follows any size in parentheses.
        /// </summary>
        public static Regex regSeparaCampos = new Regex("@{1,2}(?<col>\\w*)\\s*(?<tipo>\\w*)[\\s\\d()]*(?<param>[a-zA-Z]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        public static Regex regSeparaProceduresRecurso = new Regex(@"(?si)(?<COMENTARIO>\/\*<RES>\*\/)(?<PROCEDURE>.*?)(?<COMENTARIO>\/\*</RES>\*\/?)", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        public static Regex regTrocaDB = new Regex(@"(?i)\/\*\[(?<UDL>\w*)]\*\/(?<BASE>[\s\w]*?[\.])?", RegexOptions.Compiled);
        public static Regex regTrocaOwner = new Regex(@"(?i)\/\*\{(OWNER)\}\*\/([\s\w]*?[\.])?", RegexOptions.Compiled);
        public static Regex regTrocaOwnerAtacado = new Regex(@"(?i)\/\*\-(OWNER)\-\*\/([\s\w]*?[\.])?", RegexOptions.Compiled);
        public static Regex regValida1Arroba = new Regex("@{1}", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        public static Regex regValida2Arroba = new Regex("@{2}", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        /// <summary>
        /// Matches a CREATE FUNCTION header up to AS plus exactly one whitespace character;
        /// ReplaceASEncrip depends on that last character.
        /// </summary>
        public static Regex ReqExpreEncrypFUN = new Regex(@"(?si)\bCREATE\s*\bFUNCTION?\s.*?\bAS\s", RegexOptions.Compiled);
        public static Regex ReqExpreEncrypSQL = new Regex(@"(?si)\bCREATE\s*\bPROC(EDURE)?\s.*?\bAS\s", RegexOptions.Compiled);
        public string Nome;
        public StringBuilder ScriptOriginal;

        public Procedure()
        {
            this.ScriptOriginal = new StringBuilder();
        }

        public Procedure(string pScriptOriginal, ProceduresPorSistemaDLL pAlias, string pRecursoSQL) : this(pScriptOriginal, pAlias, string.Empty, pRecursoSQL)
        {
        }

        public Procedure(string pScriptOriginal, ProceduresPorSistemaDLL pAlias, string pDll, string pRecursoSQL) : this(pScriptOriginal, pAlias, pDll, 0, default(Int32?), string.Empty, pRecursoSQL)
        { }

        /// <summary>
        /// The script is stored followed by a blank line, GO and another blank line, so that
        /// several procedures appended together stay separate batches.
        /// </summary>
        public Procedure(string pScriptOriginal, ProceduresPorSistemaDLL pAlias, string pDll, int pVersaoDLL, Int32? pReleaseDll, string pPathDll, string pRecursoSQL) : this()
        {
            this.ScriptOriginal.AppendLine(pScriptOriginal);
            this.ScriptOriginal.AppendLine();
            this.ScriptOriginal.AppendLine("GO");
            this.ScriptOriginal.AppendLine();
            // The name is taken from the first regex match on the original text. If nothing
            // matches, Nome stays null, and later the existence check in ScriptAjustado is
            // skipped.
            Group gName = Procedure.regPegaCamposCreate.Match(pScriptOriginal).Groups["proc"];

            this.Alias = pAlias;
            this.DLL = pDll;
            this.VersaoDll = pVersaoDLL;
            this.PathDll = pPathDll;
            this.ReleaseDll = pReleaseDll;
            this.RecursoSQL = pRecursoSQL;

            if (gName.Success)
            {
                this.Nome = gName.Value;
                // A name longer than 60 characters throws, so the object is rejected when it is
                // built rather than when it is deployed.
                if (this.Nome.Length > 60)
                {
                    throw new Exception(String.Format(GlobalDados.ERRO_PROCEDURE_COMPRIMENTO_NOME, this.Nome, "55"));
                }
            }
        }

        /// <summary>
        /// The owner is resolved in this order: the installation's owner for the script's UDL, then
        /// pOwnerConfig, then "dbo". Each placeholder is then replaced and the database
        /// substitution follows.
        /// </summary>
        private string AjustarSQLParaIncluirNoBanco(string pSql, string pUdlScript, string pInstalacao, string pOwnerConfig)
        {
            StringBuilder strb;
            string Owner = string.Empty, NewOwner; 
           
            if (Instalacoes.ExisteInstalacaoAmbienteConfigurado(pInstalacao) && !string.IsNullOrEmpty(pUdlScript))
            {
                Instalacao i = Instalacoes.Ambientes(pInstalacao, pUdlScript);
                Owner = i != null ? i.Owner : string.Empty;
            }
            
            // CriptofragarProc returns true, so this branch runs and every matching CREATE PROC
            // and CREATE FUNCTION header gets With Encryption.
            if (this.CriptofragarProc())
            {
                MatchEvaluator se = new MatchEvaluator(this.ReplaceASEncrip);
                string sql = Procedure.ReqExpreEncrypSQL.Replace(pSql, se);
                strb = new StringBuilder(Procedure.ReqExpreEncrypFUN.Replace(sql, se));
            }
            else
            {
                strb = new StringBuilder(pSql);
            }

            if (string.IsNullOrEmpty(Owner))
                Owner = string.IsNullOrEmpty(pOwnerConfig) ? "dbo" : pOwnerConfig;

            #region troca owner
            // Matches are found in the untouched pSql but replaced in strb. StringBuilder.Replace
            // changes every occurrence, so a repeated placeholder is fully handled on its first
            // match.
            var gsOwner = Procedure.regTrocaOwner.Matches(pSql);
            NewOwner = Owner + ".";
            for (int i = 0; i < gsOwner.Count; i++)
            {
                if (gsOwner[i].Groups[2].Value == string.Empty)
                {
                    strb.Replace("'" + gsOwner[i].Value + "'", "'" + NewOwner + "'");
                }
                else
                {
                    strb.Replace(gsOwner[i].Value, NewOwner);
                }
            }

            var gsOwnerAtacado = Procedure.regTrocaOwnerAtacado.Matches(pSql);
            NewOwner = Owner + ".";
            for (int i = 0; i < gsOwnerAtacado.Count; i++)
            {
                if (gsOwnerAtacado[i].Groups[2].Value == string.Empty)
                {
                    strb.Replace("'" + gsOwnerAtacado[i].Value + "'", "'" + NewOwner + "'");
                }
                else
                {
//======= novo controle que troca para o owner selecionado
                    strb.Replace(gsOwnerAtacado[i].Value, NewOwner);
                }
            }
            // With a configured owner, every CREATE/DROP header is rewritten to carry NewOwner.
            // For example, "DROP PROCEDURE old.p" with owner "sales" becomes "DROP PROCEDURE
            // sales.p". NewOwner comes from the installation owner when one exists, not
            // necessarily from pOwnerConfig.
            if (!string.IsNullOrEmpty(pOwnerConfig))
            {
                var matches = Procedure.regFixaOwnerAtacado.Matches(strb.ToString());
                for (int i = 0; i < matches.Count; i++)
                {
                    Match m = matches[i];
                    // Headers with no captured name are left unchanged.
                    if (m.Groups["proc"].Value != string.Empty)
                    {
                        strb.Replace(m.Value, m.Groups["cmdsql"].Value + NewOwner + m.Groups["proc"].Value);
                    }

                }
            }
            #endregion //troca owner

            var gsRemove = Procedure.regRemoveWithNoLock.Matches(strb.ToString());
            this.trocaDB(strb, pUdlScript, pInstalacao, gsRemove);

            var gsBases = Procedure.regTrocaDB.Matches(strb.ToString());
            this.trocaDB(strb, pUdlScript, pInstalacao, gsBases);
            
            return strb.ToString();
        }

        private bool CriptofragarProc()
        {
            return true;
        }

        /// <summary>
        /// Example: linked server "SRV", base "DB", owner "dbo", with the linked server requested
        /// and the owner kept, gives "[SRV].DB.dbo."; with the owner ignored it gives "[SRV].DB".
        /// With no linked server or no request, the brackets are omitted.
        /// </summary>
        private string MontarNomeBaseParaScript(string pLinkedServer, string pOwner, string pNomeBase, bool IgnorarOwner, bool pMontaLinkServer)
        {
            StringBuilder s = new StringBuilder(100);
            if (pMontaLinkServer && !string.IsNullOrEmpty(pLinkedServer))
            {
                s.Append("[");
                s.Append(pLinkedServer);
                s.Append("]");
                s.Append(".");
            }

            s.Append(pNomeBase);

            if (!IgnorarOwner)
            {
                s.Append(".");
                s.Append(pOwner);
                s.Append(".");
            }

            return s.ToString();
        }

        private string ReplaceASEncrip(Match m)
        {
            // m.Value ends in AS plus one whitespace character, so inserting at Length - 3 places
            // the text just before AS. For example, "CREATE PROC p AS\n" becomes "CREATE PROC p
            // With Encryption AS\n".
            return m.Value.Insert(m.Value.Length - 3, "With Encryption ");
        }

        public string ScriptAjustado(bool pSomenteDiferenca, string pUDL, string pInstalacao)
        {
            return this.ScriptAjustado(pSomenteDiferenca, pUDL, pInstalacao, string.Empty);
        }

        /// <summary>
        /// When pSomenteDiferenca is true, an object whose name is already in the UDL's list of
        /// existing objects yields an empty string. BinarySearch needs that list to be sorted.
        /// </summary>
        public string ScriptAjustado(bool pSomenteDiferenca, string pUDL, string pInstalacao, string pOwnerConfig)
        {
            if (pSomenteDiferenca)
            {
                if (string.IsNullOrEmpty(pInstalacao))//mantem o script como acontecia antes
                {
                    if (!string.IsNullOrEmpty(this.Nome) && ArrayProceduresPorSistemaDLL.ArrayAlias[pUDL].ObjetosBanco.BinarySearch(this.Nome) > -1)
                        return string.Empty;
                }
                else //olha a comparação para o ambiente selecionado
                {
                    // With an installation, the name is compared in upper case and trimmed,
                    // against that installation's list.
                    if (!string.IsNullOrEmpty(this.Nome) && ArrayProceduresPorSistemaDLL.ArrayAlias[pUDL].ObjetosBancoInst(pInstalacao).BinarySearch(this.Nome.ToUpper().Trim()) > -1)
                        return string.Empty;
                }
            }

            // Every other case returns the fully adjusted script built from the stored original.
            return AjustarSQLParaIncluirNoBanco(ScriptOriginal.ToString(), pUDL, pInstalacao, pOwnerConfig);
        }

        private void TransformarParaSYBase(StringBuilder pStrB)
        {
        }

        /// <summary>
        /// Método que troca as bases quando forem referenciadas ao banco
        /// </summary>
        /// <param name="strb">variavel StringBuilder</param>
        /// <param name="pInstalacao">instalação</param>
        /// <param name="Bases">bases para realizar a troca</param>
        private void trocaDB(StringBuilder strb, string pUdlScript, string pInstalacao, MatchCollection Bases)
        {
            //loop que desativa o nolock
            string UDL_ALIAS, NomeBaseLinkedServer, Owner;
            // Kept for the second loop, where a nonzero value means the two UDLs sit on different
            // servers (compared case-insensitively).
            int comparacaoServidores;

            // First pass: a WITH (NOLOCK) clause is removed when the referenced UDL's server
            // differs from the script UDL's server and either of them is Sql2000. It must run
            // before the second loop, which rewrites the text so that Bases[y].Value can no longer
            // be found.
            for (int y = 0; y < Bases.Count; y++)
            {
                UDL_ALIAS = string.Empty;
                // The database name is read from the Catalog= part of the connection string for
                // this UDL and installation.
                string NomeBase = this.Alias.pegaNomeDB(UDL_ALIAS = Bases[y].Groups["UDL"].Value, pInstalacao);

                NomeBaseLinkedServer = string.Empty;
                Owner = string.Empty;
                comparacaoServidores = 0;

                if (Instalacoes.ExisteInstalacaoAmbienteConfigurado(pInstalacao) && !string.IsNullOrEmpty(pUdlScript))
                {
                    Instalacao a = Instalacoes.Ambientes(pInstalacao, pUdlScript);
                    Instalacao b = Instalacoes.Ambientes(pInstalacao, UDL_ALIAS);

                    if (a != null && b != null)
                    {
                        NomeBaseLinkedServer = b.LinkedServer;
                        Owner = b.Owner;

                        if (String.Compare(b.Servidor, a.Servidor, true) != 0)
                        {
                            if (b.VersaoSQL == VersaoSql.Sql2000 || a.VersaoSQL == VersaoSql.Sql2000)
                            {
                                if (Bases[y].Groups["LOCK"].Success)
                                {
                                    strb.Replace(Bases[y].Value, Bases[y].Value.Replace(Bases[y].Groups["LOCK"].Value, String.Empty));
                                }
                            }
                        }
                    }
                }
            }

            //loop que troca o /*[UDL]*/ pelo nome do banco propriamente dito
            for (int y = 0; y < Bases.Count; y++)
            {
                // Second pass: each match recomputes the database name, the linked server, the
                // owner and the server comparison, because each match may name a different UDL.
                UDL_ALIAS = string.Empty;
                string NomeBase = this.Alias.pegaNomeDB(UDL_ALIAS = Bases[y].Groups["UDL"].Value, pInstalacao);

                NomeBaseLinkedServer = string.Empty;
                Owner = string.Empty;
                comparacaoServidores = 0;

                if (Instalacoes.ExisteInstalacaoAmbienteConfigurado(pInstalacao) && !string.IsNullOrEmpty(pUdlScript))
                {
                    Instalacao a = Instalacoes.Ambientes(pInstalacao, pUdlScript);
                    Instalacao b = Instalacoes.Ambientes(pInstalacao, UDL_ALIAS);

                    if (a != null && b != null)
                    {
                        NomeBaseLinkedServer = b.LinkedServer;
                        Owner = b.Owner;
                        comparacaoServidores = String.Compare(b.Servidor, a.Servidor, true);
                    }
                }

                if (Bases[y].Groups["BASE"].Success && Bases[y].Groups["TAGSUB"].Success)
                {
                    if (String.IsNullOrEmpty(Owner) && Bases[y].Groups["OWNER"].Success)
                        Owner = Bases[y].Groups["OWNER"].Value;

                    strb.Replace(Bases[y].Groups["TAGSUB"].Value, MontarNomeBaseParaScript(NomeBaseLinkedServer, Owner, NomeBase, false, (comparacaoServidores != 0)));
                }
                else
                {
                    strb.Replace("/*[" + Bases[y].Groups["UDL"].Value + "]*/", string.IsNullOrEmpty(NomeBaseLinkedServer) ? NomeBase : MontarNomeBaseParaScript(NomeBaseLinkedServer, Owner, NomeBase, true, (comparacaoServidores != 0)));
                }
            }
        }

        /// <summary>
        /// Retorna ou ajusta a propriedade Alias.
        /// </summary>
        public ProceduresPorSistemaDLL Alias { get; set; }

        /// <summary>
        /// Retorna ou ajusta a propriedade DLL.
        /// </summary>
        public string DLL { get; set; }

        /// <summary>
        /// Retorna ou ajusta a propriedade PathDll.
        /// </summary>
        public string PathDll { get; set; }

        /// <summary>
        /// Retorna ou ajusta a propriedade ReleaseDll.
        /// </summary>
        public Int32? ReleaseDll { get; set; }

        /// <summary>
        /// Retorna ou ajusta a propriedade VersaoDll.
        /// </summary>
        public Int32 VersaoDll { get; set; }

        /// <summary>
        /// Retorna ou ajusta a propriedade RecursoSQL.
        /// </summary>
        public string RecursoSQL { get; set; }
    }

    /// <summary>
    /// Orders procedures by RecursoSQL using string.CompareTo, which follows the current culture's
    /// rules.
    /// </summary>
    public class ProcedureComparer : IComparer<Procedure>
    {
        /// <summary>
        /// Implementa a comparação entre 2 procedimentos.
        /// </summary>
        public int Compare(Procedure x, Procedure y)
        {
            // A null argument throws an ArgumentException; a null RecursoSQL on x makes the
            // CompareTo call throw instead.
            if (x == null || y == null)
                throw new ArgumentException(GlobalDados.ERRO_GERAL_OBJETO_NULO);

            return x.RecursoSQL.CompareTo(y.RecursoSQL);
        }
    }
}
