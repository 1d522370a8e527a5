/*
 * Ordered severities from Trace (0) to Fatal (5); NotDefined is -1, below all of them.
 */
using System;

namespace IXTEREN.Gmud.Lib.Tipos
{
    [Flags]
    public enum LogLevels
    {
        NotDefined = -1,
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5,
    }
}
