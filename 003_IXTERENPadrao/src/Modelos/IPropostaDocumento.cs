/*
 * Declares a contract of read-write properties, with no behaviour, for a proposal's document: the
 * identifying fields grouped under screen data, then the document type, file extension, size and
 * registration data.
 */
namespace IXTEREN.Padrao.Modelos
{
    using IXTEREN.Padrao.Tipos;

    public interface IPropostaDocumento
    {
        #region "Dados da Tela"
        int IDArquivo { get; set; }
        int NumeroProposta { get; set; }
        string NumeroOperacao { get; set; }
        string NumeroOperacaoConsignada { get; set; }
        string NomeEmpregador { get; set; }
        string CPF { get; set; }
        string NomeArquivo { get; set; }
        #endregion

        TipoDocumento TipoDocumento { get; set; }
        TipoExtensaoArquivo ExtensaoArquivo { get; set; }
        int Tamanho { get; set; }
        /// <summary>
        /// Typed as the IBaseCadastro interface, so any implementation of it can be assigned.
        /// </summary>
        IBaseCadastro DadosCadastro { get; set; }
    }
}
