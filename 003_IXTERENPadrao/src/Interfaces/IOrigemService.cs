namespace IXTEREN.Padrao.Interfaces;

/// <summary>
/// Interface que define a assinatura de serviços de domínio de IXTEREN.Padrao.
/// </summary>
public interface IOrigemService
{
    /// <summary>
    /// Consulta o código DB.
    /// </summary>
    /// <param name="codigo">Código de registro.</param>
    /// <returns>Registro.</returns>
    IOrigem ConsultarCodigo(int codigo);
}
