/*
 * Declares a static class whose only member is a logger that NLog scopes to this class.
 */
using NLog;

static class FileVersionInfoHelper
{
    private static Logger _logger = LogManager.GetCurrentClassLogger();

}
