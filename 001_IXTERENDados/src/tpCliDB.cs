/*
 * Database client kinds with fixed values; a field that is never set defaults to Ole.
 */
namespace IXTEREN.Dados
{
	public enum tpCliDB
	{
		Ole = 0,
		SQL = 1,
		Estadual = 2,
	}
}
