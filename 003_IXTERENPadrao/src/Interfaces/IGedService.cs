/*
 * Document-storage contract for proposals. The synchronous attach, directory-write and read
 * methods are all marked Obsolete and point to the async methods, which take a numeric system
 * identifier and a GEDRequest and return response objects.
 */
using IXTEREN.Padrao.Tipos;
using System;
using System.Threading.Tasks;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IGedService
    {
        /// <summary>
        /// Both overloads take the file either as a Base64 string or as raw bytes; format defaults
        /// to pdf, and the internal-document flag defaults to false.
        /// </summary>
        [Obsolete("Use SalvarDocumentoAsync em vez deste método.")]
        void AnexarDocumentoProposta(int pNumeroProposta, string pArquivoBase64, string pNomeArquivo, TipoDocumento pTipoDocumento, int pCodigoUsuario, bool pDocumentoInterno = false, string pFormato = "pdf");

        [Obsolete("Use SalvarDocumentoAsync em vez deste método.")]
        void AnexarDocumentoProposta(int pNumeroProposta, byte[] pArquivo, string pNomeArquivo, TipoDocumento pTipoDocumento, int pCodigoUsuario, bool pDocumentoInterno = false, string pFormato = "pdf");

        /// <summary>
        /// Returns success as a bool and reports the written size through the out parameter.
        /// </summary>
        [Obsolete("Utilize SalvarDocumentoAsync (GED remoto).")]
        bool GravarArquivoDiretorioGed(int pNumeroProposta, byte[] pArquivo, string pNomeArquivo, out int pTamanho);

        /// <summary>
        /// Try pattern: a false result means the out values for MIME type and Base64 content should
        /// not be used.
        /// </summary>
        [Obsolete("Utilize DownloadDocumentoAsync ou DownloadTodosDocumentosAsync.")]
        bool TryGetDocumentoProposta(IPropostaDocumento pPropostaDocumento, out string mimeType, out string arquivoBase64);

        Task<BaseResponse> SalvarDocumentoAsync(int sistema, GEDRequest request);

        Task<ArquivoResponse> DownloadDocumentoAsync(int sistema, GEDRequest request);

        Task<ArquivoResponse> DownloadTodosDocumentosAsync(int sistema, GEDRequest request);

        Task<BaseResponse> DeletarDocumentoAsync(int sistema, GEDRequest request);


        /// <summary>
        /// Async health probe returning an OutputHealthCheck, separate from the document
        /// operations.
        /// </summary>
        Task<OutputHealthCheck> HealthCheckAsync();
    }
}
