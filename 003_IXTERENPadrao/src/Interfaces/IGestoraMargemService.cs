/*
 * Adds to the repository contract one call that validates and fetches the base margin for a CPF,
 * registration, processor, employer code and margin type.
 */
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IGestoraMargemService: IGestoraMargemRepository
    {
        ValidaConsultaMargemBase ValidaEBuscaValorMargemBase(string pCPF, string pServMatric, ProcessadoraMargem processadoraMargem, int pCodeEmpr, string pTipoMargem);
    }
}
