/*
 * Dictionary of Alias objects keyed by string, with no members of its own.
 */
using System.Collections.Generic;

namespace IXTEREN.Dados
{
    public class ArrayListAlias : Dictionary<string, Alias>
    {        
    }
}
