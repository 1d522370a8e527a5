/*
 * Per-employer consignation settings: employer, product-type and margin codes as ints, then verba,
 * service, convênio and client codes, convênio user and password, and three extra fields as
 * strings.
 */
namespace IXTEREN.Padrao.Interfaces 
{
public interface IDadosConsignacao
    {
        int CodEmpregador { get; }
        int IDTipoProduto { get; }
        int CodMargem { get; }
        string CodVerba { get; }
        string CodServico { get; }
        string CodConvenio { get; }
        string CodCliente { get; }
        string UsuarioConvenio { get; }
        string SenhaConvenio { get; }
        string CodExtra { get; }
        string ParamExtra { get; }
        string ValorExtra { get; }
    }
}
