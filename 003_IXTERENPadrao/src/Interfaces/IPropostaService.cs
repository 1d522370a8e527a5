using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Tipos;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IPropostaService
    {
        /// <summary>
        /// Records document metadata only; the file itself is stored through IGedService.
        /// </summary>
        void IncluirDocumento(int pNumeroProposta, string pNomeArquivo, TipoDocumento pTipoDocumento, string pExtensao, int pTamanho, int pCodigoUsuario);

        IEnumerable<IPropostaDocumento> ConsultarDocumentosProposta(int pNumeroProposta);

        IBaseProposta ConsultarDadosBasicosProposta(int pNumeroProposta);

        IEnumerable<IPropostaParcela> ConsultarParcelas(int pNumeroProposta);

        void AtualizarPropostaIDExterno(int pNumeroProposta, string pIdExterno, int pCodigoUsuario);

        //
        // Summary:
        //     Método para consulta beneficiario proposta
        IPropostaBeneficiario ConsultarBeneficiarioProposta(int pNumeroProposta);

        /// <summary>
        /// Changes the payee's external id, which is separate from the proposal's external id.
        /// </summary>
        void AlterarBeneficiarioIdExt(int pNumeroProposta, string pIdExt);

        //
        // Summary:
        //     Método para consultar dados base pelo Id da proposta informada na proposta
        IBaseProposta ConsultarPropostaIDExterno(string pIDExterno);

        //
        // Summary:
        //     Método para consultar dados base pelo Id da proposta formalizacao
        IBaseProposta ConsultarPropostaIDFormalizacao(string pIdFormalizacao);
    }
}
