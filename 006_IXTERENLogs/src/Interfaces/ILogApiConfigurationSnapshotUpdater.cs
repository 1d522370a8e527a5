namespace IXTEREN.Logs.Interfaces;

/// <summary>
/// Lado de escrita do estado das regras de Log API, usado apenas pelo provedor remoto.
/// </summary>
public interface ILogApiConfigurationSnapshotUpdater
{
}
