/*
 * Contract for attaching a file to a numbered proposal, tagged with an enum document type, taking
 * content as raw bytes or Base64 text.
 */
using System;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IGedService<in T> where T : Enum
    {
        void AnexarDocumentoProposta(int pNumeroProposta, byte[] pArquivo, string pNomeArquivo, T pTipoDocumento, int pCodigoUsuario, bool pDocumentoInterno = false, string pFormato = "pdf");

        /// <summary>
        /// Base64 overload; the optional arguments default to a non-internal document in "pdf"
        /// format.
        /// </summary>
        void AnexarDocumentoProposta(int pNumeroProposta, string pArquivoBase64, string pNomeArquivo, T pTipoDocumento, int pCodigoUsuario, bool pDocumentoInterno = false, string pFormato = "pdf");
    }
}
