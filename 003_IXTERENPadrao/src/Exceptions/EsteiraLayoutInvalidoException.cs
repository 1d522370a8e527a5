/*
 * Adds no state; both constructors defer to BaseIxterenException, formatting mensagem only with
 * args.
 */
namespace IXTEREN.Padrao.Exceptions
{
	public class EsteiraLayoutInvalidoException : BaseIxterenException
	{
		public EsteiraLayoutInvalidoException()
		{
		}

		public EsteiraLayoutInvalidoException(string mensagem, params object[] args) : base(mensagem, args)
		{
		}
	}
}
