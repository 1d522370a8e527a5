using IXTEREN.Clientes;

namespace IXTEREN.Gmud.Lib.Models;

/// <summary>
/// Opções do verbo gmud (IXTEREN.GMUD gmud --help).
/// </summary>
public interface IGmudOptions
{
    string Ambiente { get; }
    string Path { get; }
    bool? SobrescreverDownload { get; }
    bool? RecyclePool { get; }
    bool? RestartPool { get; }
    bool? Backup { get; }
    bool? DryRun { get; }
    ProdutoIXTEREN? EProdutoIXTEREN { get; }
}
