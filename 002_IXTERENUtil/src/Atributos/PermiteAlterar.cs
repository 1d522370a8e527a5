using System;

namespace IXTEREN.Util.Atributos
{
    /// <summary>
    /// Propriedade do item a ser informado no atributo defaultItem
    /// indica se o valor informado em defaultItem
    /// pode ser alterado ou nao através do form, se o atributo estiver presente
    /// o valor informado pode ser alterado
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class PermiteAlterarProcessamentoEmLote : Attribute
    {
    }


    /// <summary>
    /// Propriedade do item a ser informado no atributo defaultItem
    /// indica se o valor informado em defaultItem
    /// pode ser alterado ou nao através do form, se o atributo estiver presente
    /// o valor informado pode ser alterado
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class PermiteAlterarRetornoDeFluxo : Attribute
    {
    }
}
