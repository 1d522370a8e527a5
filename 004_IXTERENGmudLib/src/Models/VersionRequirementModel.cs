/*
 * Immutable pair naming a dependent product and the Version of it that a compatibility rule lists
 * as required.
 */
using IXTEREN.Clientes;
using System;

namespace IXTEREN.Gmud.Lib.Models
{
    public sealed class VersionRequirementModel
    {
        public ProdutoIXTEREN DependentProduct { get; }
        public Version RequiredVersion { get; }

        public VersionRequirementModel(ProdutoIXTEREN dependentProduct, Version requiredVersion)
        {
            DependentProduct = dependentProduct;
            RequiredVersion = requiredVersion;
        }
    }
}
