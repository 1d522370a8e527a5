/*
 * Plain option holder implementing IOptionsJdSql, with settable flags, a UDL list, a run directory
 * and log levels. Each of the three static factories returns an instance with the directory and
 * exactly one flag set. All other flags stay false, and UDLs and LogLevels stay null.
 */
using IXTEREN.Gmud.Lib.Interfaces;
using System.Collections.Generic;

namespace IXTEREN.Gmud.Lib.Models
{
    public class DbOptions : IOptionsJdSql
    {
        public bool GravarRotinasAcesso { get; set; }
        public bool GravarParametrosRotina { get; set; }
        public IEnumerable<string> UDLs { get; set; }
        public bool Criar { get; set; }
        public bool ExtrairNaoExistentes { get; set; }
        public bool Extrair { get; set; }
        public bool ExtrairProcsArquivoUnico { get ; set ; }
        public bool GravarMetodosAcesso {get;set;}
        public bool CriarNaoExistentes {get;set;}
        public string DiretorioExecucao {get;set;}
        public string LogLevels { get; set; }

        /// <summary>
        /// Sets only CriarNaoExistentes, so Criar, the Extrair flags and the Gravar flags remain
        /// false.
        /// </summary>
        public static IOptionsJdSql CriarSomenteNaoExistentes(string diretorioExecucao)
        {
            return new DbOptions
            {
                DiretorioExecucao = diretorioExecucao,
                CriarNaoExistentes = true,
            };
        }
        public static IOptionsJdSql CriarRegrasDeAcesso(string diretorioExecucao)
        {
            return new DbOptions()
            {
                DiretorioExecucao = diretorioExecucao,
                GravarRotinasAcesso = true,
            };
        }
        /// <summary>
        /// Sets only GravarParametrosRotina; callers needing extra flags must set them on the
        /// returned instance after casting.
        /// </summary>
        public static IOptionsJdSql CriarParametrosRotina(string diretorioExecucao)
        {
            return new DbOptions
            {
                DiretorioExecucao = diretorioExecucao,
                GravarParametrosRotina = true,
            };
        }
    }
}
