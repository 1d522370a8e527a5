/*
 * Carries context about a request and session for logging an exception, held as plain settable
 * strings.
 */
namespace IXTEREN.Util
{
    public class ParametrosLogTracerException
    {
        public string NomeSistema { get; set; }
        public string Url { get; set; }
        public string Caminho { get; set; }
        public string Ip { get; set; }
        public string Navegador { get; set; }
        public string VersaoProjeto { get; set; }
        public string SiglaCliente { get; set; }
        public string Usuario { get; set; }
        public string IdSessao { get; set; }
        public string Rotina { get; set; }
        public string TempoLogado { get; set; }
        /// <summary>
        /// Dates and durations are kept as text, so whoever fills the object does any formatting.
        /// </summary>
        public string DataUltimoReq { get; set; }
        public string TempoUltimoReq { get; set; }
        public string DataUltimoLogin { get; set; }
        public string DataSistema { get; set; }
        public string DataLogin { get; set; }
        public string Objeto { get; set; }
        public string OutrasInformacoes { get; set; }
    }
}
