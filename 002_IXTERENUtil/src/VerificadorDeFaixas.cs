namespace IXTEREN.Util
{
	/// <summary>
	/// Parses range lists like "1-5;8;10,5-12" and checks overlap, membership and bounds.
	/// </summary>
	public class VerificadorDeFaixas
	{
		/// <summary>
		/// limitador e valor minimo e maximo
		/// </summary>
		public struct ValorMaxMin
		{
			public double mim;
			public double max;
		}

		class ComparaFaixa : System.Collections.Generic.IComparer<ValorMaxMin>
		{
			public int Compare(ValorMaxMin x, ValorMaxMin y)
			{
				// Sorting uses only the minimum; ties keep no particular order, since Array.Sort
				// is unstable.
				return x.mim.CompareTo(y.mim);
			}
		}

		/// <summary>
		/// Orderna Uma Faixa
		/// </summary>
		/// <param name="pFaixa"></param>
		/// <returns></returns>
		public static ValorMaxMin[] OrdenarFaixa(ValorMaxMin[] pFaixa)
		{
			System.Array.Sort<ValorMaxMin>(pFaixa, new ComparaFaixa());//Organizar a Faixa.
			return pFaixa;
		}

		/// <summary>
		/// Verifica Se Uma Faixa Existe Na Faixa Da Maior
		/// </summary>
		/// <param name="pFaixa"></param>
		/// <param name="pArrayFaixa"></param>
		/// <param name="pInicio"></param>
		/// <returns></returns>
		private static bool JaExisteNaFaixa(ValorMaxMin pFaixa, ValorMaxMin[] pArrayFaixa, int pInicio)
		{
			// Requires the array sorted by minimum from pInicio onward; touching ends (5-8 and
			// 8-10) count as an overlap.
			for (int i = pInicio; i < pArrayFaixa.Length; i++)
			{
				if (pFaixa.max >= pArrayFaixa[i].mim)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Verifica Se a Faixa Excede Os Limites Máximos
		/// </summary>
		/// <param name="pArrayFaixa"></param>
		/// <param name="pValorMin"></param>
		/// <param name="pValorMax"></param>
		/// <returns></returns>
		private static int FaixaEMaiorOuMenorQueOsLimitesMaximos(ValorMaxMin[] pArrayFaixa, double pValorMin, double pValorMax)
		{
			for (int i = 0; i < pArrayFaixa.Length; i++)
			{
				if (pArrayFaixa[i].mim < pValorMin || pArrayFaixa[i].max > pValorMax)
				{
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Verifica Se As Faixas Estão Cruzadas
		/// </summary>
		/// <param name="pFaixa"></param>
		/// <returns></returns>
		private static bool FaixarCruzada(ValorMaxMin[] pFaixa)
		{
			// This sorts the caller's array in place, not a copy.
			pFaixa = OrdenarFaixa(pFaixa);
			for (int i = 0; i < pFaixa.Length; i++)
			{
				if (JaExisteNaFaixa(pFaixa[i], pFaixa, i + 1))
				{
					return true;
				}
			}
			return false;
		}

		public static ValorMaxMin[] ObterFaixa(string pFaixa, bool pOrdenada)
		{
			ValorMaxMin[] FaixaQuebrada = ObterFaixa(pFaixa);
			if (pOrdenada && FaixaQuebrada != null)
			{
				FaixaQuebrada = OrdenarFaixa(FaixaQuebrada);
			}
			return FaixaQuebrada;
		}

		/// <summary>
		/// Converte A String No Array Faixa
		/// Retornando Null caso Alguma Das Faixas Contenha Algum Erro De Estrutura
		/// </summary>
		/// <param name="pFaixa"></param>
		/// <returns></returns>
		public static ValorMaxMin[] ObterFaixa(string pFaixa)
		{
			ValorMaxMin[] FaixaQuebrada = new ValorMaxMin[] { };
			// An empty string gives an empty array, not null; a null string throws at Split.
			if (pFaixa != string.Empty)
			{
				string[] FaixaSeparadaPorPontoEVirgula = pFaixa.Split(new char[1] { ';' });
				foreach (string faixas in FaixaSeparadaPorPontoEVirgula)
				{
					string[] FaixaSeparadaPorHifen = faixas.Split(new char[1] { '-' });
					ValorMaxMin ValoresMaximosMin = new ValorMaxMin();

					// Null marks any malformed part: more than one hyphen, an empty side, min
					// above max, or a bad comma split.
					if (FaixaSeparadaPorHifen.Length > 2)
					{
						return null;
					}
					if (FaixaSeparadaPorHifen[0].Trim() == string.Empty)
					{
						return null;
					}
					// Only one comma is allowed per number, matching a comma decimal separator;
					// conversion still uses the current culture.
					if (FaixaSeparadaPorHifen[0].Contains(","))
					{
						string[] teste = FaixaSeparadaPorHifen[0].Split(new char[1] { ',' });
						if (teste[0].Trim() == string.Empty || teste[1].Trim() == string.Empty)
						{
							return null;
						}
						if (teste.Length > 2)
						{
							return null;
						}
					}
					if (!double.TryParse(FaixaSeparadaPorHifen[0], out ValoresMaximosMin.mim))
					{
						return null;
					}

					if (FaixaSeparadaPorHifen.Length == 2)
					{
						if (FaixaSeparadaPorHifen[1].Contains(","))
						{
							string[] teste = FaixaSeparadaPorHifen[1].Split(new char[1] { ',' });
							if (teste[0].Trim() == string.Empty || teste[1].Trim() == string.Empty)
							{
								return null;
							}
							if (teste.Length > 2)
							{
								return null;
							}
						}
						if (FaixaSeparadaPorHifen[1].Trim() == string.Empty)
						{
							return null;
						}
						if (!double.TryParse(FaixaSeparadaPorHifen[1], out ValoresMaximosMin.max))
						{
							return null;
						}
						if (ValoresMaximosMin.mim > ValoresMaximosMin.max)
						{
							return null;
						}
					}
					else
					{
						// A single number becomes a one-point range, so "8" stores 8-8.
						ValoresMaximosMin.max = ValoresMaximosMin.mim;
					}
					//coloca No Array De Faixas.
					System.Array.Resize<ValorMaxMin>(ref FaixaQuebrada, FaixaQuebrada.Length + 1);
					FaixaQuebrada[FaixaQuebrada.Length - 1] = ValoresMaximosMin;

				}

			}
			return FaixaQuebrada;
		}

		/// <summary>
		/// Verifica Se A String Contém Se Tem Faixa Cruzada
		/// </summary>
		/// <param name="pFaixa"></param>
		/// <returns></returns>
		public static bool FaixarCruzada(string pFaixa)
		{
			ValorMaxMin[] FaixaQuebrada = ObterFaixa(pFaixa);
			if (FaixaQuebrada == null)
			{
				// A parse error is reported as a crossing so callers reject the input.
				return true; //diz que há cruzado.
			}
			return FaixarCruzada(FaixaQuebrada);
		}

		/// <summary>
		/// Verifica Se Um Valor Esta Na Faixa
		/// </summary>
		/// <param name="pArrayFaixa"></param>
		/// <param name="pValor"></param>
		/// <returns></returns>
		public static int ValorEstaNaFaixa(ValorMaxMin[] pArrayFaixa, double pValor)
		{
			// Returns 0 when the value is in any range and 1 when it is in none; bounds are
			// inclusive.
			for (int i = 0; i < pArrayFaixa.Length; i++)
			{
				if (pArrayFaixa[i].mim <= pValor && pValor <= pArrayFaixa[i].max)
				{
					return 0;
				}
			}
			return 1;
		}

		/// <summary>
		/// Verifica Se Um Valor Esta Na Faixa
		/// </summary>
		/// <param name="pFaixa"></param>
		/// <param name="pValor"></param>
		/// <returns></returns>
		public static int ValorEstaNaFaixa(string pFaixa, double pValor)
		{
			ValorMaxMin[] FaixaQuebrada = ObterFaixa(pFaixa);
			if (FaixaQuebrada == null)
			{
				// Code 2 means the text could not be parsed, separate from 0 and 1.
				return 2; //Diz que houve um erro ao Converter A Faixa Para Array.
			}
			return ValorEstaNaFaixa(FaixaQuebrada, pValor);
		}

		/// <summary>
		/// Verifica Se a Faixa Excede Os Limites Máximos
		/// </summary>
		/// <param name="pFaixa"></param>
		/// <param name="pValorMin"></param>
		/// <param name="pValorMax"></param>
		/// <returns></returns>
		public static int FaixaEMaiorOuMenorQueOsLimitesMaximos(string pFaixa, double pValorMin, double pValorMax)
		{
			ValorMaxMin[] FaixaQuebrada = ObterFaixa(pFaixa);
			if (FaixaQuebrada == null)
			{
				return 2; //diz que há Erro.
			}
			return FaixaEMaiorOuMenorQueOsLimitesMaximos(FaixaQuebrada, pValorMin, pValorMax);
		}

		/// <summary>
		/// Counts the integers in all ranges with inclusive ends; 1-3;5 gives 4, and overlaps count
		/// twice.
		/// </summary>
		public static int NumeroTotalDeNumerosInteiros(string pFaixa)
		{
			int IntegerAdicional = 0;
			//Transforma Faixa String Em Faixa De Numeros.
			ValorMaxMin[] FaixaEncontrada = ObterFaixa(pFaixa) ?? new ValorMaxMin[0];
			for (int i = 0; i < FaixaEncontrada.Length; i++)
			{
				// Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
				int min = System.Convert.ToInt32(FaixaEncontrada[i].mim);
				int max = System.Convert.ToInt32(FaixaEncontrada[i].max);

				for (int j = min; j <= max; j++)
				{
					IntegerAdicional++;

				}
			}
			return IntegerAdicional;
		}

		public static int ObterFaixaMaiorValor(string pValor)
		{
			// Starts at 0, so with only negative ranges or no ranges the result is 0.
			int maior = 0;
			foreach (ValorMaxMin faixa in ObterFaixa(pValor) ?? new ValorMaxMin[0])
			{
				maior = System.Math.Max(maior, System.Convert.ToInt32(faixa.max));
			}
			return maior;
		}
	}
}
