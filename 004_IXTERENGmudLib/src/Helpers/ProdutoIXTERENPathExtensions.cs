using IXTEREN.Clientes;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Gmud.Lib;

public static class ProdutoIXTERENPathExtensions
{
    /// <summary>
    /// Caminho virtual do produto no IIS, entre barras: "/" + nome padrão + "/" (ex.: "/Acesso/").
    /// </summary>
    public static string GetPath(this ProdutoIXTEREN produto) => $"/{produto.ToDefaultValue()}/";
}
