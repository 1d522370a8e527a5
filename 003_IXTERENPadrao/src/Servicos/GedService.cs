/*
 * Wraps a remote GED document API, built from environment settings, and keeps older methods that
 * store and read proposal documents in a local directory. The constructor checks its settings,
 * sets the API key header on a named HttpClient and hands it to a WebApiGedClient that every async
 * operation shares. Each async method forwards to that client, logs any ApiException and throws
 * the exception FalhaComunicacaoGed builds from it. The obsolete methods chain from base64
 * decoding to writing the file and then, when an IPropostaService is available, registering the
 * document on the proposal.
 */
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;
using HeyRed.Mime;

namespace IXTEREN.Padrao.Servicos
{
    public class GedService : IGedService, IScoped
    {

        private readonly ILogger<GedService> _logger;
        private readonly IAppSettings _appSettings;

        private readonly WebApiGedClient _client;
        /// <summary>
        /// Optional dependency: when it is null, AnexarDocumentoProposta still writes the file but
        /// registers nothing on the proposal.
        /// </summary>
        private readonly IPropostaService? _propostaService;

        /// <summary>
        /// Fails at construction, before any client is created: null logger, settings, environment
        /// config or factory throws ArgumentNullException, and a blank URL or API key throws
        /// InvalidOperationException. serviceProvider may be null.
        /// </summary>
        public GedService(
            ILogger<GedService> logger,
            IAppSettings appSettings,
            IConfigAmbiente configAmbiente,
            IServiceProvider serviceProvider,
            IHttpClientFactory httpClientFactory)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
            if (configAmbiente == null) throw new ArgumentNullException(nameof(configAmbiente));
            if (httpClientFactory == null) throw new ArgumentNullException(nameof(httpClientFactory));

            // GetService returns null for an unregistered type, so a missing IPropostaService does
            // not stop construction.
            _propostaService = serviceProvider?.GetService(typeof(IPropostaService)) as IPropostaService;

            if (string.IsNullOrWhiteSpace(configAmbiente.UrlApiGed))
                throw new InvalidOperationException("UrlApiGed não configurada nas variáveis de ambiente.");

            if (string.IsNullOrWhiteSpace(configAmbiente.ApiKeyGed))
                throw new InvalidOperationException("ApiKeyGed não configurada nas variáveis de ambiente.");


            var httpClient = httpClientFactory.CreateClient(nameof(GedService));
            // Add appends a value instead of replacing it, so removing any existing one first
            // leaves exactly one API key on the header, even if the named client's setup already
            // set it.
            if (httpClient.DefaultRequestHeaders.Contains("x-api-key"))
                httpClient.DefaultRequestHeaders.Remove("x-api-key");
            httpClient.DefaultRequestHeaders.Add("x-api-key", configAmbiente.ApiKeyGed);

            _client = new WebApiGedClient(configAmbiente.UrlApiGed!, httpClient)
            {
                ReadResponseAsString = true // Evita problemas de deserialização
            };
        }

        #region CRUD GED Remoto

        /// <summary>
        /// Only ApiException is converted; other exception types from the client pass through
        /// unchanged. Every wrapper below follows this pattern and differs only in the operation
        /// label it passes.
        /// </summary>
        public async Task<BaseResponse?> SalvarDocumentoAsync(int sistema, GEDRequest request)
        {
            try
            {
                return await _client.SalvarDocumentoAsync(sistema, request).ConfigureAwait(false);
            }
            catch (ApiException ex)
            {
                throw FalhaComunicacaoGed(ex, "salvar documento");
            }
        }

        public async Task<ArquivoResponse?> DownloadDocumentoAsync(int sistema, GEDRequest request)
        {
            try
            {
                return await _client.DownloadDocumentoAsync(sistema, request).ConfigureAwait(false);
            }
            catch (ApiException ex)
            {
                throw FalhaComunicacaoGed(ex, "baixar documento");
            }
        }

        public async Task<ArquivoResponse?> DownloadTodosDocumentosAsync(int sistema, GEDRequest request)
        {
            try
            {
                return await _client.DownloadTodosDocumentosAsync(sistema, request).ConfigureAwait(false);
            }
            catch (ApiException ex)
            {
                throw FalhaComunicacaoGed(ex, "baixar todos os documentos");
            }
        }

        public async Task<BaseResponse?> DeletarDocumentoAsync(int sistema, GEDRequest request)
        {
            try
            {
                return await _client
                    .DeletarDocumentoAsync(sistema, request)
                    .ConfigureAwait(false);
            }
            catch (ApiException ex)
            {
                throw FalhaComunicacaoGed(ex, "deletar documento");
            }
        }

        public async Task<OutputHealthCheck?> HealthCheckAsync()
        {
            try
            {
                return await _client.HealthCheckAsync().ConfigureAwait(false);
            }
            catch (ApiException ex)
            {
                throw FalhaComunicacaoGed(ex, "executar HealthCheck");
            }
        }


