using static IXTEREN.Padrao.DML.Tipos;
using System;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Modelos;

/// <summary>
///    Modelo de retorno comum dos sistemas.
///    ### Como Utilizar ###
///    - Retornar que o sistema está OK:
///     return OutputProcessaEsteira.SeguirEsteira;
///     
///     - Retornar o Erro que ocasionou a falha:
///     return OutputProcessaEsteira.PararEsteira("Mensagem de negócio", "Mensagem se Erro BD", "Mensagem Banco");
/// </summary>
[Serializable]
public class OutputProcessaEsteira
{
    /// <summary>
    /// Processa a Esteira esteve OK ou com falha?
    /// </summary>
    public bool Sucesso { get; set; }

    /// <summary>    
    /// Mensagem com os erros segurança ou negócio do Processa Esteira
    /// </summary>
    public string? MensagemErro { get; set; }

    /// <summary>
    /// Detalhes do erro. Inclui a mensagem de exceção do Processa Esteira, 
    /// entidades que ocasionaram falhas na atualização e outras informações importantes 
    /// para o detalhamento completo das causas e contornos do erro. 
    /// </summary>
    public List<string> DetalhesErro { get; set; }

    /// <summary>
    /// This field, not Sucesso alone, decides whether the workflow continues or stops.
    /// </summary>
    public TipoAcaoProcessoEsteira TipoAcaoProcessoEsteira { get; set; }

    public OutputProcessaEsteira()
    {
    }

    /// <summary>
    /// This constructor sets PararEsteira but leaves Sucesso false only by default, consistent with
    /// PararEsteira(). Passing a null array throws.
    /// </summary>
    public OutputProcessaEsteira(string mensagemErro, params string[] detalhesErro)
    {
        MensagemErro = mensagemErro;
        DetalhesErro = new List<string>(detalhesErro.Length);
        DetalhesErro.AddRange(detalhesErro);
        TipoAcaoProcessoEsteira = TipoAcaoProcessoEsteira.PararEsteira;
    }

    /// <summary>
    /// Creates a new instance on every read, so callers may modify the result without affecting
    /// others. DetalhesErro stays null here.
    /// </summary>
    public static OutputProcessaEsteira SeguirEsteira =>
        new() { Sucesso = true, TipoAcaoProcessoEsteira = TipoAcaoProcessoEsteira.SeguirEsteira };

    /// <summary>
    /// Copies the details into a new list; a call with no details gives an empty list, not null.
    /// </summary>
    public static OutputProcessaEsteira PararEsteira(string mensagemErro, params string[] detalhesErro) =>
       new()
       {
           Sucesso = false,
           MensagemErro = mensagemErro,
           DetalhesErro = [.. detalhesErro],
           TipoAcaoProcessoEsteira = TipoAcaoProcessoEsteira.PararEsteira
       };
}
