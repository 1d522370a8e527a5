using IXTEREN.Dados.App_GlobalResources;
using System;
using System.Collections.Generic;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Orders entries by their joined aliases followed by Dll, so entries group by alias first.
    /// </summary>
    public class ProcedurePorSistemaDLLComparerOrderAliasDLL : IComparer<ProceduresPorSistemaDLL>
    {
        /// <summary>
        /// Implementa a comparação entre 2 prcedimentos.
        /// </summary>
        public int Compare(ProceduresPorSistemaDLL x, ProceduresPorSistemaDLL y)
        {
            if (x == null || y == null)
                throw new ArgumentException(GlobalDados.ERRO_GERAL_OBJETO_NULO);

            // As in the plain comparer, empty Dll values tie with each other and sort after non-empty ones.
            if (string.IsNullOrEmpty(x.Dll))
                return string.IsNullOrEmpty(y.Dll) ? 0 : 1;

            if (string.IsNullOrEmpty(y.Dll))
                return -1;

            // Example: aliases {A,B} and dll X give "A;BX"; null aliases count as empty.
            string xCompareValue = (x.Udls == null ? string.Empty : string.Join(";", x.Udls)) + Convert.ToString(x.Dll);
            string yCompareValue = (y.Udls == null ? string.Empty : string.Join(";", y.Udls)) + Convert.ToString(y.Dll);

            return xCompareValue.CompareTo(yCompareValue);
            
        }
    }
}
