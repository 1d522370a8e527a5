/*
 * Issues and checks licence tokens as JWTs signed with one shared symmetric key. GenerateToken
 * puts a client name and expiry date into claims. ValidateLicenca checks the signature, issuer,
 * audience and lifetime, rebuilds a ClientInfo from those claims and rejects it if its own date
 * has passed.
 */
using IXTEREN.Util;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;

namespace IXTEREN.Gmud.Lib.Services
{
    public class TokenService
    {
        /// <summary>
        /// Both methods use this key, so a token validates only against the bytes that signed it.
        /// </summary>
        private readonly byte[] _chave = Encoding.UTF8.GetBytes("SIGNING_KEY_PLACEHOLDER_SIGNING_KEY_PLACEHOLDER_SIGNING_KEY_PLACEHOLDER_SIGNING_KEY_PLACEHOLDER");

        public ClientInfo ValidateLicenca(string licenca)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            // The issuer and audience must match the values GenerateToken writes.
            var validationParameters = new TokenValidationParameters
            {
                ValidateIssuer = true,
                ValidateAudience = true,
                ValidateLifetime = true,
                ValidateIssuerSigningKey = true,
                ValidIssuer = "https://jwt.issuer.example",
                ValidAudience = "IXTEREN.Gmud",
                IssuerSigningKey = new SymmetricSecurityKey(_chave)
            };

            // Throws if the signature, issuer, audience or the token's own lifetime fails.
            tokenHandler.ValidateToken(licenca, validationParameters, out var validatedToken);
            var jwtToken = (JwtSecurityToken)validatedToken;

            var clientInfo = new ClientInfo
            {
                Nome = jwtToken.Claims.First(x => x.Type == "Nome").Value.ToUpper(),
                DataExpiracao = DateTime.Parse(jwtToken.Claims.First(x => x.Type == "DataExpiracao").Value, new System.Globalization.CultureInfo("pt-BR"))
            };

            // This check is separate from the JWT lifetime, which GenerateToken always sets to one
            // year.
            if (clientInfo.DataExpiracao < DateTime.UtcNow)
            {
                throw new SecurityTokenExpiredException("Token expirado.");
            }

            return clientInfo;
        }

        public string GenerateToken(ClientInfo clientInfo)
        {
            var creds = new SigningCredentials(new SymmetricSecurityKey(_chave), SecurityAlgorithms.HmacSha512);

            var token = new JwtSecurityToken(
                issuer: "https://jwt.issuer.example",
                audience: "IXTEREN.Gmud",
                claims:
                [
                    new Claim("Nome", clientInfo.Nome),
                    new Claim("DataExpiracao", clientInfo.DataExpiracao.ToString("O"))
                ],
                expires: DateTime.Now.AddYears(1),
                signingCredentials: creds
            );

            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        public class ClientInfo
        {
            public string Nome { get; set; }
            public DateTime DataExpiracao { get; set; }
        }
    }
}
