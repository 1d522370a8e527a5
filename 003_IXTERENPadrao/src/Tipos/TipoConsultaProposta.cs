/*
 * Lists the fields a proposal search can use, each with an uppercase label and a short code, such
 * as CTO for contract number or NROOPEREXT.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoConsultaProposta
    {
        [Description("CONTRATO")]
        [DefaultValue("CTO")]
        NrContrato = 0,
        [Description("NOME")]
        [DefaultValue("NMCLI")]
        NrNomeCliente = 1,
        [Description("CPF")]
        [DefaultValue("CPF")]
        NrCPFCliente = 2,
        [Description("PROPOSTA")]
        [DefaultValue("PROP")]
        NrProposta = 3,
        [Description("Número Operação Externa")]
        [DefaultValue("NROOPEREXT")]
        NrOperExterna = 4
    }
}
