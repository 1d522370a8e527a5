/*
 * Defines the fixed set of known clients as an enum and keeps one process-wide current client that
 * the rest of the class answers questions about. Each named member carries attributes for a
 * display name, a theme key, its products, its integrations and, for one member, a licence marker.
 * The current client is set either from an enum value or from a licence string: TokenService turns
 * the licence into a client name, and that name is parsed into a member. Is, Any, HasProduct and
 * HasIntegration then compare against or look up that stored member. The static NomeSistema
 * property is a separate hard-coded mapping and does not read the NomeSistema attribute.
 */
using System;
using System.Linq;
using IXTEREN.Clientes.Atributos;
using IXTEREN.Token.Infraestrutura;

namespace IXTEREN.Clientes
{
    /// <summary>
    /// The class has only static members but is not declared static, so `new Sigla()` compiles and
    /// creates an object with no state of its own.
    /// </summary>
    public class Sigla
    {
        /// <summary>
        /// Members take implicit values from 0 upward in declaration order, giving 67 values from
        /// LANLALOR = 0 to CLIENTE11 = 66. Inserting a member anywhere but the end shifts the
        /// integer value of every member after it. Moving LANLALOR away from the top also changes
        /// which client an unset `_cliente` stands for. Theme strings are not unique keys, because
        /// several members share one.
        /// </summary>
        public enum Clientes
        {
            /// <summary>
            /// LANLALOR is value 0. It lists integrations but has no PossuiProdutos attribute at
            /// all, so its product answers depend entirely on how PossuiProduto treats a member
            /// without that attribute.
            /// </summary>
            [NomeSistema("LanlaLor Tecnologia")]
            [Tema("LANLALOR")]
            [PossuiIntegracoes(
                IntegracaoAPI.BigDATA,
                IntegracaoAPI.BMP,
                IntegracaoAPI.Cartos,
                IntegracaoAPI.CDCBank,
                IntegracaoAPI.CERQ,
                IntegracaoAPI.CIP,

                IntegracaoAPI.ClickSign,
                IntegracaoAPI.ConsigFacil,
                IntegracaoAPI.ZetraSoft,
                IntegracaoAPI.D4Sign,
                IntegracaoAPI.Monbank,
                IntegracaoAPI.UY3,
                IntegracaoAPI.Lecca,
                IntegracaoAPI.Peak,
                IntegracaoAPI.Ramam,
                IntegracaoAPI.QiSign,
                IntegracaoAPI.QiTech,
                IntegracaoAPI.LanlaLor,
                IntegracaoAPI.OBMELIO,
                IntegracaoAPI.Cabure,
                IntegracaoAPI.BPO,
                IntegracaoAPI.CaixaFGTS,
                IntegracaoAPI.FuncaoFGTS,
                IntegracaoAPI.HivePlace,
                IntegracaoAPI.KapMug,
                IntegracaoAPI.KDBAPI,
                IntegracaoAPI.Unico,
                IntegracaoAPI.Rbm,
                IntegracaoAPI.Serpro,
                IntegracaoAPI.CCB,
                IntegracaoAPI.Avancard,
                IntegracaoAPI.Santander,
                IntegracaoAPI.PartnerOne,
                IntegracaoAPI.WsLanlaLor,
                IntegracaoAPI.BluePay,
                IntegracaoAPI.NuVidio,
                IntegracaoAPI.ApiAverbacaoIXTEREN,
                IntegracaoAPI.ApiBradesco,
                IntegracaoAPI.ApiCredilink,
                IntegracaoAPI.ApiCellCoin,
                IntegracaoAPI.ApiAsban,
                IntegracaoAPI.ApiBancarizadorIXTEREN,
                IntegracaoAPI.Brarenix,
                IntegracaoAPI.Solvera,
                IntegracaoAPI.HeadInvest,
                IntegracaoAPI.CaixaFGTS 
            )]
            LANLALOR,

            /// <summary>
            /// TALVETEC (value 1) has PossuiIntegracoes with no arguments, which is an explicitly
            /// empty list. Members such as BRIVEREX_FGTS omit the attribute altogether instead.
            /// </summary>
            [NomeSistema("TalveTec")]
            [Tema("TALVETEC")]
            [PossuiProdutos(
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.Contabil,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiBackoffice
            )]
            [PossuiIntegracoes()]
            TALVETEC,

            /// <summary>
            /// MEUWELBELOR (value 2) is one of the two members that the static NomeSistema property
            /// special-cases. For this member it returns "BPO" whatever display name this attribute
            /// holds.
            /// </summary>
            [NomeSistema("Meu WelbeLor")]
            [Tema("MEUWELBELOR")]
            [PossuiProdutos(ProdutoIXTEREN.FrontCartao, ProdutoIXTEREN.BackCartao)]
            [PossuiIntegracoes(
                IntegracaoAPI.BPO,
                IntegracaoAPI.CERQ,
                IntegracaoAPI.Lecca,
                IntegracaoAPI.VortX,
                IntegracaoAPI.Mcc
            )]
            MEUWELBELOR,

            /// <summary>
            /// VALVIVEX (value 3) is the only member marked with PossuiLicenca.
            /// </summary>
            [NomeSistema("ValviVex")]
            [Tema("VALVIVEX")]
            [PossuiProdutos(ProdutoIXTEREN.FrontCartao, ProdutoIXTEREN.BackCartao)]
            [PossuiIntegracoes(
                IntegracaoAPI.BigDATA,
                IntegracaoAPI.ValviVexAPI
            )]
            [PossuiLicenca]
            VALVIVEX,

