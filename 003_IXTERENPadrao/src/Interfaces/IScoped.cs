namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Marca um serviço de vida por escopo (uma instância a cada requisição).
    /// </summary>
    public interface IScoped
    {
    }
}
