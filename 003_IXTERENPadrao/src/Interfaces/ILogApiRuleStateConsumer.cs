using IXTEREN.Logs.Interfaces;

namespace IXTEREN.Padrao.Interfaces;

/// <summary>
/// Abstrai o consumidor de estado transiente de regras de log de API.
/// </summary>
public interface ILogApiRuleStateConsumer
{
    /// <summary>
    /// Configura o provedor de estado de regras para consumo de uma API específica.
    /// </summary>
    /// <param name="stateProvider">Provedor de estado com suporte completo a regras de identidade, recompra e ativo.</param>
    /// <param name="scope">Escopo da API que está consumindo o estado transiente das regras de log.</param>
    void ConfigurarEstadoRegrasLogApi(ILogApiRuleStateProvider stateProvider, string scope);
}
