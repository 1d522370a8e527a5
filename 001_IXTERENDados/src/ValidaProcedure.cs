/*
 * Checks SQL procedure scripts against the database objects listed for each alias. Table
 * references are pulled out of the script text, with variables, temporary tables, SYS. objects,
 * subqueries and blacklisted names filtered out, and each survivor is encoded as a NAME, NAME-TYPE
 * or NAME-TYPE-ALIAS string that the other methods split on '-'. ValidarExistenciaTabela reports
 * tables that no alias object matches, while ObterMensagemErroComDadosTabela takes a server error
 * message, gathers its quoted column names and reports, per column, the tables whose prefixes
 * match the column's first two characters. Both extend the caller's List<Alias> with a new Alias
 * for each unseen name, so later calls reuse that entry.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Contém as constantes e propriedades das procedimentos.
    /// </summary>
    public class ValidaProcedure
    {
        #region Declaração de Variáveis
        private string aliasAtual;
        #endregion

        #region Constantes
        /// <summary>
        /// Código para Coluna Inválida.
        /// </summary>
        public const string codColunaInvalida = "207";
        /// <summary>
        /// Chave do Código do Erro.
        /// </summary>
        public const string chaveCodigoErro = "HelpLink.EvtID";
        /// <summary>
        /// String de Consulta.
        /// </summary>
        public const string stringConsultaSql = "SELECT";
        /// <summary>
        /// Next para definir os comandos de variáveis.
        /// </summary>
        public const string next = "NEXT";
        /// <summary>
        /// Para identificar que deve ser removido o nome da tabela encontrado.
        /// </summary>
        public const string remover = "REMOVER";
        /// <summary>
        /// Identificador das tabelas do usuário.
        /// </summary>
        public const string tipoTabelaUsuario = "U";
        /// <summary>
        /// Identificador das tabelas do sistema.
        /// </summary>
        public const string tipoTabela = "TF";
        /// <summary>
        /// Identificador das Views.
        /// </summary>
        public const string tipoView = "V";
        /// <summary>
        /// Sigla utilizadas para indentificar tabelas do sistema do banco de dados.
        /// </summary>
        public const string siglaTabelaSistema = "SYS.";
        #endregion

        #region Propriedades
        /// <summary>
        /// Alias
        /// </summary>
        public string AliasAtual { get => aliasAtual; set => aliasAtual = value; }
        #endregion

        #region Métodos
        /// <summary>
        /// Método para definir qual prefixo de sistema é pertencente ao campo.
        /// </summary>
        /// <param name="pCampo"></param>
        /// <param name="pCodInst"></param>
        /// <param name="pListaAliasSistema"></param>
        /// <param name="pTabelas"></param>
        /// <param name="pAliasDefault"></param>
        /// <param name="pTabelasDoCampo"></param>
        /// <returns></returns>
        private static string DefinirTabelaDoCampo(string pCampo, string pCodInst, List<Alias> pListaAliasSistema, List<string> pTabelas, string pAliasDefault, out string pTabelasDoCampo)
        {
            // The accumulator and the out value both start empty; pTabelasDoCampo is only filled
            // when more than one table matches.
            var tabelasDoCampo = pTabelasDoCampo = string.Empty;
            foreach (var tabela in pTabelas)
            {
                var alias = string.Empty;
                // Entries come from ExtrairDados as NAME, NAME-TYPE or NAME-TYPE-ALIAS; an entry
                // without an alias part is looked up under pAliasDefault.
                var dados = tabela.Split('-');
                if (dados.Length > 0)
                {
                    var nome = dados[0];
                    if (dados.Length > 1)
                    {
                        var tipo = dados[1];
                        if (dados.Length > 2)
                            alias = dados[2];
                    }
                }
                alias = string.IsNullOrEmpty(alias) ? pAliasDefault : alias;
                // An alias seen for the first time is appended to the caller's list, so the same
                // Alias instance serves every later lookup.
                if (!pListaAliasSistema.Exists(x => x.Udl == alias))
                    pListaAliasSistema.Add(new Alias(alias));
                // An object matches when it is a user table (U) or view (V) with exactly this
                // name, or a TF object whose name contains it; an empty pCodInst means
                // Ambiente.CodigoAmbienteBD() is used.
                var objeto = pListaAliasSistema.Find(x => x.Udl == alias).
                    ObterObjetosDB(string.IsNullOrEmpty(pCodInst) ? Ambiente.CodigoAmbienteBD() : pCodInst).
                    Find(x => (x.Tabela == dados[0] && (x.TipoObjeto == tipoTabelaUsuario || x.TipoObjeto == tipoView)) || (x.Tabela.Contains(dados[0]) && x.TipoObjeto == tipoTabela));
                if (objeto != null && objeto.Prefixo != null)
                {
                    // The column's first two characters are compared with the object's prefixes,
                    // so a column shorter than two characters matches no prefix.
                    if (pCampo.Length >= 2 && objeto.Prefixo.Exists(y => y == pCampo.Substring(0, 2)))
                    {
                        // Matching tables are chained with '-': tables TAB1 and TAB2 whose
                        // prefixes both fit the column give TAB1-TAB2.
                        if (string.IsNullOrEmpty(tabelasDoCampo))
                            tabelasDoCampo = tabela;
                        else
                            tabelasDoCampo += $"-{tabela}";
                    }
                }
            }
            var tabelasComCampo = tabelasDoCampo.Split('-').ToList();
            tabelasComCampo.RemoveAll(x => string.IsNullOrEmpty(x));
            // After splitting and dropping empty parts, one part gives the single-table message,
            // several are joined with ", " for the multi-table message and also returned through
            // pTabelasDoCampo, and none gives an empty string.
            if (tabelasComCampo.Count > 0)
            {
                if (tabelasComCampo.Count > 1)
                {
                    var strTabelas = string.Empty;
                    foreach (var tabCampo in tabelasComCampo)
                    {
                        if (string.IsNullOrEmpty(strTabelas))
                            strTabelas = tabCampo;
                        else
                            strTabelas += $", {tabCampo}";
                    }
                    pTabelasDoCampo = strTabelas;
                    return string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_VALIDAPROC_COLUNA_VARIAS_TABELAS, strTabelas);
                }
                else
                    return string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_VALIDAPROC_APENAS_UMA_TABELA, tabelasComCampo[0]);
            }
            return string.Empty;
        }
        /// <summary>
        /// Método para extrair dados dos nomes das tabelas.
        /// </summary>
        /// <param name="pNomeTabela"></param>
        /// <returns></returns>
        private static string ExtrairDados(string pNomeTabela)
        {
            // Names containing SYS. in any case, temporary tables starting with # and variables
            // starting with @ yield an empty result and are never reported.
            if (pNomeTabela.ToUpper().Contains(siglaTabelaSistema))
                return string.Empty;
            if (pNomeTabela.StartsWith("#") || pNomeTabela.StartsWith("@"))
                return string.Empty;
            var regexAlias = new System.Text.RegularExpressions.Regex(@"[/][*][[]([\w])*[]][*][/]");
            var strAlias = regexAlias.Match(pNomeTabela).Value;
            if (!string.IsNullOrEmpty(strAlias))
                strAlias = strAlias.Substring(strAlias.IndexOf('[') + 1, strAlias.IndexOf(']') - (strAlias.IndexOf('[') + 1));
            var strTabNome = pNomeTabela.Substring(string.IsNullOrEmpty(strAlias) ? 0 : strAlias.Length + 6, pNomeTabela.Length - (string.IsNullOrEmpty(strAlias) ? 0 : strAlias.Length + 6));
            var listaTipoTabela = strTabNome.Split('.').ToList();
            // The last dot-separated part is the object name and the earlier non-empty parts are
            // rejoined with dots as the type, so DBO.TAB gives name TAB and type DBO.
            var strNomeObjeto = listaTipoTabela[listaTipoTabela.Count - 1];
            listaTipoTabela.Remove(strNomeObjeto);
            var strTipoDaTabela = string.Empty;
            foreach (var tipo in listaTipoTabela)
            {
                if (!string.IsNullOrEmpty(tipo))
                {
                    if (string.IsNullOrEmpty(strTipoDaTabela))
                        strTipoDaTabela = tipo;
                    else
                        strTipoDaTabela = $"{strTipoDaTabela}.{tipo}";
                }
            }
            var regexNomeTab = new System.Text.RegularExpressions.Regex(@"\w+");
            // Keeps the first run of word characters, so [TAB] or TAB) becomes TAB; a name that is
            // empty or SELECT, as in a subquery, is dropped.
            var strnomeTabela = regexNomeTab.Match(strNomeObjeto).Value;
            if (string.IsNullOrEmpty(strnomeTabela) || strnomeTabela == stringConsultaSql)
                return string.Empty;
            // Builds the encoded entry: TAB alone, TAB-DBO with a qualifier, or TAB-DBO-ABC with
            // an alias; with an alias but no qualifier the middle part is empty, as in TAB--ABC.
            if (string.IsNullOrEmpty(strAlias))
            {
                if (string.IsNullOrEmpty(strTipoDaTabela))
                    return strnomeTabela;
                return $"{strnomeTabela}-{strTipoDaTabela}";
            }
            return $"{strnomeTabela}-{strTipoDaTabela}-{strAlias}";
        }
        /// <summary>
        /// Método para filtrar o nome das tabelas.
        /// </summary>
        /// <param name="pTabela"></param>
        /// <param name="pRemoveTabela"></param>
        /// <returns></returns>
        private static string FiltrarNomeTabela(string pTabela, out string pRemoveTabela)
        {
            // Quotes and whitespace become spaces and the text is split into tokens. For FROM TAB
            // T the first non-keyword token TAB is returned and the second, T, goes to
            // pRemoveTabela.
            var Del = new char[] { ' ' };
            var nomeFiltrado = pTabela.Replace("'", " ").Replace("\n", " ").Replace("\r", " ").Replace("\t", " ").Split(Del).ToList();
            pRemoveTabela = string.Empty;
            var retorno = string.Empty;
            nomeFiltrado.RemoveAll(l => string.IsNullOrEmpty(l));
            foreach (var nome in nomeFiltrado)
            {
                if (!string.IsNullOrEmpty(nome))
                {
                    var regexNomeTab = new System.Text.RegularExpressions.Regex(@"\w+");
                    var strNome = regexNomeTab.Match(nome).Value;
                    // A keyword followed by SELECT, either directly or after one token with no
                    // word characters such as (, starts a derived table, so nothing is returned
                    // for this match.
                    if ((TabelasDoSistema.ObterComandosDoSQL().Contains(strNome)))
                    {
                        var index = nomeFiltrado.IndexOf(nome);
                        if ((nomeFiltrado.Count > (index + 1)) && ((!regexNomeTab.IsMatch(nomeFiltrado[index + 1]) && nomeFiltrado.Count > (index + 2) && nomeFiltrado[index + 2].Contains(stringConsultaSql)) || nomeFiltrado[index + 1].Contains(stringConsultaSql)))
                        {
                            pRemoveTabela = string.Empty;
                            return string.Empty;
                        }
                    }
                    // A NEXT token or one containing @ marks the result for removal, and the final
                    // check turns that mark into an empty string. For FROM @T the result is empty
                    // and @T itself becomes pRemoveTabela, since the mark counts as a filled
                    // result at the next check.
                    if (nome == next || nome.Contains("@"))
                    {
                        pRemoveTabela = string.Empty;
                        retorno = remover;
                    }
                    if (!string.IsNullOrEmpty(nome) && !TabelasDoSistema.ObterComandosDoSQL().Contains(strNome))
                    {
                        if (string.IsNullOrEmpty(retorno))
                        {
                            retorno = nome.Trim();
                        }
                        else if (string.IsNullOrEmpty(pRemoveTabela))
                        {
                            pRemoveTabela = nome.Trim();
                        }
                    }

                }
            }
            return retorno == remover ? string.Empty : retorno;
        }
        /// <summary>
        /// Método para ler arquivo e remover os comentários.
        /// </summary>
        /// <param name="pFileName"></param>
        /// <returns></returns>
        private static string LerArquivoRemovendoComentarios(string pFileName)
        {
            // pFileName holds the script text, not a path: it is upper-cased and read back through
            // ASCII bytes, so characters outside ASCII turn into ?. Each line is cut at its first
            // --, then line breaks and tabs become spaces and block comments are removed.
            StreamReader reader = new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(pFileName.ToUpper())));
            StringWriter writer = new StringWriter();
            // The loop writes the line read in the previous step, so the last line is trimmed and
            // written after the loop ends.
            string lines = reader.ReadLine();
            while (!reader.EndOfStream)
            {
                if (lines.Contains("--"))
                    lines = lines.Remove(lines.IndexOf("--"));
                writer.WriteLine(lines);
                lines = reader.ReadLine();
            }
            if (lines != null && lines.Contains("--"))
                lines = lines.Remove(lines.IndexOf("--"));
            writer.WriteLine(lines);
            return RemoverOutrosComentarios(
                writer.ToString().Replace("\n", " ").Replace("\r", " ").Replace("\t", " "));
        }
        /// <summary>
        /// Método para obter mensagem de erro com dados da tabela.
        /// </summary>
        /// <param name="pCampos"></param>
        /// <param name="pMensagemErro"></param>
        /// <param name="pSql"></param>
        /// <param name="pCodInst"></param>
        /// <param name="pListaAlias"></param>
        /// <param name="pUdl"></param>
        /// <returns></returns>
        public static string ObterMensagemErroComDadosTabela(List<string> pCampos, string pMensagemErro, string pSql, string pCodInst, List<Alias> pListaAlias, string pUdl)
        {
            // Each call moves the first quoted segment of the message into pCampos and removes it
            // with its quotes, then recurses until no quote remains: for a message holding 'ABC',
            // ABC is added and the message loses 'ABC'. An unmatched quote adds an empty entry and
            // removes the quote with the character after it.
            string returno = string.Empty;
            if (pMensagemErro.Contains("'"))
            {
                int indexAfter = pMensagemErro.IndexOf("'") + 1;
                int indexBefor = pMensagemErro.IndexOf("'", indexAfter);
                if (indexAfter > indexBefor)
                    indexBefor = indexAfter;
                pCampos.Add(pMensagemErro.Substring(indexAfter, indexBefor - indexAfter));
                string novaString = pMensagemErro.Remove(indexAfter - 1, indexBefor - indexAfter + 2);
                return ObterMensagemErroComDadosTabela(pCampos, novaString, pSql, pCodInst, pListaAlias, pUdl);
            }
            else
            {
                // Block comments are stripped and the first entry equal to pUdl is removed from
                // the gathered names, so it is not checked as a column.
                pSql = RemoverOutrosComentarios(pSql);
                pCampos.Remove(pUdl);
                var procedures = new List<string>();
                var procedureAux = pSql;
                // Splits the script into blocks ending at each blank line (CRLF CRLF), separator
                // included: A, blank line, B gives one block ending in the separator and one block
                // B. A script with no blank line stays a single block.
                do
                {
                    if (procedureAux.Contains("\r\n\r\n"))
                    {
                        int index = procedureAux.IndexOf("\r\n\r\n") + 4;
                        procedures.Add(procedureAux.Substring(0, index));
                        procedureAux = procedureAux.Remove(0, index);
                    }
                }
                while (procedureAux.Contains("\r\n\r\n"));
                if (!string.IsNullOrEmpty(procedureAux))
                    procedures.Add(procedureAux);
                var verificados = new List<string>();
                // For each distinct column, a block counts only when the column appears at its
                // start or after a character other than @, so a variable @COL does not count.
                foreach (var campo in pCampos.Distinct())
                {
                    var tabelas = new List<string>();
                    for (int i = 0; i < procedures.Count; i++)
                    {
                        System.Text.RegularExpressions.Regex regExpression = new System.Text.RegularExpressions.Regex($@"([^@]|^){campo}");
                        var linha = string.Empty;
                        if (!string.IsNullOrEmpty(procedures[i]))
                            linha = procedures[i].Replace("\n", " ").Replace("\r", " ").Replace("\t", " ").Trim();
                        if (!string.IsNullOrEmpty(linha) && regExpression.IsMatch(linha))
                        {
                            // Tables are taken from the block that mentions the column, and
                            // DefinirTabelaDoCampo says which of them carry a prefix matching it.
                            tabelas = RetornarNomesTabelas(linha);
                            if (tabelas.Count > 0)
                            {
                                var tabelasDoCampo = string.Empty;
                                var aviso = DefinirTabelaDoCampo(campo, pCodInst, pListaAlias, tabelas, pUdl, out tabelasDoCampo);
                                // The key joins the tables found for the column and the column
                                // itself, so the same pair met in several blocks is reported once;
                                // messages after the first are separated by a line break.
                                if (!verificados.Contains($"{tabelasDoCampo}-{campo}"))
                                {
                                    verificados.Add($"{tabelasDoCampo}-{campo}");
                                    if (string.IsNullOrEmpty(returno))
                                        returno += string.Format(App_GlobalResources.GlobalDados.ERRO_VALIDAPROC_NOME_COLUNA_INVALIDO, campo, aviso);
                                    else
                                        returno += string.Format($"\r\n" + App_GlobalResources.GlobalDados.ERRO_VALIDAPROC_NOME_COLUNA_INVALIDO, campo, aviso);
                                }
                            }
                        }
                    }
                }
                return returno;
            }
        }
        /// <summary>
        /// Método para remover outros comentários.
        /// </summary>
        /// <param name="pSql"></param>
        /// <returns></returns>
        private static string RemoverOutrosComentarios(string pSql)
        {
            if (!pSql.Contains("/*"))
            {
                return pSql;
            }
            int posComentario = 0;
            do
            {
                posComentario = pSql.IndexOf("/*", posComentario) + 2;
                if (posComentario - 2 < 0)
                    return pSql;
            }
            while (pSql[posComentario] == '[' && pSql[posComentario + 1] == 'W' && pSql[posComentario + 2] == 'F');
            if (pSql.Contains("*/"))
            {
                int indice = pSql.IndexOf("*/", posComentario) + 2;
                if (posComentario > indice)
                    indice = posComentario;

                if (pSql.Substring(posComentario, indice - posComentario).Contains("/*"))
                    pSql = pSql.Remove(posComentario, indice - posComentario);
                else
                    pSql = pSql.Remove(posComentario - 2, indice - (posComentario - 2));
            }
            else
                pSql = pSql.Remove(posComentario - 2);
            return RemoverOutrosComentarios(pSql);
        }
        /// <summary>
        /// Método para remover tabelas que pertencem a black List.
        /// </summary>
        /// <param name="pTabelas"></param>
        private static void RemoverTabelasNaBlackList(List<string> pTabelas)
        {
            // Collects entries that TabelasDoSistema.VerificarBlackList flags, then removes every
            // occurrence of each, since the list can still hold duplicates here.
            var tabelasRemover = new List<string>();
            foreach (var item in pTabelas)
            {
                if (TabelasDoSistema.VerificarBlackList(item))
                    tabelasRemover.Add(item);
            }
            foreach (var tabela in tabelasRemover.Distinct())

                pTabelas.RemoveAll(t => t == tabela);
        }
        /// <summary>
        /// Método para retornar os nomes das tabelas validadas.
        /// </summary>
        /// <param name="pProcedure"></param>
        /// <returns></returns>
        private static List<string> RetornarNomesTabelas(string pProcedure)
        {

            // Comments are removed and each match of Procedure.regObtemTabelasProcedure goes
            // through FiltrarNomeTabela, whose result is encoded by ExtrairDados, while its second
            // token is kept apart.
            var procedures = LerArquivoRemovendoComentarios(pProcedure).Replace("\n", " ").Replace("\r", " ").Replace("\t", " ");
            var referenciasTabelas = Procedure.regObtemTabelasProcedure.Matches(procedures);
            List<string> tabelasComOperSQL = new List<string>();
            List<string> tabelaComDados = new List<string>();
            foreach (System.Text.RegularExpressions.Match tab in referenciasTabelas)
            {
                var nome = string.Empty;
                var tabelaFiltrada = FiltrarNomeTabela(tab.Value, out nome);
                if (!string.IsNullOrEmpty(tabelaFiltrada))
                {
                    var tabela = ExtrairDados(tabelaFiltrada);
                    if (!string.IsNullOrEmpty(tabela))
                        tabelaComDados.Add(tabela);
                }
                if (!string.IsNullOrEmpty(nome))
                    tabelasComOperSQL.Add(nome);
            }
            if (tabelasComOperSQL.Count > 0)
            {
                // Entries equal to a kept second token are removed; only entries with no type or
                // alias part can equal a raw token, so token T removes entry T but not T-DBO.
                foreach (var tabela in tabelasComOperSQL.Distinct())
                {
                    var novaLista = tabela.Split('-');
                    if (novaLista.Length > 0)
                    {
                        if (tabelaComDados.Distinct().Contains(tabela))
                            tabelaComDados.RemoveAll(l => l == tabela);
                    }
                }
            }
            // Blacklisted entries are removed last, and the returned list has no duplicates.
            RemoverTabelasNaBlackList(tabelaComDados);
            return tabelaComDados.Distinct().ToList();
        }
        /// <summary>
        /// Método para validar a existência das tabelas no alias.
        /// </summary>
        /// <param name="pScriptOriginal"></param>
        /// <param name="pAliasPadrao"></param>
        /// <param name="pCodInst"></param>
        /// <param name="pAliasSistema"></param>
        /// <param name="pMsgErro"></param>
        public static void ValidarExistenciaTabela(string pScriptOriginal, string pAliasPadrao, string pCodInst, List<Alias> pAliasSistema, out string pMsgErro)
        {
            pMsgErro = string.Empty;
            var nomeTabela = string.Empty;
            var alias = string.Empty;
            // The script is upper-cased before extraction, and the entries
            // TabelasDoSistema.RemoverTabelasDoSistema takes out are not checked.
            var lista = RetornarNomesTabelas(pScriptOriginal.ToUpper());
            TabelasDoSistema.RemoverTabelasDoSistema(lista);
            foreach (var tabSQL in lista)
            {
                nomeTabela = alias = string.Empty;
                var dadosTabela = tabSQL.Split('-');
                if (dadosTabela.Length > 0)
                {
                    nomeTabela = dadosTabela[0];
                    if (dadosTabela.Length > 1)
                    {
                        var tipoTabela = dadosTabela[1];
                        if (dadosTabela.Length > 2)
                            alias = dadosTabela[2];
                    }
                }
                var aliasAtual = string.IsNullOrEmpty(alias) ? pAliasPadrao : alias;
                // Names of two characters or fewer are never checked. Each missing table adds a
                // message with the name, the alias used and the installation code
                // (Ambiente.CodigoAmbienteBD() when pCodInst is empty), joined by line breaks;
                // pMsgErro stays empty when all are found.
                if (nomeTabela.Length > 2 && !VerificarExistenciaTabelas(nomeTabela, aliasAtual, pAliasPadrao, pCodInst, pAliasSistema))
                {
                    if (string.IsNullOrEmpty(pMsgErro))
                        pMsgErro = string.Format(App_GlobalResources.GlobalDados.ERRO_VALIDAPROC_TABELA_NAO_ENCONTRADA, nomeTabela, aliasAtual, string.IsNullOrEmpty(pCodInst) ? Ambiente.CodigoAmbienteBD() : pCodInst);
                    else
                        pMsgErro += "\r\n" + string.Format(App_GlobalResources.GlobalDados.ERRO_VALIDAPROC_TABELA_NAO_ENCONTRADA, nomeTabela, aliasAtual, string.IsNullOrEmpty(pCodInst) ? Ambiente.CodigoAmbienteBD() : pCodInst);
                }
            }
        }
        /// <summary>
        /// Método para verificar a existencia das tabelas na lista de alias do sistema.
        /// </summary>
        /// <param name="pNomeTabela"></param>
        /// <param name="pAlias"></param>
        /// <param name="pAliasPadrao"></param>
        /// <param name="pCodInst"></param>
        /// <param name="pAliasSistema"></param>
        /// <returns></returns>
        private static bool VerificarExistenciaTabelas(string pNomeTabela, string pAlias, string pAliasPadrao, string pCodInst, List<Alias> pAliasSistema)
        {
            // Uses the same match rule as DefinirTabelaDoCampo, exact name for U and V objects and
            // containment for TF objects, adding the alias to the caller's list when missing.
            if (!pAliasSistema.Exists(x => x.Udl == pAlias))
                pAliasSistema.Add(new Alias(pAlias));
            return (pAliasSistema.Find(x => x.Udl == pAlias).
                ObterObjetosDB(string.IsNullOrEmpty(pCodInst) ? Ambiente.CodigoAmbienteBD() : pCodInst).
                Exists(x => (x.Tabela == pNomeTabela && (x.TipoObjeto == tipoTabelaUsuario || x.TipoObjeto == tipoView)) || (x.Tabela.Contains(pNomeTabela) && x.TipoObjeto == tipoTabela)));
        }
        #endregion
    }
}
