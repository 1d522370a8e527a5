using IXTEREN.Gmud.Lib.Tipos;

namespace IXTEREN.Gmud.Lib.Helpers;

public static class LogLevelExtensions
{
    /// <summary>
    /// Nível do NLog pelo nome de LogLevels (Trace ... Fatal, sem diferenciar maiúsculas); outro texto dá Info.
    /// </summary>
    public static NLog.LogLevel ReturnLogLevel(this string logLevel) =>
        Enum.TryParse<LogLevels>(logLevel, true, out var level) && level > LogLevels.NotDefined && level <= LogLevels.Fatal
            ? NLog.LogLevel.FromOrdinal((int)level)
            : NLog.LogLevel.Info;
}
