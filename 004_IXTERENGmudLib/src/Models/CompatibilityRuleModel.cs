/*
 * Holds a product and minimum version together with the product versions that product requires, in
 * getter-only properties.
 */
using IXTEREN.Clientes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Gmud.Lib.Models
{
    public class CompatibilityRuleModel
    {
        public ProdutoIXTEREN Product { get; }
        public Version MinVersion { get; }
        public List<VersionRequirementModel> Requirements { get; }

        public CompatibilityRuleModel(ProdutoIXTEREN product, Version minVersion, IEnumerable<VersionRequirementModel> requirements)
        {
            Product = product;
            MinVersion = minVersion;
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // the rule; a null sequence throws.
            Requirements = requirements.ToList();
        }
    }
}
