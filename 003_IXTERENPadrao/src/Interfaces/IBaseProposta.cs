using static IXTEREN.Padrao.DML.Tipos;
using System;

namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Read-only view of a proposal's base data, so consumers can read a proposal but never change
    /// it through this contract.
    /// </summary>
    public interface IBaseProposta
    {
        /// <summary>
        /// Número da Proposta de cartão
        /// </summary>
        int NumeroProposta { get; }

        /// <summary>
        /// Código do Cliente
        /// </summary>
        int CodigoCliente { get; }

        /// <summary>
        /// Código do Proponente
        /// </summary>
        int CodigoProponente { get; }

        /// <summary>
        /// Tipo Pessoa do Proponente
        /// </summary>
        TipoPessoa TipoPessoa { get; }

        /// <summary>
        /// CPF do Cliente
        /// </summary>
        string CPFCliente { get; }

        /// <summary>
        /// Nome do Cliente
        /// </summary>
        string NomeCliente { get; }

        string Matricula { get; }

        /// <summary>
        /// Data de Nascimento
        /// </summary>
        DateTime DataNascimento { get; }

        /// <summary>
        /// Valor Solicitado pelo Cliente
        /// </summary>
        double ValorSolicitado { get; }

        /// <summary>
        /// Valor Financiado
        /// </summary>
        double ValorFinanciado { get; }

        /// <summary>
        /// Valor do IOF
        /// </summary>
        double ValorIOF { get; }

        /// <summary>
        /// Purchase amount of the operation, kept separate from the refinanced amount below.
        /// </summary>
        double ValorCompra { get; }

        /// <summary>
        /// Refinanced amount, reported apart from the purchase amount.
        /// </summary>
        double ValorRefin { get; }

        double ValorDespesas { get; }

        double ValorComissao { get; }

        /// <summary>
        /// Do Coeficiente da Tabela que foi Utilizado
        /// </summary>
        double Coeficiente { get; }

        /// <summary>
        /// Prazo
        /// </summary>
        int Prazo { get; }

        /// <summary>
        /// Valor da Prestação que foi utilizada na Simulação
        /// </summary>
        double ValorParcela { get; }

        /// <summary>
        /// Valor Bruto
        /// </summary>
        double ValorBruto { get; }

        /// <summary>
        /// Net amount paid to the client, as opposed to the gross amount above.
        /// </summary>
        double ValorLiquidoCliente { get; }

        int CodigoBanco { get; }

        string NomeBanco { get; }

        int CodigoEmpregador { get; }
        
        string NomeEmpregador { get; }

        int CodigoOrgao { get; }
        
        string NomeOrgao { get; }

        DateTime DataCadastro { get; }

        string CodigoUsuario { get; }

        string LoginUsuario { get; }

        /// <summary>
        /// Rates come in monthly and yearly pairs; a change to one of a pair should keep the other
        /// consistent with it.
        /// </summary>
        double TaxaCLMes { get; }

        double TaxaCLAno { get; }

        double TaxaAPMes { get; }

        double TaxaAPAno { get; }

        double TaxaNominalMes { get; }
        
        double TaxaNominalAno { get; }

        /// <summary>
        /// Total effective cost (CET) rates, one monthly and one yearly.
        /// </summary>
        double TaxaCETMes { get; }
        
        double TaxaCETAno { get; }

        /// <summary>
        /// Identifier of the proposal on the partner side; it can be looked up through
        /// IPropostaService.ConsultarPropostaIDExterno.
        /// </summary>
        string IDExterno { get; }
    }
}
