/*
 * Keeps one string stored encrypted: Valor passes writes through crip.Criptografar and reads
 * through crip.Descriptografar, while ValorCripyt reads and writes the stored text directly.
 */
namespace IXTEREN.Util
{
    public class VariavelCrip
	{
		private string valor = "";
		private ICriptografia crip;
		public VariavelCrip(ICriptografia pCrip)
		{
			crip = pCrip;
		}

		public string ValorCripyt
		{
			set
			{
				valor = value;
			}
			get
			{
				return valor;
			}
		}
		public string Valor
		{
			set
			{
				valor = crip.Criptografar(value);
			}
			get
			{
				return crip.Descriptografar(valor);
			}
		}
    }
}
