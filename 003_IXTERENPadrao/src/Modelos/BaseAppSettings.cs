using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using System;

namespace IXTEREN.Padrao.Modelos
{
    /// <summary>
    /// Classe de configuração das variáveis de ambientes da API.
    /// </summary>
    public class BaseAppSettings : IConfigAmbiente, IAppSettings
    {
        // REFERENTE COM AS CHAVES DE FRONTEND
        public string UrlFrontConsig { get; set; }
        public string UrlFrontCartao { get; set; }
        public string UrlFrontFgts { get; set; }
        // REFERENTE COM AS CHAVES DE BACKOFFICE
        public string UrlBackConsig { get; set; }
        public string UrlBackCartao { get; set; }
        public string UrlBackFgts { get; set; }
        // REFERENTE COM AS CHAVES DE PORTAL COMISSÕES
        public string UrlAppComissoes { get; set; }
        // REFERENTE COM AS CHAVES DE PORTAL CONTABIL
        public string UrlAppContabil { get; set; }
        // REFERENTE COM TODAS AS CHAVES DE WEBHOOK
        public string WebhookKeyFrontCartao { get; set; }
        public string WebhookKeyFrontConsig { get; set; }
        /// <summary>
        /// FGTS has no key of its own; it always returns the Consig key, so changing
        /// WebhookKeyFrontConsig changes both.
        /// </summary>
        public string WebhookKeyFrontFGTS => this.WebhookKeyFrontConsig;
        public string WebhookKeyFrontComissoes { get; set; }
        public string WebhookKeyFrontContabil { get; set; }
        public string WebhookKeyBackCartao { get; set; }
        public string WebhookKeyBackConsig { get; set; }
        /// <summary>
        /// Unlike the front FGTS key, the back-office FGTS key is set independently.
        /// </summary>
        public string WebhookKeyBackFgts { get; set; }
        // REFERENTE COM TODAS AS CHAVES COMPARTILHADAS ENTRE TODAS AS APIS
        public string DiretorioUdls { get; set; }
        public string DiretorioGED { get; set; }
        public string UrlApiGed { get; set; }
        public string ApiKeyGed { get; set; }
        public string UrlApiRela { get; set; }
        public string ApiKeyRela { get; set; }
        /// <summary>
        /// Name of the running environment, as configured.
        /// </summary>
        public string Ambiente { get; set; }
        /// <summary>
        /// Numeric product code of the running API, as configured.
        /// </summary>
        public Int32 Produto { get; set; }

        // ConsignadoAPI
        public String UrlApiConsig { get; set; }
        public String UrlWsConsig { get; set; }
        // CartaoAPI
        public String UrlApiCartao { get; set; }
        public String UrlWsCartao { get; set; }
        // FGTSAPI
        public String UrlApiFgts { get; set; }
        public String UrlWsFgts { get; set; }

        /// <summary>
        /// Url de menus do front.
        /// </summary>
        public String UrlMenu { get; set; }

        /// <summary>
        /// Utilizar:
        /// UrlComissoesConsig;
        /// UrlComissoesCartao;
        /// UrlComissoesFgts;
        /// </summary>
        [Obsolete("Propriedade antiga. Utilizar as novas URLs conforme Produto Consig ou Cartão.")]
        public String URL_Comissoes { get; set; }
        /// <summary>
        /// Per-product replacements for the obsolete URL_Comissoes.
        /// </summary>
        public String UrlComissoesConsig { get; set; }
        public String UrlComissoesCartao { get; set; }
        public String UrlComissoesFgts { get; set; }

        /// <summary>
        /// Url de acesso ao fronado open.
        /// </summary>
        public String UrlAcesso { get; set; }
        /// <summary>
        /// Per-product access URLs alongside the general UrlAcesso and the older URL_Acesso*
        /// properties.
        /// </summary>
        public String UrlAcessoConsig { get; set; }
        public String UrlAcessoFgts { get; set; }
        public String UrlAcessoCartao { get; set; }

        /// <summary>
        /// Url de acesso ao fronado open digital.
        /// </summary>
        public String URL_AcessoCartao { get; set; }

        /// <summary>
        /// Url de acesso ao fronado open convênio.
        /// </summary>
        public String URL_AcessoConsig { get; set; }
        /// <summary>
        /// Older-style names; the Url* properties above cover the same front-ends under the newer
        /// naming.
        /// </summary>
        public String URL_FrontConsig { get; set; }
        public String URL_FrontFGTS { get; set; }

        /// <summary>
        /// Url do backoffice convenio.
        /// </summary>
        public String URL_BackOfficeConsig { get; set; }

        /// <summary>
        /// Url do backoffice FGTS.
        /// </summary>
        public String URL_BackOfficeFGTS { get; set; }

        /// <summary>
        /// Url do backoffice mercantil.
        /// </summary>
        public String URL_BackOfficeCartao { get; set; }

        /// <summary>
        /// Url do portal do contabil.
        /// </summary>
        public String URL_Contabil { get; set; }

        /// <summary>
        /// Api de acesso.
        /// Obsoleto
        /// </summary>
        public String URL_WebApiAcesso { get; set; }

        /// <summary>
        /// Chave da api de acesso.
        /// Obsoleto
        /// </summary>
        public String WebApiAcesso_Key { get; set; }

        /// <summary>
        /// URL principal da API de acesso.
        /// Obsoleto
        /// </summary>
        public string UrlApiAcesso { get; set; }

        /// <summary>
        /// Chave de acesso da API de acesso.
        /// Obsoleto
        /// </summary>
        public string ApiKeyAcesso { get; set; }

        /// <summary>
        /// Url da api de relatorio.
        /// </summary>
        public String URL_WebApiRela { get; set; }

        /// <summary>
        /// Chave de acesso da api de relatorio.
        /// Obsoleto
        /// </summary>
        public String KEY_WebApiRela { get; set; }

        /// <summary>
        /// Url do front end do cartao.
        /// </summary>
        public String URL_FrontCartao { get; set; }

        /// <summary>
        /// Informa o nome/IP do servidor que hospeda o serviço Ixteren.RabbitMQ.Service.
        /// </summary>
        public String RabbitMqHostName { get; set; }
        /// <summary>
        /// Nullable so an unset port can be told apart from a configured one.
        /// </summary>
        public int? RabbitMqPort { get; set; }
        public String RabbitMqUserName { get; set; }
        /// <summary>
        /// Holds a credential; keep it out of logs.
        /// </summary>
        public String RabbitMqPassword { get; set; }
        public string RabbitMqAmbiente { get; set; }
    }
}
