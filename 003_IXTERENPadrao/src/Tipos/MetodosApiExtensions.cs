/*
 * Maps an HttpMethod to MetodosAPI; any method other than POST, PUT, PATCH, DELETE or GET gives
 * NaoDefinido.
 */
using System;
using System.Net.Http;

namespace IXTEREN.Padrao.Tipos
{
	public class MetodosApiExtensions
	{
		public static MetodosAPI GetEnumIxterenMethodApi(HttpMethod method)
		{
			if (method == HttpMethod.Post)
				return MetodosAPI.Post;

			if (method == HttpMethod.Put)
				return MetodosAPI.Put;

			// PATCH is matched by name, ignoring case, so "patch" also maps to Patch.
			if (method.Method.Equals("PATCH", StringComparison.OrdinalIgnoreCase)) //Adicionado PATCH caso tenhamos algum insatanceBuilder para essa finalidade.
				return MetodosAPI.Patch;

			if (method == HttpMethod.Delete)
				return MetodosAPI.Delete;

			if (method == HttpMethod.Get)
				return MetodosAPI.Get;

			return MetodosAPI.NaoDefinido;
		}

    }
}
