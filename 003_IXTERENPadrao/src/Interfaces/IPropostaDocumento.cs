/*
 * Mutable record of a file attached to a proposal: file id, proposal and operation numbers,
 * employer name, CPF, file name, document type, extension and size.
 */
using static IXTEREN.Padrao.DML.Tipos;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IPropostaDocumento
    {
        int IDArquivo { get; set; }

        int NumeroProposta { get; set; }

        string NumeroOperacao { get; set; }

        string NumeroOperacaoConsignada { get; set; }

        string NomeEmpregador { get; set; }

        string CPF { get; set; }

        string NomeArquivo { get; set; }

        TipoDocumento TipoDocumento { get; set; }

        TipoExtensaoArquivo ExtensaoArquivo { get; set; }

        int Tamanho { get; set; }

        /// <summary>
        /// DadosCadastro holds creation and change dates and users for this document record.
        /// </summary>
        IBaseCadastro DadosCadastro { get; set; }
    }
}
