using System;

namespace Microsoft.CodeAnalysis;

/// <summary>
/// Indention para código embarcado.
/// </summary>
internal sealed class EmbeddedAttribute : Attribute;