            /// <summary>
            /// LARCACONSIG (value 4) has the same display name, theme and integration list as
            /// LARCACONSIG_CARTAO. Its products add FrontConsignado and BackConsignado to that
            /// sibling's six.
            /// </summary>
            [NomeSistema("Dalsalia Consig")]
            [Tema("LARCACONSIG")]
            [PossuiIntegracoes(IntegracaoAPI.SafeNota, IntegracaoAPI.ViaCep, IntegracaoAPI.UY3, IntegracaoAPI.QiTech, IntegracaoAPI.D4Sign, IntegracaoAPI.QiSign, IntegracaoAPI.WsLanlaLor)]
            [PossuiProdutos(
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiUy3
            )]
            LARCACONSIG,
            /// <summary>
            /// LARCACONSIG_CARTAO (value 5) matches LARCACONSIG on display name and theme, so only
            /// the member itself and its shorter product list tell the two apart.
            /// </summary>
            [NomeSistema("Dalsalia Consig")]
            [Tema("LARCACONSIG")]
            [PossuiIntegracoes(IntegracaoAPI.SafeNota, IntegracaoAPI.ViaCep, IntegracaoAPI.UY3, IntegracaoAPI.QiTech, IntegracaoAPI.D4Sign, IntegracaoAPI.QiSign, IntegracaoAPI.WsLanlaLor)]
            [PossuiProdutos(
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiUy3
            )]
            LARCACONSIG_CARTAO,

            /// <summary>
            /// BRIVEREX (value 6) shares its theme key with BRIVEREX_FGTS (value 19) but carries
            /// eighteen integrations, while the FGTS sibling has no PossuiIntegracoes attribute.
            /// </summary>
            [NomeSistema("BriveRex - Sistema")]
            [Tema("BRIVEREX")]
            [PossuiIntegracoes(
                IntegracaoAPI.SafeConsig,
                IntegracaoAPI.CIP_Nuclea,
                IntegracaoAPI.ConsigFacil,
                IntegracaoAPI.ZetraSoft,
                IntegracaoAPI.BMP,
                IntegracaoAPI.Cartos,
                IntegracaoAPI.ClickSign,
                IntegracaoAPI.D4Sign,
                IntegracaoAPI.Peak,
                IntegracaoAPI.Unico,
                IntegracaoAPI.UY3,
                IntegracaoAPI.NeoConsig,
                IntegracaoAPI.BigDATA,
                IntegracaoAPI.CIP,
                IntegracaoAPI.Ramam,
                IntegracaoAPI.RmsSys,
                IntegracaoAPI.QiTech,
                IntegracaoAPI.BankTools
            )]
            [PossuiProdutos(
                ProdutoIXTEREN.Comissoes, 
                ProdutoIXTEREN.FrontCartao, 
                ProdutoIXTEREN.BackCartao, 
                ProdutoIXTEREN.FrontFGTS, 
                ProdutoIXTEREN.BackFGTS, 
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.Acesso
            )]
            BRIVEREX,

            /// <summary>
            /// PINE (value 7) passes two strings to NomeSistema. PINE, BRARENIX and BRARENIX_CARTAO
            /// are the only members whose display attribute has more than one entry.
            /// </summary>
            [NomeSistema("Banco Pine - Cartão Consignado", "Banco Pine - Comissões")]
            [Tema("PINE")]
            [PossuiIntegracoes(IntegracaoAPI.AutBank)]
            [PossuiProdutos(ProdutoIXTEREN.Comissoes, ProdutoIXTEREN.FrontCartao, ProdutoIXTEREN.BackCartao, ProdutoIXTEREN.Contabil, ProdutoIXTEREN.ApiRela)]
            PINE,

            /// <summary>
            /// QUATEVIA (value 8) has a member name, a display name and a theme key ("PH") that do
            /// not match one another. Code must read the Tema attribute rather than derive the
            /// theme from the name.
            /// </summary>
            [NomeSistema("PH Negócios - FGTS")]
            [Tema("PH")]
            [PossuiProdutos(ProdutoIXTEREN.BackFGTS, ProdutoIXTEREN.FrontFGTS)]
            [PossuiIntegracoes(IntegracaoAPI.QiTech, IntegracaoAPI.D4Sign)]
            QUATEVIA,

            /// <summary>
            /// BRARENIX (value 9) shares its theme with BRARENIX_CARTAO. It differs in adding FGTS
            /// products and ApiOBMELIO, and in listing the Brarenix, Solvera and HeadInvest
            /// integrations where the card variant lists WsLanlaLor.
            /// </summary>
            [NomeSistema("Brarenix Bank - FGTS", "Brarenix - Comissões")]
            [Tema("BRARENIX")]
            [PossuiProdutos(ProdutoIXTEREN.BackFGTS, ProdutoIXTEREN.BackCartao, ProdutoIXTEREN.FrontFGTS, ProdutoIXTEREN.FrontCartao, ProdutoIXTEREN.Comissoes, ProdutoIXTEREN.Acesso, ProdutoIXTEREN.ApiAcesso, ProdutoIXTEREN.ApiRela, ProdutoIXTEREN.ApiGed, ProdutoIXTEREN.ApiOBMELIO)]
            [PossuiIntegracoes(IntegracaoAPI.Unico, IntegracaoAPI.PartnerOne, IntegracaoAPI.QiTech, IntegracaoAPI.OBMELIO, IntegracaoAPI.D4Sign, IntegracaoAPI.QiSign, IntegracaoAPI.Brarenix, IntegracaoAPI.Solvera, IntegracaoAPI.HeadInvest)]
            BRARENIX,

