/*
 * Read-only installment of a proposal: number, amount, due date, principal, interest, title number
 * and one fee value.
 */
using System;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IPropostaParcela
    {
        int NumeroProposta { get; }
        int NumeroParcela { get; }
        double ValorParcela { get; }
        DateTime DataVencimento { get; }
        double ValorPrincipal { get; }
        double ValorJuros { get; }
        string NumeroTitulo { get; }
        double ValorFee1 { get; }
    }
}
