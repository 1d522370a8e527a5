using IXTEREN.Padrao.Exceptions;
using System;

namespace IXTEREN.Padrao.Modelos;

/// <summary>
/// Partner API error payload; it inherits Mensagem, Detalhes and StackTrace from OutputErrorBase.
/// </summary>
[Serializable]
public class OutputErrorApi : OutputErrorBase, Interfaces.IIxterenException
{
    /// <summary>
    /// Nome da exceção original
    /// </summary>
    public string? TipoExcecao { get; set; }

    /// <summary>
    /// Nome da API que retornou o erro
    /// </summary>
    public string? ApiParceiro { get; set; }


    /// <summary>
    /// Orientação específica sobre o que deve ser feito
    /// </summary>
    public string? AcaoNecessaria { get; set; }


    /// <summary>
    /// Em qual fase ocorreu o erro (Consulta, Simulação, etc)
    /// </summary>
    public string? Fase { get; set; }

    /// <summary>
    /// URL para onde o usuário deve ser redirecionado
    /// </summary>
    public string? UrlRedirecionar { get; set; }

    /// <summary>
    /// Código HTTP retornado pelo parceiro
    /// </summary>
    public int? StatusCodeParceiro { get; set; }

    /// <summary>
    /// Mensagem original retornada pela API do parceiro mesmo quando o erro superado
    /// </summary>
    public string? RespostaParceiro { get; set; }

    /// <summary>
    /// Mensagem formatada incluindo parceiro e status code
    /// </summary>
    [Obsolete("Descontinuada para evitar trafego de informações duplicadas")]
    public string? MensagemFormatadaErroApi => string.Empty;

    /// <summary>
    /// Mensagem retornada pela API do parceiro
    /// </summary>
    public string? MensagemParceiroApi { get; set; }
}

/// <summary>
/// Turns a serialised partner error back into a typed exception to throw.
/// </summary>
public static class OutPutErrorApiExtensions
{
    /// <summary>
    /// Converte um OutputErrorApi em uma exceção tipada com todas as informações de contexto
    /// </summary>
    public static BaseIxterenException ToIxterenException(this OutputErrorApi errorApi)
    {
        // Delegates to the generic overload with the base exception type.
        return errorApi.ToIxterenException<BaseIxterenException>();
    }

    /// <summary>
    /// Converte um OutputErrorApi em uma exceção tipada com todas as informações de contexto
    /// </summary>
    public static T ToIxterenException<T>(this OutputErrorApi errorApi)
        where T : BaseIxterenException
    {
        // Nulls are replaced before each Add call: message by "Erro desconhecido", strings by
        // empty, status by 0, details by an empty list. The builder therefore never receives null.
        return ExceptionFactory
            .Create<T>(errorApi.Mensagem ?? "Erro desconhecido")
            .AddApiParceiro(errorApi.ApiParceiro ?? "")
            .AddFase(errorApi.Fase ?? "")
            .AddRespostaParceiro(errorApi.StatusCodeParceiro ?? 0, errorApi.RespostaParceiro ?? "")
            .AddMensagemParceiro(errorApi.MensagemParceiroApi ?? "")
            .AddAcaoNecessaria(errorApi.AcaoNecessaria ?? "")
            .AddDetalhes(errorApi.Detalhes ?? [])
            .AddUrlRedirecionar(errorApi.UrlRedirecionar ?? "")
            .AddTipoExcecao(errorApi.TipoExcecao ?? "");
    }
}