            /// <summary>
            /// BRARENIX_CARTAO (value 10) is the card-only counterpart of BRARENIX: the same second
            /// display string, and seven of its products.
            /// </summary>
            [NomeSistema("Brarenix Bank - Cartão", "Brarenix - Comissões")]
            [Tema("BRARENIX")]
            [PossuiProdutos(ProdutoIXTEREN.BackCartao, ProdutoIXTEREN.FrontCartao, ProdutoIXTEREN.Comissoes, ProdutoIXTEREN.Acesso, ProdutoIXTEREN.ApiAcesso, ProdutoIXTEREN.ApiRela, ProdutoIXTEREN.ApiGed)]
            [PossuiIntegracoes(IntegracaoAPI.Unico, IntegracaoAPI.PartnerOne, IntegracaoAPI.QiTech, IntegracaoAPI.OBMELIO, IntegracaoAPI.D4Sign, IntegracaoAPI.QiSign, IntegracaoAPI.WsLanlaLor)]
            BRARENIX_CARTAO,

            /// <summary>
            /// TELDALIA (value 11) combines FGTS products with Comissoes and four integrations, in
            /// attribute order opposite to its neighbours. Attribute order has no effect on the
            /// member.
            /// </summary>
            [NomeSistema("TeldaLia - FGTS")]
            [Tema("TELDALIA")]
            [PossuiIntegracoes(IntegracaoAPI.Cabure, IntegracaoAPI.QiTech, IntegracaoAPI.D4Sign, IntegracaoAPI.HivePlace)]
            [PossuiProdutos(ProdutoIXTEREN.BackFGTS, ProdutoIXTEREN.FrontFGTS, ProdutoIXTEREN.Comissoes)]
            TELDALIA,

            /// <summary>
            /// TALROFEN (value 12) uses theme key "FENDENO", unrelated to its member name. Its
            /// integration list names NeoConsig twice.
            /// </summary>
            [NomeSistema("fendeno")]
            [Tema("FENDENO")]
            [PossuiIntegracoes(
                IntegracaoAPI.BMP,
                IntegracaoAPI.D4Sign,
                IntegracaoAPI.Monbank,
                IntegracaoAPI.NeoConsig, 
                IntegracaoAPI.CIP, 
                IntegracaoAPI.ConsigFacil, 
                IntegracaoAPI.NeoConsig,
                IntegracaoAPI.ZetraSoft,
                IntegracaoAPI.Serpro,
                IntegracaoAPI.Unico,
                IntegracaoAPI.Rbm,
                IntegracaoAPI.ApiFENDENO
                )]
            [PossuiProdutos(ProdutoIXTEREN.BackCartao, ProdutoIXTEREN.FrontCartao, ProdutoIXTEREN.Comissoes)]
            TALROFEN,

            /// <summary>
            /// UP_IXRAREX (value 13) uses the same theme key as IXRAREX (value 21), so a theme
            /// alone cannot tell which of the two is active.
            /// </summary>
            [NomeSistema("LanviTor Benefícios")]
            [Tema("IXRAREX")]
            [PossuiIntegracoes(
                IntegracaoAPI.Unico,
                IntegracaoAPI.ApiAverbacaoIXTEREN,
                IntegracaoAPI.ApiBancarizadorIXTEREN
                )]
            [PossuiProdutos(ProdutoIXTEREN.Acesso, ProdutoIXTEREN.ApiAcesso, ProdutoIXTEREN.ApiBackoffice, ProdutoIXTEREN.BackCartao, ProdutoIXTEREN.FrontCartao, ProdutoIXTEREN.Comissoes)]
            UP_IXRAREX,

            /// <summary>
            /// DORVAVIK (value 14) enables a single product, FrontConsignado, with two
            /// integrations.
            /// </summary>
            [NomeSistema("DORVAVIK")]
            [Tema("DORVAVIK")]
            [PossuiProdutos(
                ProdutoIXTEREN.FrontConsignado
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.D4Sign,
                IntegracaoAPI.Unico
            )]
            DORVAVIK,

            /// <summary>
            /// BELVIREL (value 15) has only a display name and an empty PossuiProdutos. It has no
            /// Tema and no PossuiIntegracoes, and the static NomeSistema property returns "Back3"
            /// for it.
            /// </summary>
            [NomeSistema("BelviRel")]
            [PossuiProdutos()]
            BELVIREL,

            /// <summary>
            /// OBMELIO_FGTS (value 16) is the first of three members sharing theme "OBMELIO"; each
            /// variant swaps in FGTS, consignado or card products.
            /// </summary>
            [NomeSistema("OBMELIO - FGTS")]
            [Tema("OBMELIO")]
            [PossuiProdutos(
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.BackFGTS,
                ProdutoIXTEREN.FrontFGTS,
                ProdutoIXTEREN.Contabil,
                ProdutoIXTEREN.ApiOBMELIO,
                ProdutoIXTEREN.ApiBackoffice
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Unico,
                IntegracaoAPI.Rbm,
                IntegracaoAPI.OBMELIO
            )]
            OBMELIO_FGTS,
            
            /// <summary>
            /// OBMELIO_CONSIG (value 17) differs from the FGTS variant in its consignado products
            /// plus ApiRbm, and in adding the Serpro and WsLanlaLor integrations.
            /// </summary>
            [NomeSistema("OBMELIO - Consignado")]
            [Tema("OBMELIO")]
            [PossuiProdutos(
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.Contabil,
                ProdutoIXTEREN.ApiRbm,
                ProdutoIXTEREN.ApiOBMELIO,
                ProdutoIXTEREN.ApiBackoffice
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Unico,
                IntegracaoAPI.Rbm,
                IntegracaoAPI.OBMELIO,
                IntegracaoAPI.Serpro,
                IntegracaoAPI.WsLanlaLor
            )]
            OBMELIO_CONSIG,
            
