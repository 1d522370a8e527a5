using IXTEREN.Clientes;
using IXTEREN.Gmud.Lib.Tipos;
using System;
using System.Collections.Generic;

namespace IXTEREN.Gmud.Lib.Helpers
{
    public static class VersionCompatibilityHelper
    {
        /// <summary>
        /// Keys pair a server product with its version; each value maps client products to the
        /// version they work with.
        /// </summary>
        public static Dictionary
                      <Tuple<ProdutoIXTEREN, Version>,                      // version must be fully qualified name produto + versao reg                      
                      Dictionary<ProdutoIXTEREN, Version>>                  // version must be fully qualified name produto + versao cliente                    
                      GetCompatibilityRules()
        {           
            // A new dictionary is built on every call, so callers may change the result freely.
            // Tuple keys compare by value, and Version("2025.12.5") has Revision -1, so it does
            // not equal Version("2025.12.5.0").
            return new Dictionary<Tuple<ProdutoIXTEREN, Version>,             // version must be fully qualified name produto + versao reg                      
                      Dictionary<ProdutoIXTEREN, Version>>()                  // version must be fully qualified name produto + versao cliente                    
            {
                {
                   new Tuple<ProdutoIXTEREN, Version>(ProdutoIXTEREN.REG, new Version("2025.12.5")),
                   new Dictionary<ProdutoIXTEREN, Version>() { { ProdutoIXTEREN.CLI, new Version("2025.12.5") } }
                }
            };
        }
    }
}
