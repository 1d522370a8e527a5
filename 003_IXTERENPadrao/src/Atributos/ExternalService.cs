/*
 * Marker attribute for methods, holding no data; marked Obsolete, so each use is flagged in favour
 * of LogApiRuleAttribute.
 */
using System;

namespace IXTEREN.Padrao.Atributos
{
    [Obsolete("ExternalService é obsoleto. Use IXTEREN.Logs.Attributes.LogApiRuleAttribute para novas regras de Log API.")]
    [AttributeUsage(AttributeTargets.Method)]
    public class ExternalService : Attribute
    {
        public ExternalService()
        {
        }
    }
}