        /// <summary>
        /// Returns the exception instead of throwing it, so each caller writes the throw itself and
        /// its catch block visibly ends the method. The result carries the "GED" label, the
        /// operation and the client's base URL.
        /// </summary>
        private ApiParceiroException FalhaComunicacaoGed(ApiException ex, string operacao)
        {
            _logger.LogError(ex, "Erro ao {Operacao} no GED remoto.", operacao);
            return ExceptionHelper.ToIxterenException(ex, "GED", operacao, _client.BaseUrl);
        }
        #endregion

        #region Métodos antigos — obsoletos

        [Obsolete("Use SalvarDocumentoAsync em vez deste método.")]
        public void AnexarDocumentoProposta(int pNumeroProposta, string pArquivoBase64, string pNomeArquivo, TipoDocumento pTipoDocumento, int pCodigoUsuario, bool pDocumentoInterno = false, string pFormato = "pdf")
        {
            if (string.IsNullOrWhiteSpace(pArquivoBase64))
                throw new ArgumentException("Arquivo base64 inválido.", nameof(pArquivoBase64));

            var arquivo = Convert.FromBase64String(pArquivoBase64);
            AnexarDocumentoProposta(pNumeroProposta, arquivo, pNomeArquivo, pTipoDocumento, pCodigoUsuario, pDocumentoInterno, pFormato);
        }

        [Obsolete("Use SalvarDocumentoAsync em vez deste método.")]
        public void AnexarDocumentoProposta(int pNumeroProposta, byte[] pArquivo, string pNomeArquivo, TipoDocumento pTipoDocumento, int pCodigoUsuario, bool pDocumentoInterno = false, string pFormato = "pdf")
        {
            // Empty or null content is only logged and the method returns, with nothing written or
            // registered.
            if (pArquivo == null || pArquivo.Length == 0)
            {
                _logger.LogWarning("Arquivo inválido ao anexar documento localmente para a proposta {NumeroProposta}.", pNumeroProposta);
                return;
            }

            // The document is registered only when a file was actually written, using the size
            // GravarArquivoDiretorioGed reports.
            if (GravarArquivoDiretorioGed(pNumeroProposta, pArquivo, pNomeArquivo, out int tamanho))
            {
                _propostaService?.IncluirDocumento(pNumeroProposta, pNomeArquivo, pTipoDocumento, pFormato, tamanho, pCodigoUsuario);
            }
        }


        [Obsolete("Utilize SalvarDocumentoAsync (GED remoto).")]
        public bool GravarArquivoDiretorioGed(int pNumeroProposta, byte[] pArquivo, string pNomeArquivo, out int pTamanho)
        {
            pTamanho = 0;
            if (pArquivo == null || pArquivo.Length == 0)
                return false;

            if (string.IsNullOrWhiteSpace(_appSettings.DiretorioGED))
                throw new InternalServerErrorException("Propriedade DiretorioGED não preenchida.");

            // Gera caminho padrão baseado na proposta e nome do arquivo
            var caminhoPadrao = _appSettings.CaminhoDocumentoGed(pNumeroProposta, pNomeArquivo);

            // Evita sobrescrever arquivo existente
            if (File.Exists(caminhoPadrao))
            {
                _logger.LogWarning("Documento ('{NomeArquivo}') já existe no diretório para proposta {NumeroProposta}.", pNomeArquivo, pNumeroProposta);
                return false;
            }

            var directoryName = Path.GetDirectoryName(caminhoPadrao);
            if (string.IsNullOrEmpty(directoryName))
            {
                _logger.LogWarning("Diretório GED inválido: {Diretorio}.", caminhoPadrao);
                return false;
            }

            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            // The using declaration disposes the stream when the method returns, which flushes the
            // written bytes.
            using var fs = new FileStream(caminhoPadrao, FileMode.Create, FileAccess.Write);
            pTamanho = pArquivo.Length;
            fs.Write(pArquivo, 0, pTamanho);

            return true;
        }


        [Obsolete("Utilize DownloadDocumentoAsync ou DownloadTodosDocumentosAsync.")]
        public bool TryGetDocumentoProposta(IPropostaDocumento propostaDocumento, out string mimeType, out string arquivoBase64)
        {
            mimeType = arquivoBase64 = string.Empty; ;
            if (propostaDocumento == null)
                return false;

            var caminhoGed = _appSettings.CaminhoDocumentoGed(propostaDocumento);
            if (!File.Exists(caminhoGed))
            {
                _logger.LogWarning("Arquivo não encontrado localmente: {Caminho}.", caminhoGed);
                return false;
            }

            var arquivo = File.ReadAllBytes(caminhoGed);
            if (arquivo.Length == 0)
            {
                _logger.LogWarning("Arquivo vazio {Caminho}.", caminhoGed);
                return false;
            }

            mimeType = MimeTypesMap.GetMimeType(caminhoGed);
            arquivoBase64 = Convert.ToBase64String(arquivo);
            return true;
        }

        #endregion
    }
}
