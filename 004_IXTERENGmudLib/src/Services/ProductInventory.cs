/*
 * Locates a configured product's main assembly and reads its file and product versions from the
 * file's version resource. Read looks in the product's app directory and its bin subfolder and
 * prefers a .dll over an .exe in each, so it yields zero, one or two entries.
 */
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Gmud.Lib.Services;

/// <summary>Lê FileVersion apenas do executável esperado naquele diretório.</summary>
public static class ProductInventory
{
    public static IReadOnlyList<InstalledArtifact> Read(ProdutoConfig product)
    {
        // An unknown or undefined product, or a missing directory, yields an empty list rather
        // than an error.
        if (product.ProdutoIXTEREN == IXTEREN.Clientes.ProdutoIXTEREN.Desconhecido ||
            !Enum.IsDefined(product.ProdutoIXTEREN) ||
            string.IsNullOrWhiteSpace(product.DiretorioApp) ||
            !Directory.Exists(product.DiretorioApp))
        {
            return Array.Empty<InstalledArtifact>();
        }

        var name = product.ProdutoIXTEREN.ToDefaultValue();
        return new[] { product.DiretorioApp, Path.Combine(product.DiretorioApp, "bin") }
            .Select(directory => new[] { name + ".dll", name + ".exe" }
                .Select(file => Path.Combine(directory, file))
                .FirstOrDefault(File.Exists))
            .Where(path => path is not null)
            .Select(path => ReadArtifact(path!))
            .ToArray();
    }

    /// <summary>
    /// Also called directly with an explicit path, without Read's product-based lookup.
    /// </summary>
    public static InstalledArtifact ReadArtifact(string path)
    {
        var info = System.Diagnostics.FileVersionInfo.GetVersionInfo(path);
        return new(path, info.FileVersion, info.ProductVersion);
    }
}
public sealed record InstalledArtifact(string Path, string? FileVersion, string? ProductVersion);