            /// <summary>
            /// OBMELIO_CARTAO (value 18) is the only member listing ProdutoIXTEREN.ApiDock and
            /// IntegracaoAPI.Dock.
            /// </summary>
            [NomeSistema("OBMELIO - Cartão")]
            [Tema("OBMELIO")]
            [PossuiProdutos(
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Contabil,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiRbm,
                ProdutoIXTEREN.ApiDock,
                ProdutoIXTEREN.ApiOBMELIO,
                ProdutoIXTEREN.ApiBackoffice
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Unico,
                IntegracaoAPI.Rbm,
                IntegracaoAPI.Serpro,
                IntegracaoAPI.Dock,
                IntegracaoAPI.OBMELIO,
                IntegracaoAPI.WsLanlaLor
            )]
            OBMELIO_CARTAO,

            /// <summary>
            /// BRIVEREX_FGTS (value 19) declares products but no PossuiIntegracoes attribute,
            /// unlike the explicitly empty lists on TALVETEC, MITETIA and YARDS.
            /// </summary>
            [NomeSistema("BriveRex - FGTS")]
            [Tema("BRIVEREX")]
            [PossuiProdutos(ProdutoIXTEREN.BackFGTS, ProdutoIXTEREN.FrontFGTS, ProdutoIXTEREN.Acesso)]
            BRIVEREX_FGTS,

            /// <summary>
            /// FGTS_EXPRESS (value 20) keeps the underscore in its theme key, matching the member
            /// name exactly.
            /// </summary>
            [NomeSistema("FGTS EXPRESS")]
            [Tema("FGTS_EXPRESS")]
            [PossuiProdutos(ProdutoIXTEREN.BackFGTS, ProdutoIXTEREN.FrontFGTS, ProdutoIXTEREN.Comissoes, ProdutoIXTEREN.ApiRela)]
            [PossuiIntegracoes(IntegracaoAPI.QiTech, IntegracaoAPI.Unico, IntegracaoAPI.PartnerOne, IntegracaoAPI.D4Sign, IntegracaoAPI.OBMELIO)]
            FGTS_EXPRESS,

            /// <summary>
            /// IXRAREX (value 21) enables consignado products with Unico as its only integration.
            /// </summary>
            [NomeSistema("IXRAREX")]
            [Tema("IXRAREX")]
            [PossuiProdutos(ProdutoIXTEREN.FrontConsignado, ProdutoIXTEREN.BackConsignado)]
            [PossuiIntegracoes(IntegracaoAPI.Unico)]
            IXRAREX,

            /// <summary>
            /// BELTANO (value 22) is the first of four members with theme "BELTANO". This one mixes
            /// card and FGTS products, and its integration list names Peak twice.
            /// </summary>
            [NomeSistema("BeltaNo Card")]
            [Tema("BELTANO")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.BackFGTS, 
                ProdutoIXTEREN.FrontFGTS,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiBluePay,
                ProdutoIXTEREN.ApiAarin,
                ProdutoIXTEREN.ApiNuVidio,
                ProdutoIXTEREN.ApiConsigNet,
                ProdutoIXTEREN.ApiConsigUp,
                ProdutoIXTEREN.ApiConsigLog
            )]
            [PossuiIntegracoes(IntegracaoAPI.Peak, IntegracaoAPI.Unico, IntegracaoAPI.Peak, IntegracaoAPI.BluePay, IntegracaoAPI.Aarin, IntegracaoAPI.NuVidio)]
            BELTANO,

            /// <summary>
            /// BELTANO_FGTS (value 23) adds ApiConsig and ApiAcesso over the FGTS part of BELTANO
            /// and adds QiTech and OBMELIO to the integrations.
            /// </summary>
            [NomeSistema("BeltaNo Card - FGTS")]
            [Tema("BELTANO")]
            [PossuiProdutos(ProdutoIXTEREN.BackFGTS, ProdutoIXTEREN.FrontFGTS, ProdutoIXTEREN.ApiConsig, ProdutoIXTEREN.ApiPeak, ProdutoIXTEREN.ApiAcesso, ProdutoIXTEREN.ApiBluePay, ProdutoIXTEREN.ApiAarin, ProdutoIXTEREN.ApiNuVidio)]
            [PossuiIntegracoes(IntegracaoAPI.Peak, IntegracaoAPI.Unico, IntegracaoAPI.QiTech, IntegracaoAPI.OBMELIO, IntegracaoAPI.BluePay, IntegracaoAPI.Aarin, IntegracaoAPI.NuVidio)]
            BELTANO_FGTS,

            /// <summary>
            /// BELTANO_CARTAO (value 24) is the only BELTANO variant listing ApiBackoffice and
            /// ApiAverbacaoIXTEREN as products.
            /// </summary>
            [NomeSistema("BeltaNo Card - Cartão")]
            [Tema("BELTANO")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.ApiBackoffice,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiBluePay,
                ProdutoIXTEREN.ApiAarin,
                ProdutoIXTEREN.ApiNuVidio,
                ProdutoIXTEREN.ApiAverbacaoIXTEREN
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.CIP_Nuclea,
                IntegracaoAPI.NeoConsig,
                IntegracaoAPI.ZetraSoft,
                IntegracaoAPI.SafeConsig,
                IntegracaoAPI.BankTools,
                IntegracaoAPI.Serpro,
                IntegracaoAPI.ConsigFacil,
                IntegracaoAPI.Peak,
                IntegracaoAPI.Unico,
                IntegracaoAPI.CIP,
                IntegracaoAPI.D4Sign,
                IntegracaoAPI.QiSign,
                IntegracaoAPI.BluePay,
                IntegracaoAPI.NuVidio,
                IntegracaoAPI.Aarin,
                IntegracaoAPI.ApiAverbacaoIXTEREN,
                IntegracaoAPI.WsLanlaLor
            )]
            BELTANO_CARTAO,

