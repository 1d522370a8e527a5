/*
 * Log rule that extends the base Logs rule with an endpoint and an integer level.
 */
namespace IXTEREN.Padrao.Interfaces;

public interface IRegraLogApi : IXTEREN.Logs.Interfaces.IRegraLogApi
{
    string Endpoint { get; }
    int Nivel { get; }
}
