/*
 * Simulation request extending AverbacaoIxterenBaseRequest: string fields default to empty rather
 * than null, ValorFinanciado and ValorParcela are nullable so either can be left absent, and
 * DataPrimeiroVencimento is free text with no format check.
 */
namespace IXTEREN.Padrao.Modelos.Requests;

public class AvebacaoIxterenSimularPropostaRequest : AverbacaoIxterenBaseRequest
{
    public double? ValorFinanciado { get; set; }
    public string DataPrimeiroVencimento { get; set; } = string.Empty;
    public string ClienteCPF { get; set; } = string.Empty;
    public double? ValorParcela { get; set; }
    public int Prazo { get; set; }
    public double ValorTC { get; set; }
    public double ValorDespesas { get; set; }
    public double ValorMargem { get; set; }
    public string CnpjEmpregador { get; set; } = string.Empty;
    public int ClienteIdade { get; set; }
    public string TipoTC { get; set; } = string.Empty;
}
