/*
 * Base error payload; a null Detalhes becomes an empty list in ToIxterenException.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Modelos;

[Serializable]
public class OutputErrorBase
{
    public string? Mensagem { get; set; }

    public List<string>? Detalhes { get; set; }

    public string? StackTrace { get; set; }
}
