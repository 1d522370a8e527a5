/*
 * Holds an API base URL and its key as a pair.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IParametrosApi
    {
        string UrlApi { get; }
        string ApiKey { get; }
    }
}
