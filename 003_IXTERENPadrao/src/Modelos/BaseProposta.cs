/*
 * Holds the data of one proposal as a plain mutable record behind IBaseProposta: client and
 * proponent identifiers, amounts, term, bank, employer and agency, user, rate pairs and external
 * identifiers. No property validates or derives anything, so an unset field reads as 0, null or
 * DateTime.MinValue, and keeping related values consistent is left to whoever fills the object.
 */
using System;
using static IXTEREN.Padrao.DML.Tipos;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Modelos
{
    public class BaseProposta : IBaseProposta
    {
        public int NumeroProposta { get; set; }

        public int CodigoCliente { get; set; }

        public int CodigoProponente { get; set; }

        public TipoPessoa TipoPessoa { get; set; }

        public string CPFCliente { get; set; }

        public string NomeCliente { get; set; }

        public string Matricula { get; set; }

        /// <summary>
        /// Not nullable, so an unset value cannot be told apart from DateTime.MinValue.
        /// </summary>
        public DateTime DataNascimento { get; set; }

        public double ValorSolicitado { get; set; }

        public double ValorFinanciado { get; set; }

        public double ValorIOF { get; set; }

        public double ValorCompra { get; set; }

        public double ValorRefin { get; set; }

        public double ValorDespesas { get; set; }

        public double ValorComissao { get; set; }

        public double Coeficiente { get; set; }

        public int Prazo { get; set; }

        public double ValorParcela { get; set; }

        public double ValorBruto { get; set; }

        public double ValorLiquidoCliente { get; set; }

        public int CodigoBanco { get; set; }

        public string NomeBanco { get; set; }

        public int CodigoEmpregador { get; set; }

        public string NomeEmpregador { get; set; }

        public int CodigoOrgao { get; set; }

        public string NomeOrgao { get; set; }

        public DateTime DataCadastro { get; set; }

        public string CodigoUsuario { get; set; }

        public string LoginUsuario { get; set; }

        /// <summary>
        /// Each rate is a Mes/Ano pair of independent properties; nothing here converts one into
        /// the other, so both must be set together.
        /// </summary>
        public double TaxaCLMes { get; set; }

        public double TaxaCLAno { get; set; }

        public double TaxaAPMes { get; set; }

        public double TaxaAPAno { get; set; }

        public double TaxaNominalMes { get; set; }

        public double TaxaNominalAno { get; set; }

        public double TaxaCETMes { get; set; }

        public double TaxaCETAno { get; set; }

        public string IDExterno { get; set; }

        public string IDFormalizacao { get; set; }
    }
}
