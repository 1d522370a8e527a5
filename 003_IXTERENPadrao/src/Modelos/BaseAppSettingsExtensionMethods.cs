/*
 * Builds the GED path DiretorioGED/numeroProposta/nomeArquivo for a proposal document, throwing
 * when the file name resolves outside that proposal's folder.
 */
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Padrao.Modelos
{
    public static class BaseAppSettingsExtensionMethods
    {
        public static string CaminhoDocumentoGed(this IAppSettings appSettings, IPropostaDocumento pPropostaDocumento)
        {
            return appSettings.CaminhoDocumentoGed(pPropostaDocumento.NumeroProposta
                                                  , pPropostaDocumento.NomeArquivo);

        }
        public static string CaminhoDocumentoGed(this IAppSettings appSettings, int numeroProposta, string nomeArquivo)
        {

            var pastaProposta = System.IO.Path.Combine(appSettings.DiretorioGED, numeroProposta.ToString());
            var caminho = System.IO.Path.Combine(pastaProposta, nomeArquivo);

            // The trailing separator makes the prefix test match whole folder names: with proposal
            // 12, a name like ../123/x resolves into folder 123 and is rejected.
            var pastaCompleta = System.IO.Path.GetFullPath(pastaProposta)
                                    .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                                + System.IO.Path.DirectorySeparatorChar;
            // The comparison is ordinal and case-sensitive; an absolute nomeArquivo replaces the
            // whole combined path, so it fails here.
            if (!System.IO.Path.GetFullPath(caminho).StartsWith(pastaCompleta, System.StringComparison.Ordinal))
                throw new System.ArgumentException("Nome de arquivo inválido.", nameof(nomeArquivo));

            // Returns the combined path, not its resolved full form.
            return caminho;

        }
    }
}
