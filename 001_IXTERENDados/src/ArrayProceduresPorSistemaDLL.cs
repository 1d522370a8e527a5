/*
 * List of ProceduresPorSistemaDLL entries with linear lookups by DLL and prefix or by udl, plus a
 * static ArrayAlias dictionary shared across the process. In the DLL lookups, an entry whose Dll
 * is empty matches any requested DLL, and the other comparisons ignore case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Dados
{
    public class ArrayProceduresPorSistemaDLL : List<ProceduresPorSistemaDLL>
    {
        /// <summary>
        /// Static, so one dictionary is shared by every instance and caller.
        /// </summary>
        public static ArrayListAlias ArrayAlias = new ArrayListAlias();

        /// <summary>
        /// Obtém o índice do array.
        /// </summary>
        /// <param name="pDll">Dll.</param>
        /// <param name="pPrefixo">Prefixo.</param>
        public int IndexOfDllPrefixo(string pDll, string pPrefixo)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // The prefix is compared with string.Equals, so a null prefix matches a null
                // request; the method returns the first matching index, or -1 if none matches.
                if (string.IsNullOrEmpty(this[i].Dll) || this[i].Dll.Equals(pDll, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (string.Equals(this[i].Prefixo, pPrefixo, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Obtém o array de índices do array.
        /// </summary>
        /// <param name="pDll">Dll.</param>
        /// <param name="pPrefixo">Prefixo.</param>
        public int[] IndexOfDllPrefixoArray(string pDll, string pPrefixo)
        {
            List<int> ret = new List<int>();
            for (int i = 0; i < this.Count; i++)
            {
                if (string.IsNullOrEmpty(this[i].Dll) || this[i].Dll.Equals(pDll, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Unlike IndexOfDllPrefixo, entries with an empty Prefixo are skipped, so an
                    // empty pPrefixo gives no indexes. Example: an entry with Dll "" and Prefixo
                    // "JD" matches the request ("X", "jd").
                    if (!string.IsNullOrEmpty(this[i].Prefixo) && this[i].Prefixo.Equals(pPrefixo, StringComparison.InvariantCultureIgnoreCase))
                    {
                        ret.Add(i);
                    }
                }
            }
            return ret.ToArray();
        }

        public int[] IndexOfUdlArray(string pUdl)
        {
            List<int> ret = new List<int>();
            for (int i = 0; i < this.Count; i++)
            {
                // The match relies on Udls.Contains, not on the case-insensitive comparisons used
                // above.
                if (this[i].Udls.Contains(pUdl))
                {
                    ret.Add(i);
                }
            }
            return ret.ToArray();
        }
    }
}
