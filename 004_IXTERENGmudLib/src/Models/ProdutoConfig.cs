using System.Text.Json.Serialization;
using IXTEREN.Clientes;

namespace IXTEREN.Gmud.Lib.Models;

/// <summary>
/// Um produto instalado no ambiente. Produto é o nome do membro de ProdutoIXTEREN.
/// </summary>
public class ProdutoConfig
{
    public string Produto { get; set; }

    /// <summary>Produto lido do nome; um nome desconhecido dá Desconhecido.</summary>
    [JsonIgnore]
    public ProdutoIXTEREN ProdutoIXTEREN =>
        Enum.TryParse<ProdutoIXTEREN>(Produto, true, out var produto) && Enum.IsDefined(produto) ? produto : ProdutoIXTEREN.Desconhecido;

    public string IisPool { get; set; }
    public string DiretorioApp { get; set; }
    public int? Porta { get; set; }
    public string ApiKey { get; set; }
    public bool IsExternal { get; set; }
    public string NomeServico { get; set; }
}
