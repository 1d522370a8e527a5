using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Services
{
    /// <summary>
    /// Settings start as empty strings, never null, so a variable missing from the environment
    /// leaves an empty value rather than failing.
    /// </summary>
    public class EnvironmentVariablesConfig
    {
        public string DiretorioUdls { get; set; } = string.Empty;
        public string UrlMenu { get; set; } = string.Empty;
        /// <summary>
        /// The token key, IV, JWT key and code are secrets.
        /// </summary>
        public string IxterenTokenKey { get; set; } = string.Empty;
        public string IxterenTokenIV { get; set; } = string.Empty;
        public string IxterenTokenJwtKey { get; set; } = string.Empty;
        public string IxterenTokenCodigo { get; set; } = string.Empty;
        /// <summary>
        /// Variáveis de ambiente (nome com prefixo do cliente, valor) aplicadas nos pools das aplicações.
        /// </summary>
        public Dictionary<string, string> VariaveisAmbienteAplicacoesIXTEREN { get; } = new();
    }
}
