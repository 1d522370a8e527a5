/*
 * Spells out numbers as Portuguese words. Converter rounds the value to two decimals and splits it
 * at the separator. SeparaNumeros breaks the integer digits into groups of three, and
 * BaseValorExtenso words each zero-padded group by joining PegaCentena, PegaDezena and PegaUnidade
 * with " e ". Converter then adds Mil, Milhão or Milhões, Real or Reais, and the cents.
 * ConverterTaxa words a four-decimal value through RetornaExtensoDescricao, which repeats
 * Converter's grouping rules. All members are static and share no state.
 */
namespace IXTEREN.Util
{
	public class ValorExtenso
	{
		public static string Converter(double pValor)
		{
			return Converter(pValor, false);
		}
		public static string Converter(double pValor, bool pInteiro)
		{
			return Converter(pValor, pInteiro, false);
		}

		/// <summary>
		/// pInteiro drops Real/Reais and the whole decimal part. pFeminino only turns one and two
		/// into Uma and Duas. Example: 1234.56 gives "Um Mil Duzentos e Trinta e Quatro Reais e
		/// Cinquenta e Seis Centavos", and with pInteiro it gives "Um Mil Duzentos e Trinta e
		/// Quatro".
		/// </summary>
		public static string Converter(double pValor, bool pInteiro, bool pFeminino)
		{
			// The format rounds to exactly two decimals and always writes at least one integer
			// digit, so StrDecimal has two characters; the separator character follows the current
			// culture.
			string valor = pValor.ToString("###0.00");
			string valorExtenso = string.Empty;
			string tmpValor = string.Empty;
			string StrInteiro;
			string StrDecimal;

			// Turning a comma into a dot lets IndexOf find the separator whether the culture
			// writes 1234,56 or 1234.56.
			tmpValor = valor.Replace(",", ".").Trim();
			int pos = tmpValor.IndexOf('.');
			StrInteiro = tmpValor.Substring(0, pos);
			StrDecimal = tmpValor.Substring(pos + 1);

			//Montagem do Valor Extenso da Parte Inteira.
			int i = 0;
			bool valorMilhao = false;
			// A zero integer part produces no words, so 0.50 ends as "Cinquenta Centavos" and 0.00
			// as an empty string.
			if (StrInteiro != null && StrInteiro != string.Empty && System.Convert.ToDouble(StrInteiro) > 0)
			{
				string[] pegaValor;
				// Groups come most significant first, e.g. "1500000" becomes "1", "500", "000";
				// the leading group can be shorter, hence PadLeft(3) below.
				pegaValor = SeparaNumeros(StrInteiro);
				for (i = 0; i < pegaValor.Length; i++)
				{
					string tmpValorExtenso = BaseValorExtenso(pegaValor[i].PadLeft(3, '0'), pFeminino);

					// For four digits this value is overwritten at once by the " Mil" branch
					// below.
					if (StrInteiro.Length < 5 && i == 0 && tmpValorExtenso != string.Empty)
					{
						valorExtenso = tmpValorExtenso;
					}
					// With four to six digits, group 0 is thousands and group 1 is the last three
					// digits. The lower group is joined with a space when it already contains " e
					// ", else with " e ": 1234 gives "Um Mil Duzentos e Trinta e Quatro", while
					// 1200 gives "Um Mil e Duzentos".
					if (StrInteiro.Length >= 4 && StrInteiro.Length <= 6 && tmpValorExtenso != string.Empty)
					{
						if (i == 0)
						{
							valorExtenso = tmpValorExtenso + " Mil";
						}

						if (i == 1)
						{
							if (tmpValorExtenso.Contains(" e "))
							{
								valorExtenso = valorExtenso + " " + tmpValorExtenso;
							}
							else
							{
								valorExtenso = valorExtenso + " e " + tmpValorExtenso;
							}
						}
					}
					// With seven or more digits, group 0 is millions. Group 1 is thousands, joined
					// with ", " or " e " and followed by " Mil", and group 2 is the units. An
					// all-zero group words to empty and is skipped.
					if (StrInteiro.Length > 6 && tmpValorExtenso != string.Empty)
					{
						if (i == 0)
						{
							if (System.Convert.ToInt32(pegaValor[i]) <= 1)
							{
								valorExtenso = tmpValorExtenso + " Milhão";
							}
							else
							{
								valorExtenso = tmpValorExtenso + " Milhões";
							}
							// valorMilhao stays true only while no later group produces words, so
							// exact millions get " de": 2000000 gives "Dois Milhões de Reais",
							// while 1500000 gives "Um Milhão e Quinhentos Mil Reais".
							valorMilhao = true;
						}
						else
						{
							valorMilhao = false;
							if (i == 1)
							{
								if (tmpValorExtenso.Contains(" e "))
								{
									valorExtenso = valorExtenso + ", " + tmpValorExtenso + " Mil";
								}
								else
								{
									valorExtenso = valorExtenso + " e " + tmpValorExtenso + " Mil";
								}
							}
							else if (i == 2)
							{
								if (tmpValorExtenso.Contains(" e "))
								{
									valorExtenso = valorExtenso + " " + tmpValorExtenso;
								}
								else
								{
									valorExtenso = valorExtenso + " e " + tmpValorExtenso;
								}
							}
						}
					}
				}
				if (valorExtenso != string.Empty && !pInteiro)
				{
					if (valorMilhao)
					{
						valorExtenso += " de";
					}
					// Real is singular only when the whole integer part is 1.
					if (System.Convert.ToInt32(StrInteiro) <= 1)
					{
						valorExtenso = valorExtenso + " Real";
					}
					else
					{
						valorExtenso = valorExtenso + " Reais";
					}
				}
			}

			//Montagem do Valor Extenso da Parte Decimal.

			if (StrDecimal.Length > 0 && System.Convert.ToDouble(StrDecimal) > 0 && !pInteiro)
			{
				// Cents go through the two-digit path of BaseValorExtenso, so there is never a
				// hundreds word; "05" gives "Cinco".
				string tmpValorExtenso = BaseValorExtenso(StrDecimal.PadLeft(2, '0'), pFeminino);

				// The cents are joined with " e " only when an integer part was written; otherwise
				// they stand alone.
				if (valorExtenso != string.Empty)
				{
					// The singular is used only for one cent: 2.01 gives "Dois Reais e Um
					// Centavo".
					if (StrDecimal.Length <= 1 || System.Convert.ToDouble(StrDecimal) <= 1)
					{
						valorExtenso = valorExtenso + " e " + tmpValorExtenso + " Centavo";
					}
					else
					{
						valorExtenso = valorExtenso + " e " + tmpValorExtenso + " Centavos";
					}
				}
				else
				{
					if (StrDecimal.Length <= 1 || System.Convert.ToDouble(StrDecimal) <= 1)
					{
						valorExtenso = tmpValorExtenso + " Centavo";
					}
					else
					{
						valorExtenso = tmpValorExtenso + " Centavos";
					}
				}
			}

			return valorExtenso.Trim();
		}

