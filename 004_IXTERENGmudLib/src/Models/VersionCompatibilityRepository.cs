/*
 * Static catalogue of compatibility rules: AcessoCartao and Consig, from the same minimum version,
 * each require specific versions of Acesso and Restruturacao.
 */
using IXTEREN.Clientes;
using System.Collections.Generic;

namespace IXTEREN.Gmud.Lib.Models
{
    public static class VersionCompatibilityRepository
    {

        /// <summary>
        /// Expression-bodied, so each read builds new requirement objects.
        /// </summary>
        private static IEnumerable<VersionRequirementModel> RestruturacaoAcessoRequirements => [
            new VersionRequirementModel(ProdutoIXTEREN.Acesso, new System.Version("2025.12.09.01")),
            new VersionRequirementModel(ProdutoIXTEREN.Restruturacao, new System.Version("3.9.0")),
        ];

        private static CompatibilityRuleModel RestruturacaoAcessoCartao => new(ProdutoIXTEREN.AcessoCartao, new System.Version("2025.12.09.01"), RestruturacaoAcessoRequirements);

        private static CompatibilityRuleModel RestruturacaoAcessoConsig => new(ProdutoIXTEREN.Consig, new System.Version("2025.12.09.01"), RestruturacaoAcessoRequirements);

        /// <summary>
        /// Initialized once with the class, so each rule here is built a single time, with its own
        /// copy of the requirements.
        /// </summary>
        public static List<CompatibilityRuleModel> Rules = [
                RestruturacaoAcessoCartao,
                RestruturacaoAcessoConsig,
        ];
    }
}
