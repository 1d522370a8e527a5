using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Helpers that classify names found while scanning SQL: system catalog objects, SQL keywords,
    /// and words that are not tables.
    /// </summary>
    public class TabelasDoSistema
    {
        /// <summary>
        /// Retornar lista das tabelas/objetos do SQL SERVER 2005 (ou inferior), cujo dados tem origem no sistema.
        /// </summary>
        /// <returns></returns>
        private static List<String> ObterListaTabelasSistema()
        {
            /*
            Tentei fazer esse método que fosse genérico, ou seja, independente dos objetos do SQL fornecido.
            Consultar informação da instalação na tabela master, é uma possibilidade porém, assim como o alias,
            não existe um objeto de sistema que me forneça essa informação de forma eficiente. Um select em mais de
            10 database envolvidos no sistema é muito pesado, qunado existir essa situação o comando SP_? é uma alternativa.

            Outro fato que ocorreu também é que não é autormatico o comparativo que retorna os objetos do SQL completo.
            Existe semelhanças entre as versões, mas ficou muitas inconsistências. Tendo isso em vistar tomei a decisão 
            de abortar está idéia no implementar algo mais robusto e acabei fazendo as duas listas da versão 2000 e DE 
            ex: sysaltfiles, sys.master_files
            */

            return new List<String> 
            {"sysaltfiles",                           "sys.master_files",
             "syscacheobjects",                       "sys.dm_exec_cached_plans",
                                                      "sys.dm_exec_plan_attributes",
                                                      "sys.dm_exec_sql_text",
                                                      "sys.dm_exec_cached_plan_dependent_objects",
             "syscharsets",                           "sys.syscharsets",
             "sysconfigures", 	                      "sys.configurations",
             "syscurconfigs",
             "sysdatabases",                          "sys.databases",
             "sysdevices",                            "sys.backup_devices",
             "syslanguages",                          "sys.syslanguages",
             "syslockinfo",                           "sys.dm_tran_locks",
             "syslocks",                              "sys.dm_tran_locks",
             "syslogins",                             "sys.server_principals",
                                                      "sys.sql_logins",

             "sysmessages",                           "sys.messages",
             "sysoledbusers",                         "sys.linked_logins",
             "sysopentapes",                          "sys.dm_io_backup_tapes",
             "sysperfinfo",                           "sys.dm_os_performance_counters",
             "sysprocesses",                          "sys.dm_exec_connections",
                                                      "sys.dm_exec_sessions",
                                                      "sys.dm_exec_requests",
             "sysremotelogins",                       "sys.remote_logins",
             "sysservers",                            "sys.servers",
             "fn_virtualfilestats",                   "sys.dm_io_virtual_file_stats",
             "syscolumns",                            "sys.columns",
             "syscomments",                           "sys.sql_modules",
             "sysconstraints",                        "sys.check_constraints",
                                                      "sys.default_constraints",
                                                      "sys.key_constraints",
                                                      "sys.foreign_keys",
             "sysdepends",                            "sys.sql_expression_dependencies",
                                                      "sys.sql_dependencies",
             "sysfilegroups",                         "sys.filegroups",
             "sysfiles",                              "sys.database_files",

             "sysforeignkeys",                        "sys.foreign_key_columns",
             "sysindexes",                            "sys.indexes",
                                                      "sys.partitions",
                                                      "sys.allocation_units",
                                                      "sys.dm_db_partition_stats",
             "sysindexkeys",                          "sys.index_columns",
             "sysmembers",                            "sys.database_role_members",
             "sysobjects",                            "sys.objects",
             "syspermissions",                        "sys.database_permissions",
                                                      "sys.server_permissions",
             "sysprotects",                           "sys.database_permissions",
                                                      "sys.server_permissions",
             "sysreferences",                         "sys.foreign_keys",
             "systypes",                              "sys.types",
             "sysusers",                              "sys.database_principals",
             "sysfulltextcatalogs",                   "sys.fulltext_catalogs"
            }
        ;
        }

        /// <summary>
        /// Retornar lista dos objetos que existe no SQL Server referente as comandos.
        /// </summary>
        /// <returns></returns>
        public static List<String> ObterComandosDoSQL()
        {
            // A new list is built on every call, so callers may modify it freely. The entries are
            // uppercase, so comparisons against it depend on the case of the input.
            return new List<String> { "SELECT", "INSERT", "FROM", "JOIN", "INTO", "UPDATE", "WITH",
                 "WITH(NOLOCK)", "GROUP", "ORDER", "WHERE", "VARCHAR", "STATISTICS", "SET", "AS", "ON", "NEXT",
                 "CASE", "IF", "ELSE", "BEGIN", "END", "WHEN", "THEN", "AND", "OR", "ISNULL", "GETDATE", "CONVERT", "REPLACE",
                 "COUNT", "SUM", "AVG", "MIN", "MAX", "NOT", "IN", "LIKE", "EXISTS", "UNIQUE", "BETWEEN", "EQUAL"
            };
        }

        /// <summary>
        /// A relative path, resolved against the process's current working directory rather than
        /// the assembly location.
        /// </summary>
        const string blackList = "Objetos.txt";

        /// <summary>
        /// The file is read again on every call, so edits to it take effect immediately, at the
        /// cost of disk I/O per lookup. Matching is exact and case-sensitive.
        /// </summary>
        public static bool VerificarBlackList(string pTabela)
        {
            // Estrutura para poder ignorar palavras que não entendeu como comando do Banco, mas que não era tabela
            List<String> _PalavrasChave = new List<String> {"PRA", "PARA", "POR", "DA", "DE", "DO", 
                                                                     "NA" , "NO", "OU",  "EM", "COM", "E", "LIQUIDACAO", "COMISSOES",
                                                                     "DISTRIB2X", "PARCBXA", "VW_TCONV", "CCLIE2", "VW_EBLOQ"};
            
            // Carregar tabelas adicionais da blacklist
            if (File.Exists(blackList))
                _PalavrasChave.AddRange(File.ReadAllLines(blackList).ToList());

            if (_PalavrasChave.Contains(pTabela))
                return true;

            return false;
        }

        /// <summary>
        /// Remover do list pTabela os objetos do sistema, caso exista.
        /// A extração dessas tabelas do sistema acontece apenas nesse ponto porque é mais eficiente.
        /// </summary>
        /// <param name="pTabelas"></param>
        public static void RemoverTabelasDoSistema(List<String> pTabelas)
        {
            // All entries in this list are lowercase, and the candidate is lowercased before the
            // check below.
            List<String> _TabelasSQL = ObterListaTabelasSistema();
            List<String> remover = new List<String>();

            // Matches are gathered first and removed afterwards, because removing from pTabelas
            // while enumerating it would throw InvalidOperationException.
            foreach (String s in pTabelas)
            {
                // Only the text before the first "-" is compared. For example, "SYSOBJECTS-x" is
                // reduced to "sysobjects" and removed.
                if (_TabelasSQL.Contains(s.Split('-')[0].ToLower()))
                {
                    remover.Add(s);
                }
            }

            foreach (String s in remover)
            {
                // Remove deletes only the first occurrence, but every duplicate was collected
                // above, so all of them are removed.
                pTabelas.Remove(s);
            }
        }
    }
}
