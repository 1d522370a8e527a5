/*
 * Converts ProdutoIXTEREN values to licence product code strings and back, and lists a fixed set
 * of products treated as global. Normalization first tries the input as an enum name, then falls
 * back to matching it against the codes produced for every enum value except Nenhum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Clientes
{
    public static class ProdutoIXTERENExtensions
    {
        public static string ToLicenceProductCode(this ProdutoIXTEREN produto)
        {
            // Three products get fixed codes that can differ from their names, Nenhum yields an
            // empty string, and every other value goes through ToDefaultValue.
            return produto switch
            {
                ProdutoIXTEREN.Nenhum => string.Empty,
                ProdutoIXTEREN.WsCartao => "WsCartao",
                ProdutoIXTEREN.WsConsignado => "WsConsig",
                ProdutoIXTEREN.WsFgts => "WsFgts",
                _ => produto.ToDefaultValue()
            };
        }

        public static bool TryNormalizeLicenceProductCode(string product, out string productCode)
        {
            productCode = string.Empty;

            if (string.IsNullOrWhiteSpace(product))
            {
                return false;
            }

            var value = product.Trim();

            // Enum.TryParse also accepts numeric strings, so IsDefined rejects numbers with no
            // named member; for example "wsconsignado" parses and yields "WsConsig".
            if (Enum.TryParse<ProdutoIXTEREN>(value, true, out var produto) &&
                produto != ProdutoIXTEREN.Nenhum &&
                Enum.IsDefined(typeof(ProdutoIXTEREN), produto))
            {
                productCode = produto.ToLicenceProductCode();
                return true;
            }

            // The fallback accepts codes that differ from enum names, such as "wsconsig", and
            // hands back the code's canonical casing.
            var lowerProductCode = GetLicenceProductCodes()
                .FirstOrDefault(code => string.Equals(code, value, StringComparison.OrdinalIgnoreCase));

            if (lowerProductCode is null)
            {
                return false;
            }

            productCode = lowerProductCode;
            return true;
        }

        /// <summary>
        /// Empty codes are dropped and duplicates are removed ignoring case.
        /// </summary>
        public static IEnumerable<string> GetLicenceProductCodes()
        {
            return Enum.GetValues(typeof(ProdutoIXTEREN))
                .Cast<ProdutoIXTEREN>()
                .Where(product => product != ProdutoIXTEREN.Nenhum)
                .Select(product => product.ToLicenceProductCode())
                .Where(code => !string.IsNullOrWhiteSpace(code))
                .Distinct(StringComparer.OrdinalIgnoreCase);
        }

        public static bool IsGlobalProduct(this ProdutoIXTEREN produto)
        {
            // Builds the list anew on each call.
            return GetGlobalProducts().Any(p => p == produto);
        }

        public static IEnumerable<ProdutoIXTEREN> GetGlobalProducts()
        {
            return new List<ProdutoIXTEREN>()
            {             
                ProdutoIXTEREN.ApiJWT,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.Menu,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.JDSQL,
                ProdutoIXTEREN.BPOServicos,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.IXTERENGmud,
                ProdutoIXTEREN.ApiGmud,
                ProdutoIXTEREN.ApiGed
            };
        }
    }
}
