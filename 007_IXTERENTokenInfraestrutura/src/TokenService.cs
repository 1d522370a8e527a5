/*
 * Reads licence JWTs and decides whether they are valid for a client and product. Ler parses the
 * text without checking signature or lifetime, and Claim picks a claim from the result.
 * TryExtractClientName, IsEnvironmentLicence and ExtrairInformacaoLicenca only read those
 * unvalidated claims. ValidateLicence does the full check in a fixed order: blank text, unreadable
 * text, version, then signature and lifetime through EnvironmentLicenceSignature.Validate, then
 * client and product. It stops at the first failure and returns its status. IsValidLicence and
 * ValidarLicenca wrap it and turn a failing status into a message.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;

namespace IXTEREN.Token.Infraestrutura;

/// <summary>Leitura e validação das licenças (V2 assinada; V1 legada é recusada).</summary>
public class TokenService
{
    private static JwtSecurityToken Ler(string licence)
    {
        var handler = new JwtSecurityTokenHandler { MapInboundClaims = false };
        // Blank text, and text that CanReadToken rejects, give null instead of an exception; the
        // text is trimmed first so surrounding whitespace or newlines don't make a readable token
        // unreadable.
        return !string.IsNullOrWhiteSpace(licence) && handler.CanReadToken(licence.Trim()) ? handler.ReadJwtToken(licence.Trim()) : null;
    }

    /// <summary>
    /// The first claim of the type wins; a null token or a missing claim gives null, which lets
    /// callers chain fallbacks with ??.
    /// </summary>
    private static string Claim(JwtSecurityToken token, string type) => token?.Claims.FirstOrDefault(c => c.Type == type)?.Value;

    /// <summary>Lê o cliente da licença sem validá-la (claim "client" da V2 ou "Nome" da V1).</summary>
    public static bool TryExtractClientName(string licence, out string client)
    {
        JwtSecurityToken token = Ler(licence);
        // "client" is tried before "Nome", and the result is trimmed and upper-cased invariantly,
        // so " talvetec " becomes "TALVETEC"; false when neither claim holds text.
        client = (Claim(token, "client") ?? Claim(token, "Nome"))?.Trim().ToUpperInvariant();
        return !string.IsNullOrWhiteSpace(client);
    }

    /// <summary>Licença V2 (claim "ver" = 2); com perfil, exige também RS256 com kid.</summary>
    public static bool IsEnvironmentLicence(string licence, bool validarPerfil)
    {
        JwtSecurityToken token = Ler(licence);
        // The Header is reached only after "ver" equals "2", which already means a token was read,
        // so it is not null there; without validarPerfil only the version is checked.
        return Claim(token, "ver") == "2" && (!validarPerfil || (token.Header.Alg == SecurityAlgorithms.RsaSha256 && !string.IsNullOrWhiteSpace(token.Header.Kid)));
    }

    /// <summary>Ambiente de implantação informado na licença, sem validá-la; null quando ausente.</summary>
    public static LicenceInfo ExtrairInformacaoLicenca(string licence)
        => Enum.TryParse(Claim(Ler(licence), "environment"), true, out LicenceInfo.Environment ambiente) && Enum.IsDefined(ambiente)
            ? new LicenceInfo { DeploymentEnvironment = ambiente }
            : null;

    public static LicenceValidationResult ValidateLicence(LicenceValidationRequest request)
    {
        if (string.IsNullOrWhiteSpace(request.Licence)) return LicenceValidationResult.Invalid(LicenceValidationStatus.Missing);
        JwtSecurityToken lido = Ler(request.Licence);
        if (lido == null) return LicenceValidationResult.Invalid(LicenceValidationStatus.Malformed);
        string versao = Claim(lido, "ver");
        // Sem "ver" é o contrato V1 legado, que não há chave aqui para conferir.
        if (versao == null)
            return LicenceValidationResult.Invalid(request.AllowLegacyV1 ? LicenceValidationStatus.InvalidSignature : LicenceValidationStatus.UnsupportedVersion, true);
        if (versao != "2") return LicenceValidationResult.Invalid(LicenceValidationStatus.UnsupportedVersion);

        JwtSecurityToken token;
        // The specific catches come before the general filter because these exception types derive
        // from SecurityTokenException; any other exception type propagates to the caller.
        try { token = EnvironmentLicenceSignature.Validate(request.Licence.Trim()); }
        catch (SecurityTokenInvalidAudienceException) { return LicenceValidationResult.Invalid(LicenceValidationStatus.InvalidAudience); }
        catch (SecurityTokenNotYetValidException) { return LicenceValidationResult.Invalid(LicenceValidationStatus.NotYetValid); }
        catch (SecurityTokenExpiredException) { return LicenceValidationResult.Invalid(LicenceValidationStatus.Expired); }
        catch (Exception e) when (e is SecurityTokenException || e is ArgumentException) { return LicenceValidationResult.Invalid(LicenceValidationStatus.InvalidSignature); }

        // Every "products" claim is collected, so a token repeats that claim once per product; a
        // missing jti or client becomes an empty string.
        var licence = new EnvironmentLicenceInfo(Claim(token, "jti") ?? string.Empty, Claim(token, "client") ?? string.Empty,
            token.Claims.Where(c => c.Type == "products").Select(c => c.Value), token.IssuedAt, token.ValidFrom, token.ValidTo);
        // Checked only when ExpectedClient has text, comparing its trimmed form
        // case-insensitively, so " talvetec" matches "TALVETEC".
        if (!string.IsNullOrWhiteSpace(request.ExpectedClient) && !string.Equals(licence.Client, request.ExpectedClient.Trim(), StringComparison.OrdinalIgnoreCase))
            return LicenceValidationResult.Invalid(LicenceValidationStatus.ClientMismatch);
        if (request.KnownProducts != null && !request.KnownProducts.Contains(request.ExpectedProduct, StringComparer.OrdinalIgnoreCase))
            return LicenceValidationResult.Invalid(LicenceValidationStatus.UnknownProduct);
        if (!licence.HasProduct(request.ExpectedProduct))
            return LicenceValidationResult.Invalid(LicenceValidationStatus.ProductNotLicensed);
        return LicenceValidationResult.Valid(licence);
    }

    /// <summary>Valida a licença para a solução e o cliente informados.</summary>
    public static bool IsValidLicence(string licence, string solution, string client, out string erro)
    {
        LicenceValidationResult result = ValidateLicence(new LicenceValidationRequest { Licence = licence, ExpectedClient = client, ExpectedProduct = solution });
        erro = result.IsValid ? string.Empty : Mensagem(result.Status);
        return result.IsValid;
    }

    /// <summary>Valida a licença e devolve o cliente; lança SecurityTokenExpiredException quando expirada.</summary>
    public bool ValidarLicenca(string licenca, out string cliente, out string mensagem, string solucao, bool criptografada)
    {
        // The client comes from the unvalidated token, so it is filled even when validation fails;
        // the boolean result is ignored.
        TryExtractClientName(licenca, out cliente);
        // No ExpectedClient is set, so any client passes; a null licence becomes empty and yields
        // Missing.
        LicenceValidationResult result = ValidateLicence(new LicenceValidationRequest { Licence = licenca ?? string.Empty, ExpectedProduct = solucao, Encrypted = criptografada });
        mensagem = result.IsValid ? string.Empty : Mensagem(result.Status);
        // Only Expired is thrown rather than returned, after mensagem is already set; every other
        // failure returns false.
        if (result.Status == LicenceValidationStatus.Expired) throw new SecurityTokenExpiredException(mensagem);
        return result.IsValid;
    }

    private static string Mensagem(LicenceValidationStatus status) => $"Licença inválida ({status}).";
}
