/*
 * Options contract exposing the requested log levels as text.
 */
using IXTEREN.Clientes;

namespace IXTEREN.Gmud.Lib.Interfaces;

public interface IGlobalOptions
{
    public string LogLevels { get; }
}
