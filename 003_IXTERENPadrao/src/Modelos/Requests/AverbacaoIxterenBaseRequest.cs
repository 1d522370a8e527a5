using System;

namespace IXTEREN.Padrao.Modelos.Requests;

/// <summary>
/// Representa a estrutura de requisição para chamadas de averbação IXTEREN.
/// </summary>
[Serializable]
public class AverbacaoIxterenBaseRequest
{
    /// <summary>
    /// Número identificador exclusivo da proposta
    /// </summary>
    public int NumeroProposta { get; set; }

    /// <summary>
    /// Nome do usuário responsável pela proposta
    /// </summary>
    public string? NomeUsuario { get; set; }

    /// <summary>
    /// Código identificador do usuário no sistema
    /// </summary>
    public int? CodigoUsuario { get; set; }

    /// <summary>
    /// Identificador da processadora de margem utilizada na validação
    /// </summary>
    public string? ProcessadoraMargem { get; set; }
}