            /// <summary>
            /// BELTANO_CONSIG (value 25) has the longest integration list of the BELTANO family,
            /// eighteen entries.
            /// </summary>
            [NomeSistema("BeltaNo Card - Consignado")]
            [Tema("BELTANO")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiBluePay,
                ProdutoIXTEREN.ApiNuVidio,
                ProdutoIXTEREN.ApiAarin,
                ProdutoIXTEREN.ApiConsigNet,
                ProdutoIXTEREN.ApiConsigUp,
                ProdutoIXTEREN.ApiConsigLog
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.CIP_Nuclea,
                IntegracaoAPI.NeoConsig,
                IntegracaoAPI.ZetraSoft,
                IntegracaoAPI.SafeConsig,
                IntegracaoAPI.BankTools,
                IntegracaoAPI.Serpro,
                IntegracaoAPI.ConsigFacil,
                IntegracaoAPI.Peak,
                IntegracaoAPI.Unico,
                IntegracaoAPI.BigDATA,
                IntegracaoAPI.BMP,
                IntegracaoAPI.CIP,
                IntegracaoAPI.ClickSign,
                IntegracaoAPI.D4Sign,
                IntegracaoAPI.QiTech,
                IntegracaoAPI.BluePay,
                IntegracaoAPI.NuVidio,
                IntegracaoAPI.Aarin
            )]
            BELTANO_CONSIG,

            /// <summary>
            /// MITETIA (value 26) declares PossuiIntegracoes with no arguments, so it explicitly
            /// has no integrations.
            /// </summary>
            [NomeSistema("MiteTia - Consignado")]
            [Tema("MITETIA")]
            [PossuiProdutos(ProdutoIXTEREN.FrontConsignado, ProdutoIXTEREN.BackConsignado)]
            [PossuiIntegracoes()]
            MITETIA,

            /// <summary>
            /// RENVIDOR (value 27) enables FGTS products with ApiAcesso and three integrations.
            /// </summary>
            [NomeSistema("FGTS - RENVIDOR")]
            [Tema("RENVIDOR")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackFGTS,
                ProdutoIXTEREN.FrontFGTS,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiAcesso
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Unico,
                IntegracaoAPI.QiTech,
                IntegracaoAPI.OBMELIO
            )]
            RENVIDOR,
            
            /// <summary>
            /// ZENRANIX (value 28) combines card and consignado products. ZENRANIX_CARTAO and
            /// ZENRANIX_CONSIG split that set, and all three share theme and integrations. Its
            /// product list names ApiRela twice.
            /// </summary>
            [NomeSistema("BelvaTec")]
            [Tema("ZENRANIX")]
            [PossuiProdutos(
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiHbi,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiRela
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Unico,
                IntegracaoAPI.BMP,
                IntegracaoAPI.Hbi
            )]
            ZENRANIX,

            /// <summary>
            /// ZENRANIX_CARTAO (value 29) drops the consignado products from ZENRANIX and keeps
            /// everything else.
            /// </summary>
            [NomeSistema("BelvaTec - Cartão")]
            [Tema("ZENRANIX")]
            [PossuiProdutos(
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiHbi,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiRela
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Unico,
                IntegracaoAPI.BMP,
                IntegracaoAPI.Hbi
            )]
            ZENRANIX_CARTAO,

            /// <summary>
            /// ZENRANIX_CONSIG (value 30) drops the card products from ZENRANIX; ApiRela appears
            /// once here.
            /// </summary>
            [NomeSistema("BelvaTec - Consignado")]
            [Tema("ZENRANIX")]
            [PossuiProdutos(
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiHbi,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiRela
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Unico,
                IntegracaoAPI.BMP,
                IntegracaoAPI.Hbi
            )]
            ZENRANIX_CONSIG,

            /// <summary>
            /// ZALVOTIX (value 31) shares its theme with ZALVOTIX_FGTS, whose lists add ZetraSoft
            /// and Contabil to these.
            /// </summary>
            [NomeSistema("Banco Digi+")]
            [Tema("ZALVOTIX")]
            [PossuiIntegracoes(
                IntegracaoAPI.CaixaFGTS,
                IntegracaoAPI.Unico,
                IntegracaoAPI.QiTech,
                IntegracaoAPI.Neurotech)]
            [PossuiProdutos(
                ProdutoIXTEREN.BackFGTS,
                ProdutoIXTEREN.FrontFGTS,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiCaixaFGTS,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.ApiNeurotech)]
            ZALVOTIX,

            /// <summary>
            /// ZALVOTIX_FGTS (value 32) differs from ZALVOTIX only by the ZetraSoft integration and
            /// the Contabil product.
            /// </summary>
            [NomeSistema("Banco Digi+ - FGTS")]
            [Tema("ZALVOTIX")]
            [PossuiIntegracoes(
                IntegracaoAPI.CaixaFGTS,
                IntegracaoAPI.Unico,
                IntegracaoAPI.QiTech,
                IntegracaoAPI.Neurotech,
                IntegracaoAPI.ZetraSoft)]
            [PossuiProdutos(
                ProdutoIXTEREN.BackFGTS,
                ProdutoIXTEREN.FrontFGTS,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiCaixaFGTS,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.Contabil,
                ProdutoIXTEREN.ApiNeurotech)]
            ZALVOTIX_FGTS,

            /// <summary>
            /// GALROMEX (value 33) enables all three product lines at once. Values 34 to 36 each
            /// keep one line under the same theme.
            /// </summary>
            [NomeSistema("GalroMex")]
            [Tema("GALROMEX")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackFGTS, 
                ProdutoIXTEREN.FrontFGTS, 
                ProdutoIXTEREN.BackCartao, 
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.Comissoes
            )]
            [PossuiIntegracoes(IntegracaoAPI.Unico,IntegracaoAPI.BMP)]
            GALROMEX,

            /// <summary>
            /// GALROMEX_CARTAO (value 34) keeps the card products and Comissoes with the same two
            /// integrations as GALROMEX.
            /// </summary>
            [NomeSistema("GalroMex - Cartao")]
            [Tema("GALROMEX")]
            [PossuiProdutos(ProdutoIXTEREN.BackCartao, ProdutoIXTEREN.FrontCartao, ProdutoIXTEREN.Comissoes)]
            [PossuiIntegracoes(IntegracaoAPI.Unico,IntegracaoAPI.BMP)]
            GALROMEX_CARTAO,

            /// <summary>
            /// GALROMEX_FGTS (value 35) is the only GALROMEX variant adding ApiConsig and the
            /// OBMELIO integration.
            /// </summary>
            [NomeSistema("GalroMex - FGTS")]
            [Tema("GALROMEX")]
            [PossuiProdutos(ProdutoIXTEREN.BackFGTS, ProdutoIXTEREN.FrontFGTS, ProdutoIXTEREN.Comissoes, ProdutoIXTEREN.ApiConsig)]
            [PossuiIntegracoes(IntegracaoAPI.Unico,IntegracaoAPI.BMP, IntegracaoAPI.OBMELIO)]
            GALROMEX_FGTS,

            /// <summary>
            /// GALROMEX_CONSIG (value 36) keeps only consignado products and Comissoes.
            /// </summary>
            [NomeSistema("GalroMex - Consignado")]
            [Tema("GALROMEX")]
            [PossuiProdutos(ProdutoIXTEREN.BackConsignado, ProdutoIXTEREN.FrontConsignado, ProdutoIXTEREN.Comissoes)]
            [PossuiIntegracoes(IntegracaoAPI.Unico,IntegracaoAPI.BMP)]
            GALROMEX_CONSIG,

            /// <summary>
            /// DALRETIX_CONSIG (value 37) is the first of three members with theme "DALRETIX".
            /// Despite its suffix, it also enables FGTS products.
            /// </summary>
            [NomeSistema("DalreTix - Consignado")]
            [Tema("DALRETIX")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackConsignado, 
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.BackFGTS, 
                ProdutoIXTEREN.FrontFGTS,
                ProdutoIXTEREN.Comissoes, 
                ProdutoIXTEREN.ApiCredilink
            
            )]
            [PossuiIntegracoes(IntegracaoAPI.QiTech, IntegracaoAPI.Unico, IntegracaoAPI.ApiCredilink)]
            DALRETIX_CONSIG,

            /// <summary>
            /// LANRERA_CONSIG (value 38) enables consignado products with access, GED and Rela
            /// APIs.
            /// </summary>
            [NomeSistema("Lanrera - Consignado")]
            [Tema("LANRERA")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackConsignado, 
                ProdutoIXTEREN.FrontConsignado, 
                ProdutoIXTEREN.ApiAcesso, 
                ProdutoIXTEREN.Acesso, 
                ProdutoIXTEREN.ApiGed, 
                ProdutoIXTEREN.ApiRela
            )]
            [PossuiIntegracoes(IntegracaoAPI.QiTech, IntegracaoAPI.Peak, IntegracaoAPI.Unico)]
            LANRERA_CONSIG,

            /// <summary>
            /// VALBENOR_CARTAO (value 39) has a display name unrelated to its member name or theme
            /// key.
            /// </summary>
            [NomeSistema("Fy Digital")]
            [Tema("VALBENOR")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao, 
                ProdutoIXTEREN.FrontCartao, 
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak
            )]
            [PossuiIntegracoes(IntegracaoAPI.Peak, IntegracaoAPI.Unico, IntegracaoAPI.NeoConsig)]
            VALBENOR_CARTAO,

            /// <summary>
            /// SELTAVEL_CARTAO (value 40) lists consignado products alongside card ones despite its
            /// suffix.
            /// </summary>
            [NomeSistema("XN Bank - Cartão")]
            [Tema("SELTAVEL")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao, 
                ProdutoIXTEREN.FrontCartao, 
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontConsignado
            )]
            [PossuiIntegracoes(IntegracaoAPI.Peak, IntegracaoAPI.Unico, IntegracaoAPI.NeoConsig, IntegracaoAPI.WsLanlaLor)]
            SELTAVEL_CARTAO,

            /// <summary>
            /// SELTAVEL_CONSIG (value 41) adds the ApiCellCoin and ApiCabure products, with
            /// matching integrations, over the SELTAVEL card variant.
            /// </summary>
            [NomeSistema("XN Bank - Consig")]
            [Tema("SELTAVEL")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackConsignado, 
                ProdutoIXTEREN.FrontConsignado, 
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiCellCoin,
                ProdutoIXTEREN.ApiCabure
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Peak, 
                IntegracaoAPI.Unico, 
                IntegracaoAPI.NeoConsig,
                IntegracaoAPI.ApiCellCoin,
                IntegracaoAPI.Cabure
            )]
            SELTAVEL_CONSIG,

            /// <summary>
            /// TORVILOR_CONSIG (value 42) declares seventeen products and six integrations.
            /// </summary>
            [NomeSistema("Torvilor")]
            [Tema("TORVILOR")]
            [PossuiProdutos(
                ProdutoIXTEREN.FrontConsignado, 
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiGed, 
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiAverbacaoIXTEREN,
                ProdutoIXTEREN.ApiDigitalConsig,
                ProdutoIXTEREN.ApiAsban,
                ProdutoIXTEREN.ApiDofer,
                ProdutoIXTEREN.ApiConsigNet,
                ProdutoIXTEREN.ApiConsigUp,
                ProdutoIXTEREN.ApiConsigLog
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Peak, 
                IntegracaoAPI.Unico,
                IntegracaoAPI.ApiAverbacaoIXTEREN,
                IntegracaoAPI.DigitalConsig,
                IntegracaoAPI.ApiAsban,
                IntegracaoAPI.ZetraSoft

            )]
            TORVILOR_CONSIG,

            /// <summary>
            /// TORVETOR_CARTAO (value 43) enables card products with Peak and Unico integrations.
            /// </summary>
            [NomeSistema("TorveTor")]
            [Tema("TORVETOR")]
            [PossuiProdutos(
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Peak,
                IntegracaoAPI.Unico
            )]
            TORVETOR_CARTAO,

            /// <summary>
            /// DALRETIX_CARTAO (value 44) has the same display string as DALRETIX (value 45), so
            /// that attribute cannot distinguish them. DALRETIX adds consignado products and
            /// ApiCredilink.
            /// </summary>
            [NomeSistema("DalreTix - Cartão")]
            [Tema("DALRETIX")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Comissoes
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.LanlaLor,
                IntegracaoAPI.Hbi,
                IntegracaoAPI.WsLanlaLor
            )]
            DALRETIX_CARTAO,

            /// <summary>
            /// DALRETIX (value 45) extends DALRETIX_CARTAO with BackConsignado, FrontConsignado and
            /// ApiCredilink on both lists.
            /// </summary>
            [NomeSistema("DalreTix - Cartão")]
            [Tema("DALRETIX")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiCredilink
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.LanlaLor,
                IntegracaoAPI.Hbi,
                IntegracaoAPI.WsLanlaLor,
                IntegracaoAPI.ApiCredilink
            )]
            DALRETIX,

            /// <summary>
            /// QUAVOLOR_CARTAO (value 46) has product and integration lists identical to
            /// SOLRENO_CARTAO; only the member, display name and theme differ.
            /// </summary>
            [NomeSistema("QuavoLor")]
            [Tema("QUAVOLOR")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiAcesso
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Peak,
                IntegracaoAPI.Unico,
                IntegracaoAPI.WsLanlaLor
            )]
            QUAVOLOR_CARTAO,

            /// <summary>
            /// SOLRENO_CARTAO (value 47) mirrors QUAVOLOR_CARTAO, so changing one list usually
            /// means checking the other.
            /// </summary>
            [NomeSistema("SolreNo")]
            [Tema("SOLRENO")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiAcesso
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Peak,
                IntegracaoAPI.Unico,
                IntegracaoAPI.WsLanlaLor
            )]
            SOLRENO_CARTAO,

            /// <summary>
            /// YARDS (value 48) has an explicitly empty integration list and no Comissoes product.
            /// </summary>
            [NomeSistema("Yards")]
            [Tema("YARDS")]
            [PossuiProdutos(
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiAcesso
            )]
            [PossuiIntegracoes()]
            YARDS,

            /// <summary>
            /// ZALRAREL_CARTAO (value 49) matches QUAVOLOR_CARTAO's products but lacks the
            /// WsLanlaLor integration.
            /// </summary>
            [NomeSistema("Zalrarel")]
            [Tema("ZALRAREL")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiPeak,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiAcesso
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Peak,
                IntegracaoAPI.Unico
            )]
            ZALRAREL_CARTAO,

            /// <summary>
            /// FACILITY_CARTAO (value 50) enables four products with Peak and Unico.
            /// </summary>
            [NomeSistema("Facility")]
            [Tema("FACILITY")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiPeak
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.Peak,
                IntegracaoAPI.Unico
            )]
            FACILITY_CARTAO,

            /// <summary>
            /// ZENRERO_CONSIG (value 51) has a display name that matches neither its member name
            /// nor its theme key.
            /// </summary>
            [NomeSistema("Lanlalor")]
            [Tema("ZENRERO")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackConsignado,
                ProdutoIXTEREN.FrontConsignado,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiBradesco,
                ProdutoIXTEREN.ApiCellCoin
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.ApiBradesco,
                IntegracaoAPI.ApiCellCoin,
                IntegracaoAPI.Unico
            )]
            ZENRERO_CONSIG,

            /// <summary>
            /// CALMEDOR_CARTAO (value 52) is the only member listing ProdutoIXTEREN.ApiBMS and
            /// IntegracaoAPI.ApiBMS.
            /// </summary>
            [NomeSistema("CalmeDor")]
            [Tema("CALMEDOR")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.ApiBMS,
                ProdutoIXTEREN.ApiAverbacaoIXTEREN,
                ProdutoIXTEREN.ApiUnico,
                ProdutoIXTEREN.ApiBancarizadorIXTEREN
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.ApiBMS,
                IntegracaoAPI.ApiAverbacaoIXTEREN,
                IntegracaoAPI.ApiBancarizadorIXTEREN,
                IntegracaoAPI.Unico
            )]
            CALMEDOR_CARTAO,

            /// <summary>
            /// QUALELIA_CARTAO (value 53) enables ApiCellCoin and the averbação and bancarizador
            /// APIs, with matching integrations.
            /// </summary>
            [NomeSistema("QualeLia")]
            [Tema("QUALELIA")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiCellCoin,
                ProdutoIXTEREN.ApiAverbacaoIXTEREN,
                ProdutoIXTEREN.ApiUnico,
                ProdutoIXTEREN.ApiBancarizadorIXTEREN
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.ApiCellCoin,
                IntegracaoAPI.ApiAverbacaoIXTEREN,
                IntegracaoAPI.ApiBancarizadorIXTEREN,
                IntegracaoAPI.Unico,
                IntegracaoAPI.WsLanlaLor
            )]
            QUALELIA_CARTAO,

            /// <summary>
            /// J2_CARTAO (value 54) is the last member that carries attributes.
            /// </summary>
            [NomeSistema("J2")]
            [Tema("J2")]
            [PossuiProdutos(
                ProdutoIXTEREN.BackCartao,
                ProdutoIXTEREN.FrontCartao,
                ProdutoIXTEREN.Comissoes,
                ProdutoIXTEREN.Acesso,
                ProdutoIXTEREN.ApiRela,
                ProdutoIXTEREN.ApiGed,
                ProdutoIXTEREN.ApiAcesso,
                ProdutoIXTEREN.ApiUnico
            )]
            [PossuiIntegracoes(
                IntegracaoAPI.WsLanlaLor,
                IntegracaoAPI.ApiAverbacaoIXTEREN,
                IntegracaoAPI.ApiBancarizadorIXTEREN
            )]
            J2_CARTAO,

            /// <summary>
            /// Calsalin (value 55) and every member after it have no attributes at all, and unlike
            /// the rest its name is not upper case.
            /// </summary>
            Calsalin,
            /// <summary>
            /// CLIENTE1 has value 56. Like the other CLIENTE members it has no attributes.
            /// </summary>
            CLIENTE1,
            CLIENTE2,
            /// <summary>
            /// CLIENTE3_1 has value 58. No member named CLIENTE3 exists, so the name "CLIENTE3"
            /// matches nothing in this enum.
            /// </summary>
            CLIENTE3_1,
            CLIENTE4,
            CLIENTE5,
            CLIENTE6,
            CLIENTE7,
            CLIENTE8,
            CLIENTE9,
            CLIENTE10,
            /// <summary>
            /// CLIENTE11 is the last member, at value 66. The trailing comma after it is legal C#.
            /// </summary>
            CLIENTE11,
        }

        /// <summary>
        /// Holds the active client for the whole process. Before any DefineCliente call it holds
        /// the enum default, value 0, which is the first member, LANLALOR. Every reader below
        /// therefore answers for that member until a client is set. Writes are plain static
        /// assignments with no locking, so the last call wins.
        /// </summary>
        private static Clientes _cliente;
        /// <summary>
        /// Read-only view of the current client. Only the two DefineCliente overloads change the
        /// value behind it. Is and Any read through this property, while HasProduct and
        /// HasIntegration read the field directly; both see the same value.
        /// </summary>
        public static Clientes Cliente
        {
            get => _cliente;
        }

        /// <summary>
        /// Stores the given member with no validation. A cast such as `(Clientes)99` is accepted;
        /// afterwards Is and Any return false for every named member, and NomeSistema falls through
        /// to "LanlaLor".
        /// </summary>
        public static void DefineCliente(Clientes cliente)
        {
            _cliente = cliente;
        }

        /// <summary>
        /// Resolves a licence string in two stages, a name extracted from the token and then that
        /// name parsed into a member. Each stage has its own exception type, and the field is
        /// written only after both succeed.
        /// </summary>
        public static void DefineCliente(string licenca)
        {
            // If no client name can be extracted from the licence, this throws ArgumentException
            // tagged with the parameter name "licenca". The current client stays as it was.
            if(!TokenService.TryExtractClientName(licenca, out var client))
                throw new ArgumentException("Impossível encontrar cliente com a licença informada.", nameof(licenca));

            // The extracted name must parse into a member. Otherwise NotImplementedException is
            // thrown with that name in the message, again before `_cliente` is touched.
            if(!client.TryParseCliente(out var myClient))
                throw new NotImplementedException($"Cliente desconhecido {client}");

            // Reached only when both lookups succeeded. The `!` only silences the nullable
            // warning, and `.Value` unwraps the parsed member.
            _cliente = myClient!.Value;
        }

        /// <summary>
        /// A hard-coded system name derived from the current client. It ignores the NomeSistema
        /// attribute, so PINE, for example, yields "LanlaLor".
        /// </summary>
        public static string NomeSistema 
        {
            get 
            {
                // The MEUWELBELOR branch returns "BPO".
                if(Cliente ==  Clientes.MEUWELBELOR)
                    return "BPO";

                // BELVIREL gets "Back3"; the order of these two checks does not matter because
                // they test different members.
                if (Cliente == Clientes.BELVIREL)
                    return "Back3";
                               
                // Every other member, including the unset default and out-of-range casts, ends
                // here.
                return "LanlaLor";
            }
        }

        /// <summary>
        /// A free-standing static integer with a public setter. Nothing in this class reads or
        /// writes it, and it starts at 0 until assigned.
        /// </summary>
        public static Int32 TipoProduto { set; get; }

        /// <summary>
        /// Plain equality test against the current client, for example `Is(Clientes.PINE)` after
        /// `DefineCliente(Clientes.PINE)` returns true.
        /// </summary>
        public static bool Is(Clientes cliente)
        {
            return Cliente == cliente;
        }

        /// <summary>
        /// Marked obsolete, so callers get a compiler warning pointing to Any. The body is
        /// identical to Any.
        /// </summary>
        [Obsolete("Usar Sigla.Any")]
        public static bool Has(params Clientes[] clientes)
        {
            return clientes.Any(c => c == Cliente);
        }

        /// <summary>
        /// Returns true when the current client equals any argument. Repeated arguments change
        /// nothing.
        /// </summary>
        public static bool Any(params Clientes[] clientes)
        {
            // Calling `Any()` with no arguments yields an empty params array and returns false.
            // Passing a null array explicitly makes Enumerable.Any throw ArgumentNullException.
            return clientes.Any(c => c == Cliente);
        }

        /// <summary>
        /// Delegates to the PossuiProduto extension for the current client, so the answer follows
        /// whatever product list that extension associates with the member.
        /// </summary>
        public static bool HasProduct(ProdutoIXTEREN produto) => _cliente.PossuiProduto(produto);

        /// <summary>
        /// Delegates to the PossuiIntegracao extension for the current client, the integration
        /// counterpart of HasProduct.
        /// </summary>
        public static bool HasIntegration(IntegracaoAPI integracao) => _cliente.PossuiIntegracao(integracao);
    }
}
