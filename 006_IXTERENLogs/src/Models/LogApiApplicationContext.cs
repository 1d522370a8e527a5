using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IXTEREN.Clientes;
using IXTEREN.Logs.Interfaces;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Captura as informações conhecidas sobre a aplicação dona da Log API.
/// </summary>
public sealed class LogApiApplicationContext : ILogApiApplicationContext
{
    /// <summary>
    /// Inicializa o contexto da aplicação dona da Log API.
    /// </summary>
    /// <param name="applicationId">Identificador canônico da aplicação.</param>
    /// <param name="systemName">Nome do sistema como aparece ao usuário.</param>
    /// <param name="product">Produto IXTEREN quando o componente consome informações da biblioteca de clientes.</param>
    /// <param name="client">Cliente IXTEREN quando o componente consome informações da biblioteca de clientes.</param>
    /// <param name="availableIntegrations">Integrações disponíveis para a implantação.</param>
    public LogApiApplicationContext(
        string applicationId,
        string systemName,
        ProdutoIXTEREN? product = null,
        Clientes.Sigla.Clientes? client = null,
        IEnumerable<IntegracaoAPI> availableIntegrations = null)
    {
        ApplicationId = ValidateRequired(applicationId, nameof(applicationId));
        SystemName = ValidateRequired(systemName, nameof(systemName));
        Product = product;
        Client = client;
        // Duplicates are removed and the list sorted, so equal inputs in any order give the same
        // collection; null means none.
        AvailableIntegrations = new ReadOnlyCollection<IntegracaoAPI>((availableIntegrations ?? Enumerable.Empty<IntegracaoAPI>())
            .Distinct()
            .OrderBy(integration => integration)
            .ToList());
    }

    /// <summary>
    /// Identificador canônico da aplicação dona da Log API.
    /// </summary>
    public string ApplicationId { get; }

    /// <summary>
    /// Nome do sistema como aparece ao usuário.
    /// </summary>
    public string SystemName { get; }

    /// <summary>
    /// Produto IXTEREN quando o componente consome informações da biblioteca de clientes.
    /// </summary>
    public ProdutoIXTEREN? Product { get; }

    /// <summary>
    /// Cliente IXTEREN quando o componente consome informações da biblioteca de clientes.
    /// </summary>
    public Clientes.Sigla.Clientes? Client { get; }

    /// <summary>
    /// Integrações disponíveis na implantação atual.
    /// </summary>
    public IReadOnlyCollection<IntegracaoAPI> AvailableIntegrations { get; }

    private static string ValidateRequired(string value, string parameterName)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            throw new ArgumentException("O valor do contexto de Log API deve ser informado.", parameterName);
        }

        // Values are kept trimmed; blank or whitespace-only input throws instead.
        return value.Trim();
    }
}
