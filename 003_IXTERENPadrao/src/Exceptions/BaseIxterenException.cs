/*
 * Provides a common exception base that carries partner context next to the message: partner name,
 * phase, HTTP status, response body, required action, redirect URL, partner message and details.
 * Constructors set the formatted message and optionally the partner fields. The Set methods fill
 * fields later and skip blank input, so they never clear a stored value. The generic Add
 * extensions wrap each Set method and return the same instance with its concrete type, so calls
 * can be chained before throwing. ToOutputErrorApi flattens the exception into an OutputErrorApi.
 */
using IXTEREN.Padrao.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace IXTEREN.Padrao.Exceptions
{
	using OutputErrorApi = IXTEREN.Padrao.Modelos.OutputErrorApi;

	[Serializable]
	public class BaseIxterenException : Exception, IIxterenException
	{
		public string? AcaoNecessaria { get; set; }
		public string? ApiParceiro { get; set; }
		public string? Fase { get; set; }
		public string? UrlRedirecionar { get; set; }
		public int? StatusCodeParceiro { get; set; }
		public string? RespostaParceiro { get; set; }
		/// <summary>
		/// The getter always returns an empty string; nothing in this class builds a formatted
		/// message here.
		/// </summary>
		[Obsolete("Preferir usar a ex.GetMensagemUsuario() para recuperar uma mensagem formatada padronizada")]
		public string MensagemFormatadaErroApi
		{
			get
			{
				return string.Empty;
			}
		}
		public string? MensagemParceiroApi { get; set; }
		public IEnumerable<string>? Detalhes { get; set; }
		public string? TipoExcecao { get; set; }

		public BaseIxterenException() { }
		/// <summary>
		/// string.Format runs only when args has at least one item, so a message with literal
		/// braces such as "{id}" passes unchanged when no args are given. For example, "Falha {0}"
		/// with args ["x"] becomes "Falha x".
		/// </summary>
		public BaseIxterenException(string mensagem, params object[] args) : base(args != null && args.Length > 0 ? string.Format(mensagem, args) : mensagem)
		{
		}

		/// <summary>
		/// Keeps the inner exception as the cause; the message is not formatted.
		/// </summary>
		protected BaseIxterenException(string mensagem, Exception innerException) : base(mensagem, innerException)
		{
		}

		/// <summary>
		/// Chains to the full constructor with empty strings for the required action and redirect
		/// URL.
		/// </summary>
		public BaseIxterenException(int httpStatusCode, string apiParceiro, string fase, string respostaParceiro, string mensagem, params object[] args) : this(httpStatusCode, apiParceiro, fase, "", "", respostaParceiro, mensagem, args)
		{
		}

		public BaseIxterenException(int httpStatusCode, string apiParceiro, string fase, string acaoNecessaria, string urlRedirecionar, string respostaParceiro, string mensagem, params object[] args) : base(args != null && args.Length > 0 ? string.Format(mensagem, args) : mensagem)
		{
			// The name is upper-cased and every "API" is removed, so "ApiBoleto" becomes "BOLETO";
			// a null name stays null.
			ApiParceiro = apiParceiro?.ToUpper().Replace("API", "");
			Fase = fase;
			UrlRedirecionar = urlRedirecionar;
			AcaoNecessaria = acaoNecessaria;
			// Unlike SetRespostaParceiro, the constructor stores any status code, including zero
			// or negative values.
			StatusCodeParceiro = httpStatusCode;
			RespostaParceiro = respostaParceiro;
		}

		public void SetApiParceiro(string apiParceiro)
		{
			// Blank input is ignored, so a name already set is never cleared; otherwise the same
			// normalization as the constructor applies.
			if (string.IsNullOrWhiteSpace(apiParceiro)) return;
			ApiParceiro = apiParceiro?.ToUpper().Replace("API", "");
		}
		/// <summary>
		/// The value set here is not what ToOutputErrorApi exports as TipoExcecao, which reads the
		/// runtime type name instead.
		/// </summary>
		public void SetTipoExcecaco(string tipoExcecao)
		{
			if (string.IsNullOrWhiteSpace(tipoExcecao)) return;
			TipoExcecao = tipoExcecao;
		}
		public void SetFase(string fase)
		{
			if (string.IsNullOrWhiteSpace(fase)) return;
			// Removes every case-sensitive "Fase", so "FaseCadastro" is stored as "Cadastro".
			Fase = fase.Replace("Fase", "");
		}

		public void SetRespostaParceiro(int httpStatusCode, object respostaParceiro)
		{
			// The object is serialized to compact JSON without null properties and then passed to
			// the string overload. It is therefore dropped when the status code is zero or
			// negative.
			SetRespostaParceiro(httpStatusCode, JsonConvert.SerializeObject(respostaParceiro, Formatting.None, new JsonSerializerSettings()
			{
				NullValueHandling = NullValueHandling.Ignore
			}));
		}

		public void SetRespostaParceiro(HttpStatusCode httpStatusCode, object respostaParceiro)
		{
			SetRespostaParceiro((int)httpStatusCode, JsonConvert.SerializeObject(respostaParceiro, Formatting.None, new JsonSerializerSettings()
			{
				NullValueHandling = NullValueHandling.Ignore
			}));
		}
		/// <summary>
		/// A status of zero or less leaves both fields untouched; a blank response is stored as an
		/// empty string together with the status.
		/// </summary>
		public void SetRespostaParceiro(int httpStatusCode, string? respostaParceiro)
		{
			if (httpStatusCode <= 0) return;
			if (string.IsNullOrWhiteSpace(respostaParceiro))
				respostaParceiro = string.Empty;
			StatusCodeParceiro = httpStatusCode;
			RespostaParceiro = respostaParceiro;
		}

		public void SetUrlRedirecionar(string urlRedirecionar)
		{
			if (string.IsNullOrWhiteSpace(urlRedirecionar)) return;
			UrlRedirecionar = urlRedirecionar;
		}

		public void SetAcaoNecessaria(string acaoNecessaria)
		{
			if (string.IsNullOrWhiteSpace(acaoNecessaria)) return;
			AcaoNecessaria = acaoNecessaria;
		}

		public void SetMensagemParceiro(string mensagemParceiro)
		{
			if (string.IsNullOrWhiteSpace(mensagemParceiro)) return;
			MensagemParceiroApi = mensagemParceiro;
		}

		public void SetDetalhes(IEnumerable<string>? detalhes)
		{
			// Null or empty input leaves the current details as they are.
			if (detalhes == null || !detalhes.Any()) return;

			// New items are appended after the existing ones into a fresh array, keeping
			// duplicates: existing ["a"] plus ["b", "a"] gives ["a", "b", "a"].
			var lst = Detalhes is not null
				? new List<string>(Detalhes) 
				: new List<string>();
			foreach (var d in detalhes)
			{
				lst.Add(d);
			}
			Detalhes = lst.ToArray();
		}
	}
	/// <summary>
	/// Each method returns the instance it received, typed as T. A chain such as
	/// AddFase(...).AddDetalhes(...) therefore keeps the subtype and can end in
	/// ExceptionFactory.Throw.
	/// </summary>
	public static class BaseIxterenExceptionEnrichmentExtensions
	{
		public static T AddApiParceiro<T>(this T exception, string apiParceiro) where T : BaseIxterenException
		{
			exception.SetApiParceiro(apiParceiro);
			return exception;
		}
		public static T AddTipoExcecao<T>(this T exception, string tipoExcecao) where T : BaseIxterenException
		{
			exception.SetTipoExcecaco(tipoExcecao);
			return exception;
		}
		public static T AddFase<T>(this T exception, string fase) where T : BaseIxterenException
		{
			exception.SetFase(fase);
			return exception;
		}
		public static T AddRespostaParceiro<T>(this T exception, int httpStatusCode, object respostaParceiro) where T : BaseIxterenException
		{
			// Serializes to compact JSON without null properties, then the string overload applies
			// the status rules of SetRespostaParceiro.
			return exception.AddRespostaParceiro(httpStatusCode, JsonConvert.SerializeObject(respostaParceiro, Formatting.None, new JsonSerializerSettings()
			{
				NullValueHandling = NullValueHandling.Ignore
			}));
		}

		public static T AddRespostaParceiro<T>(this T exception, HttpStatusCode httpStatusCode, object respostaParceiro) where T : BaseIxterenException
		{
			// Casts the enum to int and reuses the object overload above.
			return exception.AddRespostaParceiro((int)httpStatusCode, respostaParceiro);
		}
		public static T AddRespostaParceiro<T>(this T exception, int httpStatusCode, string? respostaParceiro) where T : BaseIxterenException
		{
			exception.SetRespostaParceiro(httpStatusCode, respostaParceiro);
			return exception;
		}

		public static T AddMensagemParceiro<T>(this T exception, string mensagemParceiro) where T : BaseIxterenException
		{
			exception.SetMensagemParceiro(mensagemParceiro);
			return exception;
		}
		public static T AddDetalhes<T>(this T exception, IEnumerable<string> detalhes) where T : BaseIxterenException
		{
			exception.SetDetalhes(detalhes);
			return exception;
		}
		public static T AddUrlRedirecionar<T>(this T exception, string urlRedirecionar) where T : BaseIxterenException
		{
			exception.SetUrlRedirecionar(urlRedirecionar);
			return exception;
		}
		public static T AddAcaoNecessaria<T>(this T exception, string acaoNecessaria) where T : BaseIxterenException
		{
			exception.SetAcaoNecessaria(acaoNecessaria);
			return exception;
		}

		/// <summary>
		/// Mensagem takes the already formatted Message, and TipoExcecao comes from the runtime
		/// type name. A missing partner status becomes 0 and missing details become an empty list.
		/// StackTrace stays null if the exception was never thrown.
		/// </summary>
		public static OutputErrorApi ToOutputErrorApi(this BaseIxterenException ixterenException)
		{
			return new OutputErrorApi()
			{
				AcaoNecessaria = ixterenException.AcaoNecessaria,
				ApiParceiro = ixterenException.ApiParceiro,
				Fase = ixterenException.Fase,
				Mensagem = ixterenException.Message,
				RespostaParceiro = ixterenException.RespostaParceiro,
				StackTrace = ixterenException.StackTrace,
				StatusCodeParceiro = ixterenException.StatusCodeParceiro ?? 0,
				TipoExcecao = ixterenException.GetType().Name,
				UrlRedirecionar = ixterenException.UrlRedirecionar,
				MensagemParceiroApi = ixterenException.MensagemParceiroApi,
				Detalhes = ixterenException.Detalhes?.ToList() ?? new List<string>()
			};
		}
	}
}
