using System.Collections.Generic;
using IXTEREN.Clientes;

namespace IXTEREN.Logs.Interfaces;

/// <summary>
/// Informações da aplicação dona da Log API, usadas para selecionar as regras aplicáveis.
/// </summary>
public interface ILogApiApplicationContext
{
    string ApplicationId { get; }

    IReadOnlyCollection<IntegracaoAPI> AvailableIntegrations { get; }
}
