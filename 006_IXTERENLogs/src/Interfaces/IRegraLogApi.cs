namespace IXTEREN.Logs.Interfaces;

/// <summary>
/// Regra que define se um endpoint deve ter sua requisição/resposta salva no banco de dados.
/// </summary>
public interface IRegraLogApi
{
    /// <summary>
    /// Nome da regra ("Classe.Metodo"), usado também como nome do target de banco.
    /// </summary>
    string Endpoint { get; }

    /// <summary>
    /// Ordinal do nível NLog (0 Trace a 5 Fatal, 6 Off).
    /// </summary>
    int Nivel { get; }
}
