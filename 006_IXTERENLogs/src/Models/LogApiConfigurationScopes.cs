using System;
using System.Linq;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Define os escopos de configuração remota da Log API.
/// </summary>
public static class LogApiConfigurationScopes
{
    /// <summary>
    /// Escopo aplicado às consultas que não informam um escopo explícito.
    /// </summary>
    public const string Default = "default";

    /// <summary>
    /// Normaliza e valida o nome de um escopo de configuração.
    /// </summary>
    /// <param name="scope">Nome informado do escopo.</param>
    /// <returns>Escopo normalizado.</returns>
    public static string Normalize(string scope)
    {
        if (string.IsNullOrWhiteSpace(scope))
        {
            throw new ArgumentException("O escopo da configuração de Log API deve ser informado.", nameof(scope));
        }

        // Trimmed before the checks, so padding does not count toward the 100-character limit;
        // case is kept, and lookups compare ignoring case.
        var normalizedScope = scope.Trim();
        if (normalizedScope.Length > 100)
        {
            throw new ArgumentException(
                "O escopo da configuração de Log API deve possuir no máximo 100 caracteres.",
                nameof(scope));
        }

        // Letters here follow char.IsLetterOrDigit, so accented and other Unicode letters are
        // accepted.
        if (normalizedScope.Any(character =>
                !char.IsLetterOrDigit(character)
                && character != '_'
                && character != '-'
                && character != '.'))
        {
            throw new ArgumentException(
                "O escopo da configuração de Log API aceita somente letras, números, ponto, hífen e sublinhado.",
                nameof(scope));
        }

        return normalizedScope;
    }
}
