namespace IXTEREN.Util.DML
{
    using IXTEREN.Util.DML.Interfaces;

    /// <summary>
    /// Parâmetro de uma rotina, como os sistemas o publicam (RetornaParametrosRotinasDisponiveis).
    /// </summary>
    public class ParametrosRotina : IParametroRotina
    {
        public string NomeRotina { get; set; }
        public int Sequencial { get; set; }
        public string NomeParametro { get; set; }
        public string DescricaoParametro { get; set; }
        public string ConteudoParametro { get; set; }
        public TiposSistema SistemaParametro { get; set; }
    }
}
