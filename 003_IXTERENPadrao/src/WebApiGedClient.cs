/*
 * Each public call goes through one shared generic send method, which appends the route to the
 * base URL, sends any GEDRequest as UTF-8 JSON, reads the reply body as text and deserializes it
 * into the call's result type. The HttpClient comes from the caller and is not disposed here,
 * while the request and response messages are disposed on every call.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace IXTEREN.Padrao {

    /// <summary>
    /// Cliente tipado da API GED (armazenamento de documentos), com as chamadas que o GedService faz.
    /// Uma resposta fora da faixa 2xx vira ApiException, ou ApiException&lt;OutputErrorApi&gt; quando o
    /// corpo traz o erro padrão das APIs.
    /// </summary>
    public class WebApiGedClient {
        private readonly HttpClient _httpClient;
        private string _baseUrl;

        public WebApiGedClient(string baseUrl, HttpClient httpClient)
        {
            BaseUrl = baseUrl;
            _httpClient = httpClient;
        }

        public string BaseUrl
        {
            get { return _baseUrl; }
            // Ensures a trailing slash so relative routes join directly: a base ending in "ged"
            // becomes "ged/", and null or empty stays unchanged.
            set { _baseUrl = string.IsNullOrEmpty(value) || value.EndsWith("/") ? value : value + "/"; }
        }

        /// <summary>
        /// O corpo é sempre lido como texto antes de desserializar, e o texto segue na exceção.
        /// </summary>
        public bool ReadResponseAsString { get; set; }

        public Task<BaseResponse> SalvarDocumentoAsync(int sistema, GEDRequest request)
            => EnviarAsync<BaseResponse>(HttpMethod.Post, $"api/Ged/{sistema}/Documento", request);

        public Task<ArquivoResponse> DownloadDocumentoAsync(int sistema, GEDRequest request)
            => EnviarAsync<ArquivoResponse>(HttpMethod.Post, $"api/Ged/{sistema}/Documento/Download", request);

        public Task<ArquivoResponse> DownloadTodosDocumentosAsync(int sistema, GEDRequest request)
            => EnviarAsync<ArquivoResponse>(HttpMethod.Post, $"api/Ged/{sistema}/Documentos/Download", request);

        /// <summary>
        /// DELETE also carries the JSON body, because content is attached whenever a request object
        /// is passed.
        /// </summary>
        public Task<BaseResponse> DeletarDocumentoAsync(int sistema, GEDRequest request)
            => EnviarAsync<BaseResponse>(HttpMethod.Delete, $"api/Ged/{sistema}/Documento", request);

        /// <summary>
        /// Passing null sends the GET with no content.
        /// </summary>
        public Task<OutputHealthCheck> HealthCheckAsync()
            => EnviarAsync<OutputHealthCheck>(HttpMethod.Get, "api/HealthCheck", null);

        private async Task<T> EnviarAsync<T>(HttpMethod metodo, string rota, GEDRequest request)
        {
            using var requisicao = new HttpRequestMessage(metodo, BaseUrl + rota);
            if (request != null)
                requisicao.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            requisicao.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // ResponseHeadersRead returns once the headers arrive, and the body is then read fully
            // as text in both the error and the success branch.
            using var resposta = await _httpClient.SendAsync(requisicao, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            // Response and content headers are merged for the exceptions, and on a repeated key
            // the content header's value wins because it is written last.
            var headers = new Dictionary<string, IEnumerable<string>>();
            foreach (var item in resposta.Headers) headers[item.Key] = item.Value;
            foreach (var item in resposta.Content.Headers) headers[item.Key] = item.Value;
            var status = (int)resposta.StatusCode;

            if (!resposta.IsSuccessStatusCode)
            {
                var texto = await resposta.Content.ReadAsStringAsync().ConfigureAwait(false);
                Modelos.OutputErrorApi erro = null;
                // A non-JSON error body throws JsonException, which is swallowed, so erro stays
                // null and the plain ApiException carries the raw text.
                try { erro = JsonConvert.DeserializeObject<Modelos.OutputErrorApi>(texto); }
                catch (JsonException) { }
                if (erro != null)
                    throw new ApiException<Modelos.OutputErrorApi>("A API GED retornou erro.", status, texto, headers, erro, null);
                throw new ApiException($"Código HTTP inesperado na resposta da API GED ({status}).", status, texto, headers, null);
            }

            var corpo = await resposta.Content.ReadAsStringAsync().ConfigureAwait(false);
            // A success body that does not parse as T becomes an ApiException with the text, the
            // headers and the JsonException as its inner cause.
            try { return JsonConvert.DeserializeObject<T>(corpo); }
            catch (JsonException ex) { throw new ApiException($"Não foi possível desserializar a resposta como {typeof(T).Name}.", status, corpo, headers, ex); }
        }
    }
}
