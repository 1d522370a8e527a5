using System;
using System.Linq;
using System.Reflection;
using IXTEREN.Clientes.Atributos;
using IXTEREN.Util.DML;

namespace IXTEREN.Clientes
{
    /// <summary>Leitura dos atributos declarados em Sigla.Clientes.</summary>
    public static class SiglaExtensions
    {
        private static T Atributo<T>(Sigla.Clientes cliente) where T : Attribute
            => typeof(Sigla.Clientes).GetField(cliente.ToString())?.GetCustomAttribute<T>(false);

        /// <summary>Aceita o nome do membro (sem diferenciar maiúsculas); null quando não há cliente com esse nome.</summary>
        public static bool TryParseCliente(this string sigla, out Sigla.Clientes? cliente)
        {
            var nome = Enum.GetNames<Sigla.Clientes>().FirstOrDefault(n => n.Equals(sigla?.Trim(), StringComparison.OrdinalIgnoreCase));
            cliente = nome == null ? null : Enum.Parse<Sigla.Clientes>(nome);
            return cliente.HasValue;
        }

        public static bool IsValidClient(string sigla) => TryParseCliente(sigla, out _);

        public static bool PossuiProduto(this Sigla.Clientes cliente, ProdutoIXTEREN produto)
            => Atributo<PossuiProdutosAttribute>(cliente)?.Produtos.Contains(produto) == true;

        public static bool PossuiIntegracao(this Sigla.Clientes cliente, IntegracaoAPI integracao)
            => Atributo<PossuiIntegracoesAttribute>(cliente)?.Integracoes.Contains(integracao) == true;

        /// <summary>O cliente possui o sistema quando tem algum dos seus produtos.</summary>
        public static bool PossuiSistemas(this Sigla.Clientes cliente, TiposSistema sistema) => sistema switch
        {
            TiposSistema.EmprestimoConsignado => cliente.PossuiProduto(ProdutoIXTEREN.FrontConsignado) || cliente.PossuiProduto(ProdutoIXTEREN.BackConsignado),
            TiposSistema.CartaoConsignado => cliente.PossuiProduto(ProdutoIXTEREN.FrontCartao) || cliente.PossuiProduto(ProdutoIXTEREN.BackCartao),
            TiposSistema.FGTS => cliente.PossuiProduto(ProdutoIXTEREN.FrontFGTS) || cliente.PossuiProduto(ProdutoIXTEREN.BackFGTS),
            _ => false
        };

        /// <summary>Primeiro nome de NomeSistema; o nome do membro quando o atributo falta.</summary>
        public static string GetNomeSistema(this Sigla.Clientes cliente)
            => Atributo<NomeSistemaAttribute>(cliente)?.Nomes.FirstOrDefault() ?? cliente.ToString();

        public static string RetornaPrefixoVariavelAmbiente(this Sigla.Clientes cliente)
            => cliente == Sigla.Clientes.LANLALOR ? "LANLALOR__" : $"LANLALOR_{cliente.ToString().ToUpperInvariant()}__";
    }
}
