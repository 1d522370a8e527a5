/*
 * Checks a licence JWT against one public RSA key and returns the validated token. By default the
 * key is read from a resource embedded in the assembly. Validate first inspects the unverified
 * header and the key itself, then passes both to the token handler. The handler checks the
 * signature, issuer, audience and, optionally, lifetime.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Reflection;

namespace IXTEREN.Token.Infraestrutura;

internal static class EnvironmentLicenceSignature
{
    /// <summary>
    /// This is a replaceable source of the key's JWK JSON. Validate calls it on every validation,
    /// so reassigning it changes the key used.
    /// </summary>
    internal static Func<string> ReadPublicKey = ReadEmbeddedPublicKey;

    private static string ReadEmbeddedPublicKey()
    {
        using Stream stream = typeof(EnvironmentLicenceSignature).Assembly.GetManifestResourceStream("IXTEREN.Licence.PublicKey")
            ?? throw new SecurityTokenInvalidSignatureException("Chave pública V2 não incorporada ao pacote.");
        using StreamReader reader = new(stream);
        return reader.ReadToEnd();
    }

    internal static JwtSecurityToken Validate(string licence, bool validateLifetime = true)
    {
        var handler = new JwtSecurityTokenHandler { MapInboundClaims = false };
        JwtHeader header = handler.ReadJwtToken(licence).Header;
        // The header is read before any signature check only to reject early a token with any
        // algorithm other than RS256 or with no key id.
        if (header.Alg != SecurityAlgorithms.RsaSha256 || string.IsNullOrWhiteSpace(header.Kid))
            throw new SecurityTokenInvalidSignatureException("Perfil de assinatura V2 inválido.");
        var key = new JsonWebKey(ReadPublicKey());
        // Rejects a key that is not RSA, carries any private component, is smaller than 3072 bits,
        // or has a kid that is missing or differs from the token's.
        if (key.Kty != "RSA" || key.HasPrivateKey || !string.IsNullOrEmpty(key.D) || !string.IsNullOrEmpty(key.P) || !string.IsNullOrEmpty(key.Q) || !string.IsNullOrEmpty(key.DP) || !string.IsNullOrEmpty(key.DQ) || !string.IsNullOrEmpty(key.QI) || key.KeySize < 3072 || string.IsNullOrWhiteSpace(key.Kid) || key.Kid != header.Kid)
            throw new SecurityTokenInvalidSignatureException("Chave pública V2 incompatível.");
        JwtSecurityTokenHandler validationHandler = handler;
        string token = licence;
        SecurityToken validated;
        // Issuer, audience and algorithm are fixed. The caller can turn lifetime checks off, and
        // when they are on there is no clock tolerance.
        TokenValidationParameters parameters = new()
        {
            RequireSignedTokens = true,
            RequireExpirationTime = true,
            ValidateIssuerSigningKey = true,
            IssuerSigningKey = key,
            ValidAlgorithms = [SecurityAlgorithms.RsaSha256],
            ValidateIssuer = true,
            ValidIssuer = "https://jwt.licensing.example",
            ValidateAudience = true,
            ValidAudience = "IXTEREN.Licence.Environment",
            ValidateLifetime = validateLifetime,
            ClockSkew = TimeSpan.Zero
        };
        validationHandler.ValidateToken(token, parameters, out validated);
        return (JwtSecurityToken)validated;
    }
}
