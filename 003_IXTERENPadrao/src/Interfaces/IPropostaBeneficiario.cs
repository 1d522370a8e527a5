/*
 * Mutable payment beneficiary of a proposal: beneficiary type, name and CGC, bank account data
 * with agency and account check digits, NSU, transaction number, release date and amount, TED
 * return count and an external id.
 */
using static IXTEREN.Padrao.DML.Tipos;
using System;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IPropostaBeneficiario
    {
        int NumeroProposta { get; set; }

        TipoBeneficiarioProposta TipoBeneficiario { get; set; }

        string NomeBeneficiario { get; set; }

        string CGCBeneficiario { get; set; }

        TipoConta TipoConta { get; set; }

        string NumeroBanco { get; set; }

        string NumeroAgencia { get; set; }

        string NumeroDVAgencia { get; set; }

        string NumeroConta { get; set; }

        string NumeroDVConta { get; set; }

        string NSU { get; set; }

        string NroTransaction { get; set; }

        /// <summary>
        /// DataLiberacao is not nullable, so an unreleased payment cannot be shown as null here.
        /// </summary>
        DateTime DataLiberacao { get; set; }

        double Valor { get; set; }

        /// <summary>
        /// An int counter of TED returns for this beneficiary.
        /// </summary>
        int QuantidadeRetornosTED { get; set; }

        string IDExterno { get; set; }
    }
}
