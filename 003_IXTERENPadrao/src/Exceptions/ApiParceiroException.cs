/*
 * Defines an exception for partner API failures. Its constructors only pass through to
 * BaseIxterenException: one formats a message, and the others also record the partner HTTP status,
 * API name, phase and response. The longest form also records the required action and redirect
 * URL.
 */
using System;

namespace IXTEREN.Padrao.Exceptions
{
	[Serializable]
	public class ApiParceiroException : BaseIxterenException
	{
		public ApiParceiroException()
		{
		}

		public ApiParceiroException(string mensagem, params object[] args) : base(mensagem, args)
		{
		}

		public ApiParceiroException(int httpStatusCode, string apiParceiro, string fase, string respostaParceiro, string mensagem, params object[] args) : base(httpStatusCode, apiParceiro, fase, respostaParceiro, mensagem, args)
		{
		}

		public ApiParceiroException(int httpStatusCode, string apiParceiro, string fase, string acaoNecessaria, string urlRedirecionar, string respostaParceiro, string mensagem, params object[] args) : base(httpStatusCode, apiParceiro, fase, acaoNecessaria, urlRedirecionar, respostaParceiro, mensagem, args)
		{
		}
	}
}
