/*
 * Attaches ProcessadoraMargem values to fields; AllowMultiple lets one field carry several, each
 * read back through the get-only property the constructor sets.
 */
using System;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Atributos
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ProcessadoraMargemVinculadaAttribute : Attribute
    {
        public ProcessadoraMargem ProcessadoraMargem { get; }

        public ProcessadoraMargemVinculadaAttribute(ProcessadoraMargem pProcessadoraMargem)
        {
            ProcessadoraMargem = pProcessadoraMargem;
        }
    }
}
