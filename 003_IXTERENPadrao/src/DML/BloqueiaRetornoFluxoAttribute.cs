using System;

namespace IXTEREN.Padrao.DML
{
    /// <summary>
    /// Field target allows the attribute on enum members; Inherited = false is the setting stated
    /// for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)] // Define que este atributo pode ser aplicado em membros de enums.
    public class BloqueiaRetornoFluxoAttribute : Attribute
    {
        /// <summary>
        /// Entity para ser utilizada para enums que para retomar ao fluxo de contratação.
        /// </summary>
        public bool BloqueiaRetornoFluxo { get; }

        public BloqueiaRetornoFluxoAttribute(bool bloqueiaRetornoFluxo)
        {
            BloqueiaRetornoFluxo = bloqueiaRetornoFluxo;
        }
    }
}
