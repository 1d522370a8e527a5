using System.Collections.Generic;

namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Lista das rotinas de um sistema.
    /// </summary>
    public interface IListaRotinas : IList<IRotina>
    {
    }
}
