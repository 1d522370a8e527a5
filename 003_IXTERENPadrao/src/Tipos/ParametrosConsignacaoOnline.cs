/*
 * Lists the parameters an online consignment setup can hold. Each member carries a display label
 * in Description, a string key in DefaultValue and one ProcessadoraMargemVinculada attribute per
 * margin processor it applies to. The same attribute appears several times on one member, which
 * compiles only if that attribute allows multiple use. Collecting the members that name a given
 * processor gives that processor's parameter set. For Zetra that is eight members: TipoProduto,
 * CodigoVerba, CodigoServico, CodigoConvenioGestora, CodigoCliente, UsuarioConvenio, SenhaConvenio
 * and CodigoExtra, but not CodigoMargem.
 */
using IXTEREN.Padrao.Atributos;
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum ParametrosConsignacaoOnline
    {
        /// <summary>
        /// None has an empty key and is linked only to Externa and DigitalConsig, so those two
        /// processors have it in their sets.
        /// </summary>
        [Description("Nenhum")]
        [DefaultValue("")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.DigitalConsig)]
        None = 0,
        /// <summary>
        /// Linked to ten processors; unlike the other code members, its key starts with cb rather
        /// than txt.
        /// </summary>
        [Description("Tipo Produto")]
        [DefaultValue("cbTipoProduto")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.BankTools)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Serpro)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.RF1Consig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.QuantumWeb)]
        TipoProduto = 1,
        /// <summary>
        /// Ten processors need this field; Zetra, which takes most other codes, is not among them.
        /// </summary>
        [Description("Código Margem")]
        [DefaultValue("txtCodigoMargem")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Serpro)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Asban)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigUP)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Codiub)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.QuantumWeb)]
        CodigoMargem = 2,
        /// <summary>
        /// Linked to thirteen processors. PeakSerpro and CotarSistemas are linked only here, so
        /// this is the single parameter in each of their sets.
        /// </summary>
        [Description("Código Verba")]
        [DefaultValue("txtCodigoVerba")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.RF1Consig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.CotarSistemas)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigUP)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.PeakSerpro)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Dofer)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Codiub)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.QuantumWeb)]
        CodigoVerba = 3,
        /// <summary>
        /// Nine processors, including DigitalConsig, whose only other link is None.
        /// </summary>
        [Description("Código Serviço")]
        [DefaultValue("txtCodigoServico")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.DigitalConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Asban)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Dofer)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigUP)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Codiub)]
        CodigoServico = 4,
        /// <summary>
        /// Linked to thirteen processors; the label drops the Gestora part that the member name and
        /// key keep.
        /// </summary>
        [Description("Código Convênio")]
        [DefaultValue("txtCodigoConvenioGestora")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.BankTools)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.RF1Consig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Dofer)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigUP)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Codiub)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.QuantumWeb)]
        CodigoConvenioGestora = 5,
        /// <summary>
        /// Only Zetra, NeoConsig and QuantumWeb use it, the smallest set among the code parameters.
        /// </summary>
        [Description("Código Cliente")]
        [DefaultValue("txtCodigoCliente")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.QuantumWeb)]
        CodigoCliente = 6,
        /// <summary>
        /// Five processors. InfoConsig takes the user field here but is absent from SenhaConvenio,
        /// so the user and password sets are not identical.
        /// </summary>
        [Description("Usuário Convênio")]
        [DefaultValue("txtUsuarioConvenio")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Serpro)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
        UsuarioConvenio = 7,
        /// <summary>
        /// Four processors, each also linked to UsuarioConvenio.
        /// </summary>
        [Description("Senha Convênio")]
        [DefaultValue("txtSenhaConvenio")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Serpro)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
        SenhaConvenio = 8,
        /// <summary>
        /// Linked to four processors; the label carries the Remessa suffix that the key lacks.
        /// </summary>
        [Description("Código Extra - Remessa")]
        [DefaultValue("txtCodigoExtra")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.RF1Consig)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
        CodigoExtra = 9,
        /// <summary>
        /// Linked to NaoDefinido as well as ConsigFacil and Consignet, so a processor left
        /// undefined still gets this field.
        /// </summary>
        [Description("Parâmetro Extra")]
        [DefaultValue("txtParamExtra")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.NaoDefinido)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
        ParamExtra = 10,
        /// <summary>
        /// Only NaoDefinido is linked, so no named processor includes this member in its set.
        /// </summary>
        [Description("Valor extra")]
        [DefaultValue("txtValorExtra")]
        [ProcessadoraMargemVinculada(ProcessadoraMargem.NaoDefinido)]
        ValorExtra = 11,
        /// <summary>
        /// All has no processor link and an empty key, and 99 sits apart from the 0 to 11 range.
        /// Nuclea, Arquivo, DataPrev, Smartconsig, ConsigAmprev, ConsigWeb, BMS, LineConsigit,
        /// EasyConsig and BancoGenial appear on no member, so their sets are empty.
        /// </summary>
        [Description("Todos")]
        [DefaultValue("")]
        All = 99
    }
}
