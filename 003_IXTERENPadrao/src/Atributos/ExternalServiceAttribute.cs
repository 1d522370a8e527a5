using System;

namespace IXTEREN.Padrao.Atributos;

/// <summary>
/// Atributo utilizados para identificar o nome da regra utilizada para chamar o log da API em micro-serviços.
/// Esse atributo deve ser colocado em cima do método que faz a chamada da API de terceiro, logo acima do try/catch
/// quando existir.
/// Quando nenhum NomeRegraLogApi for informado no construtor do atributo, o NomeRegraLogApi será igual ao
/// nome da classe e do método que o atributo foi utilizado.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class ExternalServiceAttribute : Attribute
{
    public string NomeRegraLogApi { get; }

    /// <summary>
    /// An empty name makes the lookup fall back to the class and method name.
    /// </summary>
    public ExternalServiceAttribute()
    {
        NomeRegraLogApi = string.Empty;
    }

    public ExternalServiceAttribute(string nomeRegraLogApi)
    {
        NomeRegraLogApi = nomeRegraLogApi;
    }
}
