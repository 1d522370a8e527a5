using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Padrao.Modelos;

/// <summary>
/// Modelo base para representar os dados de validação da consulta de margem consignável.
/// </summary>
public class ValidaConsultaMargemBase : IValidaConsultaMargemBase
{
    /// <summary>
    /// Valor da margem disponível, em reais (R$).
    /// </summary>
    public double Margem { get; set; }

    /// <summary>
    /// Código que representa o tipo de margem (RMC, RCC, consignável, etc.).
    /// </summary>
    public string TipoMargem { get; set; }

    /// <summary>
    /// Indica se a validação foi concluída com sucesso.
    /// </summary>
    public bool IsValid { get; set; }
}
