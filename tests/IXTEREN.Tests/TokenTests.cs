/*
 * Exercises TokenService's licence reading using hand-built tokens with a dummy signature, so no
 * case can pass validation. TokenLicencas turns header and payload JSON into compact JWS strings.
 * The tests check which failure status is reported, how the client name is extracted, and how
 * environment data is read.
 */
using System.Text;
using IXTEREN.Token.Infraestrutura;
using Xunit;

namespace IXTEREN.Tests
{
    /// <summary>Monta à mão uma licença no formato JWS compacto, com assinatura qualquer (nenhuma chave aqui a confere).</summary>
    internal static class TokenLicencas
    {
        /// <summary>
        /// Produces base64url without padding: '=' is stripped and '+' and '/' become '-' and '_',
        /// as compact JWS segments require.
        /// </summary>
        private static string B64(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        /// <summary>
        /// The third segment is a fixed string, so any signature check against a real key fails.
        /// </summary>
        public static string Jwt(string header, string payload) => $"{B64(header)}.{B64(payload)}.c2lnbmF0dXJh";
        public const string HeaderV2 = "{\"alg\":\"RS256\",\"kid\":\"licenca-2026\",\"typ\":\"JWT\"}";
        /// <summary>
        /// Both arguments are spliced raw into the JSON, so extra must start with a comma; nbf lies
        /// in the past and exp far ahead, so time limits never cause a rejection.
        /// </summary>
        public static string V2(string client = "talvetec", string extra = "")
            => Jwt(HeaderV2, "{\"ver\":2,\"jti\":\"L1\",\"client\":\"" + client + "\",\"products\":[\"WsConsig\"],\"aud\":\"IXTEREN.Licence.Environment\",\"iss\":\"https://jwt.licensing.example\",\"nbf\":1700000000,\"exp\":4100000000" + extra + "}");
        /// <summary>
        /// The legacy form has no kid or ver claim and uses different field names.
        /// </summary>
        public static readonly string Legada = Jwt("{\"alg\":\"HS512\",\"typ\":\"JWT\"}", "{\"Nome\":\"calsalin\",\"DataExpiracao\":\"2099-01-01T00:00:00\",\"exp\":4100000000}");
    }

    public class TokenLicenceTests
    {
        [Theory]
        [InlineData("branco", LicenceValidationStatus.Missing, false)]
        [InlineData("malformada", LicenceValidationStatus.Malformed, false)]
        [InlineData("legada", LicenceValidationStatus.UnsupportedVersion, true)]
        [InlineData("legada-permitida", LicenceValidationStatus.InvalidSignature, true)]
        [InlineData("v2", LicenceValidationStatus.InvalidSignature, false)]
        [InlineData("v2-sem-kid", LicenceValidationStatus.InvalidSignature, false)]
        [InlineData("v3", LicenceValidationStatus.UnsupportedVersion, false)]
        public void LicencaRecusadaComOStatusDoCaso(string caso, LicenceValidationStatus esperado, bool legado)
        {
            // The cases fail at different stages: empty input, unparseable text, the version gate,
            // and the signature.
            string licenca = caso switch
            {
                "branco" => "  ",
                "malformada" => "não-é-uma-licença",
                "legada" or "legada-permitida" => TokenLicencas.Legada,
                "v2" => TokenLicencas.V2(),
                "v2-sem-kid" => TokenLicencas.Jwt("{\"alg\":\"HS256\",\"typ\":\"JWT\"}", "{\"ver\":2,\"client\":\"talvetec\"}"),
                _ => TokenLicencas.Jwt(TokenLicencas.HeaderV2, "{\"ver\":3,\"client\":\"talvetec\"}")
            };

            // Legacy tokens stop at the version gate unless AllowLegacyV1 is set, in which case
            // they reach the signature check.
            var result = TokenService.ValidateLicence(new LicenceValidationRequest { Licence = licenca, ExpectedClient = "TALVETEC", ExpectedProduct = "WsConsig", AllowLegacyV1 = caso == "legada-permitida" });

            Assert.Equal(esperado, result.Status);
            Assert.False(result.IsValid);
            Assert.Null(result.Licence);
            // LegacyContract is true only in the legacy rows, whether or not legacy tokens are
            // allowed.
            Assert.Equal(legado, result.LegacyContract);
        }

        [Fact]
        public void ClienteExtraidoDaLicencaV2EDaLegada()
        {
            Assert.True(TokenService.TryExtractClientName(TokenLicencas.V2("talvetec"), out var v2));
            // Both formats return the name upper-cased.
            Assert.Equal("TALVETEC", v2);
            Assert.True(TokenService.TryExtractClientName(TokenLicencas.Legada, out var v1));
            Assert.Equal("CALSALIN", v1);
            Assert.False(TokenService.TryExtractClientName("xyz", out _));
            // A v2 payload without a client claim gives false.
            Assert.False(TokenService.TryExtractClientName(TokenLicencas.Jwt(TokenLicencas.HeaderV2, "{\"ver\":2}"), out _));
        }

        [Fact]
        public void LicencaDeAmbienteEInformacaoDoAmbiente()
        {
            Assert.True(TokenService.IsEnvironmentLicence(TokenLicencas.V2(), true));
            Assert.False(TokenService.IsEnvironmentLicence(TokenLicencas.Legada, false));
            // A ver 2 payload under a header without kid is not an environment licence.
            Assert.False(TokenService.IsEnvironmentLicence(TokenLicencas.Jwt("{\"alg\":\"HS256\"}", "{\"ver\":2}"), true));

            Assert.Equal(LicenceInfo.Environment.STAGING, TokenService.ExtrairInformacaoLicenca(TokenLicencas.V2(extra: ",\"environment\":\"staging\"")).DeploymentEnvironment);
            // A missing or unrecognised environment claim gives null.
            Assert.Null(TokenService.ExtrairInformacaoLicenca(TokenLicencas.V2()));
            Assert.Null(TokenService.ExtrairInformacaoLicenca(TokenLicencas.V2(extra: ",\"environment\":\"7\"")));
        }
    }
}
