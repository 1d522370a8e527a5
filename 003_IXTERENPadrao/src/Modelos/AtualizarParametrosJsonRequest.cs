/*
 * Plain data types: an event type plus a list of systems, each with a name and a list of string
 * parameters; every property may be null.
 */
using System.Collections.Generic;

namespace IXTEREN.Padrao.Modelos
{
	public class AtualizarParametrosJsonRequest
	{
		public class WebhookPayload
		{
			public string? EventType { get; set; }
			public List<Sistema>? Sistemas { get; set; }
		}

		public class Sistema
		{
			public string? SistemaNome { get; set; }
			public List<string>? Parametros { get; set; }
		}
	}
}
