using System;

namespace IXTEREN.Clientes.Atributos
{
    /// <summary>Nomes de exibição do cliente; o primeiro é o principal.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NomeSistemaAttribute : Attribute
    {
        public NomeSistemaAttribute(params string[] nomes) { Nomes = nomes; }
        public string[] Nomes { get; }
    }

    /// <summary>Chave do tema visual do cliente.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TemaAttribute : Attribute
    {
        public TemaAttribute(string tema) { Tema = tema; }
        public string Tema { get; }
    }

    /// <summary>Produtos licenciados para o cliente.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PossuiProdutosAttribute : Attribute
    {
        public PossuiProdutosAttribute(params ProdutoIXTEREN[] produtos) { Produtos = produtos; }
        public ProdutoIXTEREN[] Produtos { get; }
    }

    /// <summary>Integrações habilitadas para o cliente.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PossuiIntegracoesAttribute : Attribute
    {
        public PossuiIntegracoesAttribute(params IntegracaoAPI[] integracoes) { Integracoes = integracoes; }
        public IntegracaoAPI[] Integracoes { get; }
    }

    /// <summary>Marca o cliente que possui licença.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PossuiLicencaAttribute : Attribute
    {
    }
}
