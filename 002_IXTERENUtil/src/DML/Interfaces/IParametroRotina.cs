/*
 * Read-write properties that describe one routine parameter, its text content and the TiposSistema
 * it belongs to.
 */
namespace IXTEREN.Util.DML.Interfaces {
	public interface IParametroRotina {
		string NomeRotina { get; set; }
		int Sequencial { get; set; }
		string NomeParametro { get; set; }
		string DescricaoParametro { get; set; }
		string ConteudoParametro { get; set; }
		IXTEREN.Util.DML.TiposSistema SistemaParametro { get; set; }			
	}
}
