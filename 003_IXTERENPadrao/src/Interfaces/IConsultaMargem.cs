/*
 * Read-only result of a margin query for one person: organ identifiers, client identity and birth
 * date, margin, reserve, averaged and available amounts, limits and term, plus a processing
 * status.
 */
using System;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IConsultaMargem
    {
        string CodigoOrgao { get; }
        string CNPJOrgao { get; }
        string CodigoEspecieBeneficio { get; }
        string CPF { get; }
        string Matricula { get; }
        string MatriculaInstituidor { get; }
        string NomeCliente { get; }
        DateTime DataNascimento { get; }
        double ValorMargem { get; }
        double ValorReserva { get; }
        double ValoresAverbados { get; }
        double valorDisponivelReserva { get; }
        double ValorLimiteMaximo { get; }
        int PrazoMaximoVinculo { get; }
        /// <summary>
        /// Carries a success flag and an error message, so callers can check the query outcome
        /// alongside the amounts.
        /// </summary>
        IStatusProcessamento StatusProcessamento { get; }
    }
}
