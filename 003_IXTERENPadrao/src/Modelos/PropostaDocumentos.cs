/*
 * A List of IPropostaDocumento, created empty or copied from another list.
 */
using System.Collections.Generic;

namespace IXTEREN.Padrao.Modelos
{
    public class PropostaDocumentos: List<IPropostaDocumento>
    {
        public PropostaDocumentos()
        {
        }

        /// <summary>
        /// Copies pList's elements; later changes to pList aren't reflected.
        /// </summary>
        public PropostaDocumentos(List<IPropostaDocumento> pList): base(pList)
        {
        }
    }
}
