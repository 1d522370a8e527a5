namespace IXTEREN.Dados
{
    /// <summary>
    /// Utilizada para variação do destino da aplicação que utilizará o model IXTEREN.Dados
    /// </summary>
    internal class TiposDeRecuperacaoParametrosBase
    {
        /// <summary>
        /// Modelo que recurepar o ambiente do SQL através dos parametros de base de arquivo UDL (Precisa do PGF)
        /// </summary>
        public const string ParametrosBaseModeloUDL = "UDL";
    }
}
