namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Marca um serviço de vida transitória (uma instância a cada resolução).
    /// </summary>
    public interface ITransient
    {
    }
}
