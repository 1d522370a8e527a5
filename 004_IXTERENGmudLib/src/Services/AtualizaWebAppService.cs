/*
 * Declares an internal class that has no members or behavior.
 */
namespace IXTEREN.Gmud.Lib.Services;

internal class AtualizaWebAppService
{
}
