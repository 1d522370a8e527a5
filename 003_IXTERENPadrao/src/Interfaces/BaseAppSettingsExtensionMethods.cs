using System.IO;

namespace IXTEREN.Padrao.Interfaces;

/// <summary>
/// Extensões relacionadas ao appsettings (configurações da execução da aplicação).
/// </summary>
public static class BaseAppSettingsExtensionMethods
{
    /// <summary>
    /// Retorna o caminho completo do documento dentro do GED.
    /// </summary>
    /// <param name="appSettings">AppSettings da aplicação. Propriedade de extensão.</param>
    /// <param name="pPropostaDocumento">Informações da proposta/documento.</param>
    /// <returns>Caminho completo do documento.</returns>
    public static string CaminhoDocumentoGed(
        this IAppSettings appSettings,
        IPropostaDocumento pPropostaDocumento) =>
        appSettings.CaminhoDocumentoGed(
            pPropostaDocumento.NumeroProposta,
            pPropostaDocumento.NomeArquivo);

    /// <summary>
    /// Retorna o caminho completo do documento da proposta dentro do GED.
    /// </summary>
    /// <param name="appSettings">AppSettings da aplicação. Propriedade de extensão.</param>
    /// <param name="numeroProposta">Número da proposta.</param>
    /// <param name="nomeArquivo">Nome do arquivo</param>
    /// <returns>Caminho completo do documento.</returns>
    public static string CaminhoDocumentoGed(
        this IAppSettings appSettings,
        int numeroProposta,
        string nomeArquivo) =>
        Path.Combine(
            appSettings.DiretorioGED,
            numeroProposta.ToString(),
            nomeArquivo);
}
