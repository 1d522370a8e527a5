using IXTEREN.Dados.App_GlobalResources;
using System;
using System.Collections.Generic;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Orders entries by Dll with ordinal-culture string comparison.
    /// </summary>
    public class ProcedurePorSistemaDLLComparer : IComparer<ProceduresPorSistemaDLL>
    {
        /// <summary>
        /// Implementa a comparação entre 2 prcedimentos.
        /// </summary>
        public int Compare(ProceduresPorSistemaDLL x, ProceduresPorSistemaDLL y)
        {
            // Null entries are rejected rather than sorted.
            if (x == null || y == null)
                throw new ArgumentException(GlobalDados.ERRO_GERAL_OBJETO_NULO);

            // Empty Dll values tie with each other and sort after non-empty ones.
            if (string.IsNullOrEmpty(x.Dll))
                return string.IsNullOrEmpty(y.Dll) ? 0 : 1;

            if (string.IsNullOrEmpty(y.Dll))
                return -1;

            return x.Dll.CompareTo(y.Dll);
        }
    }
}