		/// <summary>
		/// Words a rate with four decimals as the integer part, then " Inteiros e ", then the
		/// decimal digits read as a whole number, then " Décimos de Milésimos". Example: 2.0125
		/// gives "Dois Inteiros e Cento e Vinte e Cinco Décimos de Milésimos", while 1.0 gives just
		/// "Um".
		/// </summary>
		public static string ConverterTaxa(double pValor)
		{
			string valor = string.Empty;
			string tmpValor = pValor.ToString("###0.0000").Replace(".", ",");
			// The split is only done when the formatted text uses a comma; a dot separator is
			// turned into a comma first, so either culture is handled.
			bool hasComma = tmpValor.Contains(",");
			int pos = 0;

			if (hasComma)
			{
				pos = tmpValor.IndexOf(",");
			}
			string StrInteiro = string.Empty;
			string StrDecimal = string.Empty;

			if (hasComma)
			{
				StrInteiro = tmpValor.Substring(0, pos);
				StrDecimal = tmpValor.Substring(pos + 1, 4);

				// A zero integer part is written as "Zero", so 0.5 gives "Zero Inteiros e Cinco
				// Mil Décimos de Milésimos".
				if (string.IsNullOrEmpty(StrInteiro) || System.Convert.ToDouble(StrInteiro) <= 0)
				{
					valor = "Zero";
				}
				else
				{
					valor = RetornaExtensoDescricao(StrInteiro);
				}
			}
			else if (!string.IsNullOrEmpty(StrInteiro) && System.Convert.ToDouble(StrInteiro) > 0)
			{
				valor = RetornaExtensoDescricao(StrInteiro);
			}

			if (hasComma && System.Convert.ToDouble(StrDecimal) > 0)
			{
				// TrimStart makes "0125" read as "125". Since the decimal is above zero, the
				// trimmed text is never empty.
				valor = valor + " Inteiros e " + RetornaExtensoDescricao(StrDecimal.TrimStart('0')) + " Décimos de Milésimos";
			}
			return valor;
		}

