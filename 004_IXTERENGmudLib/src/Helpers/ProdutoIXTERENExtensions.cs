/*
 * Checks or converts a product name to the ProdutoIXTEREN enum in two tries, first through
 * EnumExtensions.Parse and then through GetEnumValueFromDefaultValue, accepting a value only when
 * its ToDefaultValue() equals the input exactly.
 */
using System;
using IXTEREN.Clientes;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Gmud.Lib.Helpers
{
    internal class ProdutoIXTERENExtensions
    {
        public static bool IsValidProduct(string nomeProdutoIXTEREN)
        {
            ProdutoIXTEREN argumentoCompareProd;

            try
            {
            argumentoCompareProd = EnumExtensions.Parse<ProdutoIXTEREN>(nomeProdutoIXTEREN);
            // A successful parse is still rejected unless the default value matches the input,
            // which sends control on to the second try.
            if (nomeProdutoIXTEREN == argumentoCompareProd.ToDefaultValue())
                return true;
            }
            catch (Exception ex) { }

            // This second lookup sits outside the try, so any exception it throws reaches the
            // caller.
            argumentoCompareProd = nomeProdutoIXTEREN.GetEnumValueFromDefaultValue<ProdutoIXTEREN>();
            if (nomeProdutoIXTEREN == argumentoCompareProd.ToDefaultValue())
                return true;

            return false;
        }

        public static ProdutoIXTEREN? TryParseProduto(string nomeProdutoIXTEREN, out bool parsed)
        {
            // parsed stays false on every path that returns null.
            parsed = false;
            ProdutoIXTEREN  prodEnum;
            try
            {
                prodEnum = EnumExtensions.Parse<ProdutoIXTEREN>(nomeProdutoIXTEREN);
                if (nomeProdutoIXTEREN == prodEnum.ToDefaultValue())
                {
                    parsed = true;
                    return prodEnum;
                }
            }
            catch (Exception ex) { }

            prodEnum = nomeProdutoIXTEREN.GetEnumValueFromDefaultValue<ProdutoIXTEREN>(); // tenta modo 2

            if (nomeProdutoIXTEREN == prodEnum.ToDefaultValue())
            {
                parsed = true;
                return prodEnum;
            }

            // Neither try gave a value whose default value equals the input.
            return null;
        }
    }
}
