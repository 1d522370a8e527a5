using IXTEREN.Padrao.Interfaces;
using System;

namespace IXTEREN.Padrao.Modelos
{
    /// <summary>
    /// Target URL and key for one outbound WebApi call; neither is validated here.
    /// </summary>
    public class BaseParametrosApi : IParametrosApi
    {
        /// <summary>
        /// Url do endereço WebApi de destino da consulta.
        /// </summary>
        public String UrlApi { get; set; }

        /// <summary>
        /// Chave de acesso para a chamada do endereço WebApi de destino da consulta.
        /// </summary>
        public String ApiKey { get; set; }
    }
}