		/// <summary>
		/// Joins the hundreds, tens and units words with " e ", skipping empty parts. "234" gives
		/// "Duzentos e Trinta e Quatro", and "115" gives "Cento e Quinze" because teens come from
		/// PegaUnidade. "000" gives an empty string.
		/// </summary>
		private static string BaseValorExtenso(string pStr, bool pFeminino)
		{
			string ValorExtenso = string.Empty;
			string Unidade = PegaUnidade(pStr, pFeminino);
			string Dezena = PegaDezena(pStr);
			string Centena = PegaCentena(pStr);

			if (Unidade != string.Empty)
			{
				ValorExtenso = Unidade;
			}

			if (Unidade == string.Empty && Dezena != string.Empty)
			{
				ValorExtenso = Dezena;
			}
			else if (Unidade != string.Empty && Dezena != string.Empty)
			{
				ValorExtenso = Dezena + " e " + Unidade;
			}

			if (Centena != string.Empty)
			{
				ValorExtenso = Centena;

				if (Dezena != string.Empty && Unidade == string.Empty)
				{
					ValorExtenso = Centena + " e " + Dezena;
				}
				else if (Dezena != string.Empty && Unidade != string.Empty)
				{
					ValorExtenso = Centena + " e " + Dezena + " e " + Unidade;
				}
				else if (Dezena == string.Empty && Unidade != string.Empty)
				{
					ValorExtenso = Centena + " e " + Unidade;
				}

				// Only an exact hundred leaves the bare "Cento", so 100 gives "Cem" while 101
				// keeps "Cento e Um".
				if (ValorExtenso == "Cento")
				{
					ValorExtenso = "Cem";
				}
			}
			return ValorExtenso;
		}

