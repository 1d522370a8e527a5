/*
 * Read-only options contract: switches, an execution directory and UDL strings, exposed only
 * through getters.
 */
using System.Collections.Generic;

namespace IXTEREN.Gmud.Lib.Interfaces
{
    public interface IOptionsJdSql
    {

        bool Criar { get; }
        bool CriarNaoExistentes { get; }
        string DiretorioExecucao { get; }
        bool GravarMetodosAcesso { get; }
        bool GravarParametrosRotina { get; }
        bool GravarRotinasAcesso { get; }
        /// <summary>
        /// Typed as IEnumerable, so consumers can only enumerate these strings.
        /// </summary>
        IEnumerable<string> UDLs { get; }
    }
}
