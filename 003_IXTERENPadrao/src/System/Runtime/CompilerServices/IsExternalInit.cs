namespace System.Runtime.CompilerServices;

/// <summary>
/// Usado para criar objetos Record.
/// </summary>
public sealed class IsExternalInit
{
}
