using System.Text.Json.Serialization;
using IXTEREN.Clientes;

namespace IXTEREN.Gmud.Lib.Models;

/// <summary>
/// Um ambiente do servidor (ex.: HML, PRD) com sua licença, diretórios, usuários e produtos.
/// </summary>
public class Ambiente
{
    public string Nome { get; set; }
    public string Licença { get; set; }
    public List<ProdutoConfig> Produtos { get; set; } = new();

    public string DiretorioUDLs { get; set; }
    public string DiretorioJDSQL { get; set; }
    public string DiretorioGED { get; set; }
    public string DiretorioArquivosProcessamento { get; set; }
    public string DiretorioGMUD { get; set; }
    public string DiretorioGMUD_Entregas { get; set; }
    public string DiretorioGMUD_Backup { get; set; }

    public string UsuarioAplicacoes { get; set; }
    public string UsuarioDB { get; set; }
    public string DBSource { get; set; }
    public string Dominio { get; set; }

    /// <summary>Nome do serviço Windows do BPO Serviços.</summary>
    public string NomeBpoServicos { get; set; }

    /// <summary>
    /// Cliente da licença do ambiente; sem cliente legível na licença, o cliente ativo.
    /// </summary>
    [JsonIgnore]
    public Sigla.Clientes SiglaCliente =>
        !string.IsNullOrWhiteSpace(Licença)
        && IXTEREN.Token.Infraestrutura.TokenService.TryExtractClientName(Licença, out var nome)
        && nome.TryParseCliente(out var cliente) && cliente.HasValue
            ? cliente.Value
            : Sigla.Cliente;
}
