/*
 * Carries the output of a margin lookup: agency and benefit identifiers, customer data, margin and
 * reserve amounts, limits and the processing status, as settable properties with no logic of their
 * own.
 */
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using System;

namespace IXTEREN.Padrao.Modelos
{
    /// <summary>
    /// Classe base dos parametros de saída do serviço de consulta de margem.
    /// </summary>
    public class BaseConsultaMargem : IConsultaMargem
    {
        #region Consulta Margem

        public String CodigoOrgao { get; set; }
        public String CNPJOrgao { get; set; }
        public string CodigoEspecieBeneficio { get; set; }
        public String CPF { get; set; }
        public String Matricula { get; set; }
        public String MatriculaInstituidor { get; set; }
        public String NomeCliente { get; set; }
        /// <summary>
        /// Holds DateTime.MinValue when the lookup does not fill it.
        /// </summary>
        public DateTime DataNascimento { get; set; }
        public Double ValorMargem { get; set; }
        public Double ValorReserva { get; set; }
        public Double ValoresAverbados { get; set; }
        public Double valorDisponivelReserva { get; set; }
        public Double ValorLimiteMaximo { get; set; }
        public Int32 PrazoMaximoVinculo { get; set; }
        /// <summary>
        /// Interface reference, so it stays null until the service assigns a status object.
        /// </summary>
        public IStatusProcessamento StatusProcessamento { get; set; }

        #endregion
    }
}
