/*
 * Adds an API key header to each HTTP request that passes through this handler. The constructor
 * fixes the header name and stores the key. SendAsync stamps the header and then passes the
 * request to the inner handler. Create builds one over a new HttpClientHandler.
 */
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;

namespace IXTEREN.Padrao.Handlers
{
    /// <summary>
    /// Handler customizado para API IXTEREN.
    /// </summary>
    public class ApiIxterenHeaderHandler : DelegatingHandler
    {
        #region Campos (Privados)

        private readonly string customHeaderName;

        private readonly string customHeaderValue;

        #endregion

        #region Construtor
        /// <summary>
        /// Construtor da classe ApiIxterenHeaderHandler.
        /// </summary>
        /// <param name="innerHandler"></param>
        /// <param name="apiKey"></param>
        public ApiIxterenHeaderHandler(HttpMessageHandler innerHandler, string apiKey) : base(innerHandler)
        {
            customHeaderName = "X-Api-Key";

            customHeaderValue = apiKey;
        }
        #endregion

        #region Métodos (Protegidos)

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The header must be added before calling base so the inner handler sends it. If the
            // same request object passes through again, Add appends a second value instead of
            // replacing the first.
            request.Headers.Add(customHeaderName, customHeaderValue);
            return base.SendAsync(request, cancellationToken);
        }

        #endregion

        #region Métodos (Publicos)
        /// <summary>
        /// Create a new instance of the ApiIxterenHeaderHandler
        /// </summary>
        /// <param name="apiKey"></param>
        /// <returns></returns>
        public static ApiIxterenHeaderHandler Create(string apiKey)
        {
            // The new HttpClientHandler becomes the inner handler, and disposing this handler also
            // disposes it.
            return new ApiIxterenHeaderHandler(new HttpClientHandler(), apiKey);
        }
        #endregion
    }
}
