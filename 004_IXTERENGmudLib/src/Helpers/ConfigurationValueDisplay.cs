namespace IXTEREN.Gmud.Lib.Helpers;

/// <summary>
/// Valor de configuração próprio para o log: chaves, senhas, tokens e licenças aparecem mascarados.
/// </summary>
public static class ConfigurationValueDisplay
{
    private static readonly string[] NomesSigilosos = ["KEY", "TOKEN", "SENHA", "PASSWORD", "SECRET", "LICEN", "CODIGO", "_IV"];

    public static string Format(string name, string value)
    {
        if (string.IsNullOrEmpty(value) || !NomesSigilosos.Any(n => (name ?? string.Empty).ToUpperInvariant().Contains(n)))
            return value;

        return new string('*', 8);
    }
}