		/// <summary>
		/// Looks at the last two digits: 01 to 19 map straight to a word, covering the teens.
		/// Otherwise the last digit alone is used when the tens digit is nonzero, so "34" gives
		/// "Quatro" and "20" or "00" give an empty string.
		/// </summary>
		private static string PegaUnidade(string pStr, bool pFeminino)
		{
			char[] tmpChr = pStr.ToCharArray();
			string tmp = string.Empty;
			for (int i = 0; i < tmpChr.Length; i++)
			{
				tmp += tmpChr[i].ToString();
			}

			if (pStr.Length == 3)
			{
				char[] pegaUM = tmp.ToCharArray();
				string strValor = pegaUM[pegaUM.Length - 2].ToString() + pegaUM[pegaUM.Length - 1].ToString();
				switch (strValor)
				{
					case "01":
						if (!pFeminino)
							return "Um";
						else return "Uma";
					case "02":
						if (!pFeminino)
							return "Dois";
						else
							return "Duas";
					case "03":
						return "Três";
					case "04":
						return "Quatro";
					case "05":
						return "Cinco";
					case "06":
						return "Seis";
					case "07":
						return "Sete";
					case "08":
						return "Oito";
					case "09":
						return "Nove";
					case "10":
						return "Dez";
					case "11":
						return "Onze";
					case "12":
						return "Doze";
					case "13":
						return "Treze";
					case "14":
						return "Quatorze";
					case "15":
						return "Quinze";
					case "16":
						return "Dezesseis";
					case "17":
						return "Dezessete";
					case "18":
						return "Dezoito";
					case "19":
						return "Dezenove";
					default:
						if (System.Convert.ToInt32(pegaUM[pegaUM.Length - 2].ToString()) > 0)
						{
							strValor = pegaUM[pegaUM.Length - 1].ToString().PadLeft(2, '0');
							switch (strValor)
							{
								case "01":
									if (!pFeminino)
										return "Um";
									else
										return "Uma";
								case "02":
									if (!pFeminino)
										return "Dois";
									else
										return "Duas";
								case "03":
									return "Três";
								case "04":
									return "Quatro";
								case "05":
									return "Cinco";
								case "06":
									return "Seis";
								case "07":
									return "Sete";
								case "08":
									return "Oito";
								case "09":
									return "Nove";
							}
						}
						break;
				}
			}
			else if (pStr.Length == 2)
			{
				tmpChr = tmp.ToCharArray();
				string strValor = tmpChr[tmpChr.Length - 2].ToString() + tmpChr[tmpChr.Length - 1].ToString();

				switch (strValor)
				{
					case "01":
						if (!pFeminino)
							return "Um";
						else
							return "Uma";
					case "02":
						if (!pFeminino)
							return "Dois";
						else
							return "Duas";
					case "03":
						return "Três";
					case "04":
						return "Quatro";
					case "05":
						return "Cinco";
					case "06":
						return "Seis";
					case "07":
						return "Sete";
					case "08":
						return "Oito";
					case "09":
						return "Nove";
					case "10":
						return "Dez";
					case "11":
						return "Onze";
					case "12":
						return "Doze";
					case "13":
						return "Treze";
					case "14":
						return "Quatorze";
					case "15":
						return "Quinze";
					case "16":
						return "Dezesseis";
					case "17":
						return "Dezessete";
					case "18":
						return "Dezoito";
					case "19":
						return "Dezenove";
				}
			}
			if (System.Convert.ToInt32(tmpChr[tmpChr.Length - 2].ToString()) > 0)
			{
				string strValor = tmpChr[tmpChr.Length - 1].ToString().PadLeft(2, '0');
				switch (strValor)
				{
					case "01":
						if (!pFeminino)
							return "Um";
						else
							return "Uma";
					case "02":
						if (!pFeminino)
							return "Dois";
						else
							return "Duas";
					case "03":
						return "Três";
					case "04":
						return "Quatro";
					case "05":
						return "Cinco";
					case "06":
						return "Seis";
					case "07":
						return "Sete";
					case "08":
						return "Oito";
					case "09":
						return "Nove";
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Only a second-to-last digit of 2 to 9 gives a word; 0 and 1 return empty because single
		/// digits and teens are worded by PegaUnidade.
		/// </summary>
		private static string PegaDezena(string pStr)
		{
			char[] tmpChr = pStr.ToCharArray();
			string tmp = string.Empty;
			int tmpInt = 0;

			if (tmpChr.Length >= 2)
			{
				tmp = tmpChr[tmpChr.Length - 2].ToString();
				tmpInt = System.Convert.ToInt32(tmp);
			}


			if (tmpChr.Length >= 2 && (tmpInt >= 2 && tmpInt <= 9))
			{
				switch (tmp)
				{
					case "2":
						return "Vinte";
					case "3":
						return "Trinta";
					case "4":
						return "Quarenta";
					case "5":
						return "Cinquenta";
					case "6":
						return "Sessenta";
					case "7":
						return "Setenta";
					case "8":
						return "Oitenta";
					case "9":
						return "Noventa";
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Only three-character input has a hundreds word; "1" yields "Cento", which
		/// BaseValorExtenso turns into "Cem" for an exact hundred.
		/// </summary>
		private static string PegaCentena(string pStr)
		{
			char[] tmpChr = pStr.ToCharArray();
			string tmp = string.Empty;
			int tmpInt = 0;
			if (tmpChr.Length == 3)
			{
				tmp = tmpChr[tmpChr.Length - 3].ToString();
				tmpInt = System.Convert.ToInt32(tmp);
			}

			if (tmpChr.Length == 3 && (tmpInt >= 1 && tmpInt <= 9))
			{

				switch (tmp)
				{
					case "1":
						return "Cento";
					case "2":
						return "Duzentos";
					case "3":
						return "Trezentos";
					case "4":
						return "Quatrocentos";
					case "5":
						return "Quinhentos";
					case "6":
						return "Seiscentos";
					case "7":
						return "Setecentos";
					case "8":
						return "Oitocentos";
					case "9":
						return "Novecentos";
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Reverses the text, inserts ';' after every three characters, reverses it back and splits
		/// it. "1234567" gives "1", "234", "567", and "123456" gives "123", "456" with no empty
		/// group, since ';' is only added before another digit.
		/// </summary>
		private static string[] SeparaNumeros(string pStr)
		{
			string tmp = string.Empty;
			char[] tmpChar = pStr.ToCharArray();
			char[] inverteChar = new char[tmpChar.Length];

			int pos = tmpChar.Length - 1;
			for (int i = 0; i < tmpChar.Length; i++)
			{
				inverteChar[i] = tmpChar[pos];
				pos--;
			}

			int limReiniciaCont = 0;
			int j = 0;
			while (j < inverteChar.Length)
			{
				if (limReiniciaCont < 3)
				{
					tmp += System.Convert.ToString(inverteChar[j]);
					limReiniciaCont++;
					j++;
				}
				else
				{
					tmp += ";";
					limReiniciaCont = 0;
				}
			}

			char[] tmpChar1 = tmp.ToCharArray();
			int pos1 = tmpChar1.Length - 1;
			string tmp1 = string.Empty;
			for (int k = 0; k < tmpChar1.Length; k++)
			{
				tmp1 += System.Convert.ToString(tmpChar1[pos1]);
				pos1--;
			}
			return tmp1.Split(';');
		}


		/// <summary>
		/// Uses the integer-part rules of Converter, but with masculine forms only and without "
		/// de", currency or cents; "1200" gives "Um Mil e Duzentos".
		/// </summary>
		private static string RetornaExtensoDescricao(string pValorInteiro)
		{
			string extenso = string.Empty;
			string tmpValorExtenso = string.Empty;

			string[] pegaValor;

			pegaValor = SeparaNumeros(pValorInteiro);

			for (int i = 0; i < pegaValor.Length; i++)
			{
				tmpValorExtenso = BaseValorExtenso(pegaValor[i].PadLeft(3, '0'), false);
				if (pValorInteiro.Length < 5 && i == 0 && tmpValorExtenso != string.Empty)
				{
					extenso = tmpValorExtenso;
				}
				if (pValorInteiro.Length >= 4 && pValorInteiro.Length <= 6 && tmpValorExtenso != string.Empty)
				{
					if (i == 0)
					{
						extenso = tmpValorExtenso + " Mil";
					}

					if (i == 1)
					{
						if (tmpValorExtenso.Contains(" e "))
						{
							extenso = extenso + " " + tmpValorExtenso;
						}
						else
						{
							extenso = extenso + " e " + tmpValorExtenso;
						}
					}
				}
				if (pValorInteiro.Length > 6 && tmpValorExtenso != string.Empty)
				{
					if (i == 0)
					{
						if (System.Convert.ToInt32(pegaValor[i]) <= 1)
						{
							extenso = tmpValorExtenso + " Milhão";
						}
						else
						{
							extenso = tmpValorExtenso + " Milhões";
						}
					}
					else if (i == 1)
					{
						if (tmpValorExtenso.Contains(" e "))
						{
							extenso = extenso + ", " + tmpValorExtenso + " Mil";
						}
						else
						{
							extenso = extenso + " e " + tmpValorExtenso + " Mil";
						}
					}
					else if (i == 2)
					{
						if (tmpValorExtenso.Contains(" e "))
						{
							extenso = extenso + " " + tmpValorExtenso;
						}
						else
						{
							extenso = extenso + " e " + tmpValorExtenso;
						}
					}
				}
			}
			return extenso;
		}
	}
}
