using System.IO.Compression;

namespace IXTEREN.Gmud.Lib.Helpers;

public static class ZipHelper
{
    /// <summary>
    /// Compacta o diretório inteiro (sem a pasta raiz) no arquivo zip informado.
    /// </summary>
    public static void CreateZipFromDirectory(string sourceDirectory, string destinationZipFile)
    {
        ZipFile.CreateFromDirectory(sourceDirectory, destinationZipFile, CompressionLevel.Optimal, false);
    }
}
