namespace System.Runtime.CompilerServices;

/// <summary>
/// Marca tipos e referências somente leitura.
/// </summary>
internal sealed class IsReadOnlyAttribute : Attribute;

/// <summary>
/// Indica a versão das regras de segurança de referências usadas pelo módulo.
/// </summary>
/// <param name="version">
/// A versão das regras de segurança de referências.
/// </param>
[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
internal sealed class RefSafetyRulesAttribute(int version) : Attribute
{
    /// <summary>
    /// Ultima versão da regra de memória.
    /// </summary>
    public readonly int Version  = version;
}
