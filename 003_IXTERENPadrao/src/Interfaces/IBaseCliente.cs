namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Campos obrigatorios de executacao
    /// </summary>
    public interface IBaseCliente
    {
        /// <summary>
        /// Codigo do cliente
        /// </summary>
        int CodigoCliente { get; }

        /// <summary>
        /// Id externo do cliente
        /// </summary>
        string IDExterno { get; }

        /// <summary>
        /// Chave externa do cliente
        /// </summary>
        string ChaveExterna { get; }

        /// <summary>
        /// CPF do cliente
        /// </summary>
        string CPF { get; }
    }
}
