/*
 * Holds one installment record of a proposal, with amounts, due date and title number, and
 * BasePropostaParcelas as the list that groups such records; no member computes or checks any
 * value.
 */
using System;
using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Padrao.Modelos
{
    [Serializable]
    public class BasePropostaParcela : IPropostaParcela
    {
        public int NumeroProposta { get; set; }

        public int NumeroParcela { get; set; }

        public double ValorParcela { get; set; }

        public DateTime DataVencimento { get; set; }

        public double ValorPrincipal { get; set; }

        public double ValorJuros { get; set; }

        public string NumeroTitulo { get; set; }

        public double ValorFee1 { get; set; }
    }

    [Serializable]
    public class BasePropostaParcelas : List<IPropostaParcela>
    {
        public BasePropostaParcelas()
        {
        }

        /// <summary>
        /// Copies the entries of pList; a null pList throws.
        /// </summary>
        public BasePropostaParcelas(List<IPropostaParcela> pList)
            : base(pList)
        {
        }
    }
}
