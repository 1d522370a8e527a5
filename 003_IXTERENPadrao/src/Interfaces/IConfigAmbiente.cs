/*
 * Exposes read-only environment settings: front-end, back-office, API and web-service addresses
 * split by product (Consig, Cartão, Fgts), webhook keys per front and back application, API
 * addresses and keys for Ged, Rela and Acesso, and RabbitMQ connection values. Many older names
 * remain beside their replacements, marked Obsolete with a message naming the property to use
 * instead. Every member is a getter, so consumers only read the configuration and the
 * implementation decides where the values come from.
 */
using System;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IConfigAmbiente
    {
        string UrlMenu { get; }

        string UrlFrontConsig { get; }

        string UrlFrontCartao { get; }
        string UrlFrontFgts { get; }

        string UrlBackConsig { get; }

        string UrlBackCartao { get; }

        string UrlBackFgts { get; }

        /// <summary>
        /// Obsolete only flags callers when they build; the property stays in the contract, so
        /// every implementation must still supply a value for it.
        /// </summary>
        [Obsolete("Variável obsoleta. Utilizar as novas URLs conforme Produto Consig ou Cartão.")]
        string UrlAppComissoes { get; }

        [Obsolete("Propriedade antiga. Utilizar as novas URLs conforme Produto Consig ou Cartão.")]
        string URL_Comissoes { get; }

        string UrlComissoesConsig { get; }
        string UrlComissoesCartao { get; }

        string UrlComissoesFgts { get; }

        string UrlAppContabil { get; }

        string UrlApiConsig { get; }

        string UrlWsConsig { get; }   

        string UrlApiCartao { get; }

        string UrlWsCartao { get; }
        
        string UrlApiFgts { get; }

        string UrlWsFgts { get; }

        string WebhookKeyFrontCartao { get; }

        string WebhookKeyFrontConsig { get; }

        string WebhookKeyFrontFGTS { get; }

        string WebhookKeyFrontComissoes { get; }

        string WebhookKeyFrontContabil { get; }

        string WebhookKeyBackCartao { get; }

        string WebhookKeyBackConsig { get; }

        string WebhookKeyBackFgts { get; }

        string UrlApiGed { get; }

        string ApiKeyGed { get; }

        string UrlApiRela { get; }

        string ApiKeyRela { get; }

        /// <summary>
        /// Utilizar as URLS de acesso de acordo com o projeto Consig ou Cartão.
        /// </summary>
        string UrlAcesso { get; }
        /// <summary>
        /// The product-specific access addresses sit beside the generic UrlAcesso, whose own
        /// summary directs callers to choose by project.
        /// </summary>
        string UrlAcessoConsig { get; }
        string UrlAcessoFgts { get; }

        string UrlAcessoCartao { get; }


        /// <summary>
        /// Legacy names from here on each carry an Obsolete message pointing to the newer property;
        /// new code should read the property named in the message.
        /// </summary>
        [Obsolete("Legada : Usar UrlAcessoCartao")]
        string URL_AcessoCartao { get; }
        [Obsolete("Legada : Usar UrlAcessoConsig")]
        string URL_AcessoConsig { get; }
        [Obsolete("Legada : Usar UrlFrontConsig")]
        string URL_FrontConsig { get; }
        [Obsolete("Legada : Usar UrlFrontFgts")]
        string URL_FrontFGTS { get; }
        [Obsolete("Legada : Usar UrlBackConsig")]
        string URL_BackOfficeConsig { get; }
        [Obsolete("Legada : Usar UrlBackFgts")]
        string URL_BackOfficeFGTS { get; }

        [Obsolete("Legada : Usar UrlBackCartao")]
        string URL_BackOfficeCartao { get; }
   
        [Obsolete("Legada : Usar UrlContabil")]
        string URL_Contabil { get; }
        [Obsolete("Legada : Usar UrlApiAcesso")]
        string URL_WebApiAcesso { get; }
        [Obsolete("Legada : Usar ApiKeyAcesso")]
        string WebApiAcesso_Key { get; }

        /// <summary>
        /// Identificação Url para acesso  a Api Acesso
        /// </summary>
        string UrlApiAcesso { get; }

        /// <summary>
        /// Chave para comunicação na Api Acesso
        /// </summary>
        string ApiKeyAcesso { get; }


        [Obsolete("Legada : Usar UrlApiRela")]
        string URL_WebApiRela { get; }
        [Obsolete("Legada : Usar ApiKeyRela")]
        string KEY_WebApiRela { get; }

        [Obsolete("Legada : Usar UrlFrontCartao")]
        string URL_FrontCartao { get; }

        /// <summary>
        /// RabbitMQ connection settings, read together by whatever opens the broker connection;
        /// RabbitMqAmbiente is a plain string whose use is left to the consumer.
        /// </summary>
        string RabbitMqHostName { get; }
        /// <summary>
        /// Nullable, so an implementation can report that no port is set; consumers must handle
        /// null rather than assume a number.
        /// </summary>
        int? RabbitMqPort { get; }
        string RabbitMqUserName { get; }
        string RabbitMqPassword { get; }
        string RabbitMqAmbiente { get; }
    }
}
