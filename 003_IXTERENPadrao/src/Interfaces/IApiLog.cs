/*
 * Exposes one read-only flag, APIDisponivel, for implementers to report.
 */
namespace IXTEREN.Padrao.Interfaces
{
	public interface IApiLog
	{
		bool APIDisponivel { get; }
	}
}
