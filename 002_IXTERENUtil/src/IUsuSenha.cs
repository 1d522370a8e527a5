namespace IXTEREN.Util
{
    /// <summary>
    /// Interface para usuário e senha.
    /// </summary>
    /// <remarks>
    /// É necessária para implementar no WebService e na página, pois ao obter os valores não é possível 
    /// ter acesso a dois (ou mais) diferentes objetos nem que eles implementem a mesma interface,
    /// então foi implementada uma interface para unificar esses objetos.
    /// </remarks>
    public interface IUsuSenha
    {
        /// <summary>
        /// Método para retornar o nome do usuário.
        /// </summary>
        /// <returns>Nome do usuário.</returns>
        string Usuario();

        /// <summary>
        /// Método para retornar a senha do usuário.
        /// </summary>
        /// <returns>Senha do usuário.</returns>
        string Senha();
    }
}
