/*
 * Adds no state; both constructors defer to BaseIxterenException, which formats mensagem only when
 * args are given.
 */
namespace IXTEREN.Padrao.Exceptions
{
	public class EsteiraVersaoNaoSuportadaException : BaseIxterenException
	{
		public EsteiraVersaoNaoSuportadaException()
		{
		}

		public EsteiraVersaoNaoSuportadaException(string mensagem, params object[] args) : base(mensagem, args)
		{
		}
	}
}
