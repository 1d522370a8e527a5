/*
 * Defines the set of payroll-deduction layouts the program can work with, one enum member per
 * employer, public body or channel. Each member carries up to three pieces of metadata: a
 * human-readable label in DescriptionAttribute, a short uppercase identifier string in
 * DefaultValueAttribute, and, for many members, a link to a ProcessadoraMargem member through
 * ProcessadoraMargemVinculadaAttribute. Attributes are only metadata, so they take effect only
 * when other code reads them through reflection; the enum itself holds nothing but the integer
 * values. Several members can point to the same ProcessadoraMargem member, so the link runs
 * many-to-one from layout to processor.
 */
using IXTEREN.Padrao.Atributos;
using System;
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
	/// <summary>
	/// Every member has an explicit integer, so each value stays the same whatever order entries
	/// are listed in. Inserting a member in the middle renumbers nothing, but reusing an existing
	/// number would make two names share one value. The underlying type is the default int. Labels
	/// and codes are separate from the names, so renaming a member leaves its Description and
	/// DefaultValue strings as they are. Changing a number changes what any stored or transmitted
	/// integer means. Changing a code string likewise breaks any match made against the old text.
	/// </summary>
	public enum LayoutConsignacao
	{
		/// <summary>
		/// Value 0 is what an unassigned or default-initialised LayoutConsignacao field holds, so
		/// any variable never set explicitly reads as Padrao. This member has no
		/// ProcessadoraMargemVinculada attribute, so a reflection lookup for that attribute on it
		/// finds none.
		/// </summary>
		[Description("Padrão")]
		[DefaultValue("PADR")]
		Padrao = 0,
		/// <summary>
		/// Many of the lower-numbered members, such as 1, 2 and 5 through 10, carry only a label
		/// and a code and no ProcessadoraMargemVinculada attribute. Code that resolves a processor
		/// from a layout must therefore handle the case where the attribute is absent.
		/// </summary>
		[Description("Gov Bahia SAEB")]
		[DefaultValue("GOVBASAEB")]
		Governo_Bahia_SAEB = 1,
		[Description("Gov Bahia SUPREV")]
		[DefaultValue("GOVBASUPR")]
		Governo_Bahia_SUPREV = 2,
		/// <summary>
		/// First member linked to a processor. Goiás appears three times: here as 3 with code
		/// GOVGO, as 88 with GOVGO2 linked to Arquivo, and as 134 with GOVGO3. Each has its own
		/// processor link. A label that starts with "Gov Goiás" is therefore not enough to pick
		/// one; the number or the code decides.
		/// </summary>
		[Description("Gov Goiás")]
		[DefaultValue("GOVGO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
		Governo_Goias = 3,
		[Description("Gov Maranhão")]
		[DefaultValue("GOVMA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Governo_Maranhao = 4,
		[Description("Pref Maceio - AL")]
		[DefaultValue("PREFMACEIO")]
		Prefeitura_Maceio = 5,
		/// <summary>
		/// Distinct from member 7 and from member 67 (code SAAE), although the labels overlap. Each
		/// has its own number and code, and none of the three carries a processor link.
		/// </summary>
		[Description("Pref Gov Valadares SAAE")]
		[DefaultValue("GOVVALSAAE")]
		Governador_Valadares_SAAE = 6,
		[Description("Pref Governador Valadares")]
		[DefaultValue("PREFGOVVAL")]
		Prefeitura_Governador_Valadares = 7,
		[Description("Defensoria Publica Maranhão")]
		[DefaultValue("DEFPUBMAR")]
		Defensoria_Publica_Maranhao = 8,
		[Description("Pref Paranavaí")]
		[DefaultValue("PREFPRVAI")]
		Prefeitura_Paranavai = 9,
		[Description("Pref Pelotas - RS")]
		[DefaultValue("PREFPELOT")]
		Prefeitura_Pelotas = 10,
		[Description("Pref Boa Vista - RR")]
		[DefaultValue("PREFBOAVIS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.RF1Consig)]
		Prefeitura_BoaVista = 11,
		[Description("Gov Paraíba")]
		[DefaultValue("GOVPB")]
		Governo_Paraiba = 12,
		[Description("Pref Manaus - AM")]
		[DefaultValue("PREFMANAUS")]
		Prefeitura_Manaus = 13,
		[Description("Pref João Pessoa - PB")]
		[DefaultValue("PREFJPESS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_JoaoPessoa = 14,
		[Description("Pref Guarujá - SP")]
		[DefaultValue("PREFGUARUJ")]
		Prefeitura_Guaruja = 15,
		[Description("Aeronáutica")]
		[DefaultValue("AERONAUTIC")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Aeronautica = 16,
		[Description("Pref Uberaba - MG")]
		[DefaultValue("PREFUBERAB")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Codiub)]
		Prefeitura_Uberaba = 17,
		[Description("Gov Amazonas")]
		[DefaultValue("GOVAM")]
		Governo_Amazonas = 18,
		[Description("Pref Manacapuru - AM")]
		[DefaultValue("PREFMANAC")]
		Prefeitura_Manacapuru = 19,
		[Description("Marinha")]
		[DefaultValue("MARINHA")]
		Marinha = 20,
		/// <summary>
		/// First of several SIAPE entries: 21, 37, 105, 110, 135, 151 and 156. Each has its own
		/// code and, where present, its own processor link. 21 and 37 have no link, while 151 and
		/// 156 link to Externa. Choosing among them by label text alone would be ambiguous.
		/// </summary>
		[Description("SIAPE - BPO")]
		[DefaultValue("SIAPEBPO")]
		Siape_BPO = 21,
		[Description("TJ Bahia")]
		[DefaultValue("TJBAHIA")]
		TJ_Bahia = 22,
		[Description("Gov Paraná")]
		[DefaultValue("GOVPR")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Governo_Parana = 23,
		[Description("Gov Santa Catarina")]
		[DefaultValue("GOVSC")]
		Governo_SantaCatarina = 24,
		[Description("Exercito - BPO")]
		[DefaultValue("EXERCBPO")]
		Exercito_BPO = 25,
		[Description("Gov Mato Grosso do Sul")]
		[DefaultValue("GOVMS")]
		Governo_MatoGrossoDoSul = 26,
		[Description("Pref Campo Grande - MS")]
		[DefaultValue("PREFCAMPOGRD")]
		Prefeitura_CampoGrande = 27,
		[Description("Pref Campinas - SP")]
		[DefaultValue("PREFCAMPI")]
		Prefeitura_Campinas = 28,
		[Description("CAMPREV")]
		[DefaultValue("CAMPREV")]
		CAMPREV = 29,
		[Description("Gov Mato Grosso - MT")]
		[DefaultValue("GOVMT")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Nuclea)]
		Governo_MatoGrosso = 30,
		[Description("UNICAMP")]
		[DefaultValue("UNICAMP")]
		Unicamp = 31,
		[Description("Pref São Paulo - SP")]
		[DefaultValue("PREFSP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Nuclea)]
		Prefeitura_SaoPaulo = 32,
		[Description("SEFAZ - São Paulo - SP")]
		[DefaultValue("SEFAZSP")]
		SEFAZ_SaoPaulo = 33,
		[Description("TJ - São Paulo - SP")]
		[DefaultValue("TJSP")]
		TJ_SaoPaulo = 34,
		[Description("Gov Minas Gerais")]
		[DefaultValue("GOVMG")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigWeb)]
		Governo_Minas_Gerais = 35,
		[Description("Exército - SAA")]
		[DefaultValue("EXER")]
		Exercito_SAA = 36,
		[Description("SIAPE - SAA")]
		[DefaultValue("SIAP")]
		Siape_SAA = 37,
		/// <summary>
		/// FGTS here has no processor link. The FGTS entries at 152 and 154 are separate members
		/// linked to Externa, each with a different code.
		/// </summary>
		[Description("FGTS")]
		[DefaultValue("FGTS")]
		FGTS = 38,
		[Description("MG - Corpo de Bombeiros")]
		[DefaultValue("CBMMG")]
		CorpoBombeiros_Militar_MG = 39,
		[Description("MG - Polícia Militar")]
		[DefaultValue("PMMG")]
		Policia_Militar_MG = 40,
		[Description("MG - Inst Prev Servidores")]
		[DefaultValue("IPSMG")]
		Instituto_Previdencia_Servidores_MG = 41,
		[Description("MG - Defensoria Publica")]
		[DefaultValue("DPMG")]
		Defensoria_Publica_MG = 42,
		[Description("MG - Inst Prev Militares")]
		[DefaultValue("IPMMG")]
		Instituto_Previdencia_Militares_MG = 43,
		[Description("IMPCG")]
		[DefaultValue("IMPCG")]
		IMPCG = 44,
		[Description("SPPREV")]
		[DefaultValue("SPPREV")]
		SPPREV = 45,
		[Description("IPREM")]
		[DefaultValue("IPREM")]
		IPREM = 46,
		[Description("Pref Apresentação")]
		[DefaultValue("PREFAPRESENT")]
		Prefeitura_Apresentacao = 47,
		[Description("PMSP")]
		[DefaultValue("PMSP")]
		PMSP = 48,
		[Description("PMESP")]
		[DefaultValue("PMESP")]
		PMESP = 49,
		[Description("Metro - SP")]
		[DefaultValue("METROSP")]
		Metro_SaoPaulo = 50,
		[Description("ITAMBE")]
		[DefaultValue("ITAMBE")]
		ITAMBE = 51,
		[Description("Gov Pernambuco")]
		[DefaultValue("GOPE")]
		Governo_Pernambuco = 52,
		[Description("Pref Duque de Caxias - RJ")]
		[DefaultValue("PREFDUQCAXIAS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
		Prefeitura_DuqueCaxias = 53,
		[Description("Pref Barra Mansa - RJ")]
		[DefaultValue("PREFBARRAMANSA")]
		Prefeitura_BarraMansa = 54,
		[Description("Pref Guarulhos - SP")]
		[DefaultValue("PREFGUARULHOS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Dofer)]
		Prefeitura_Guarulhos = 55,
		/// <summary>
		/// Tocantins has two members, 56 and 57. The second code, GOVTO_PROGRESS, extends the first
		/// with an underscore suffix, so a prefix match on GOVTO would hit both; an exact
		/// comparison tells them apart.
		/// </summary>
		[Description("Gov Tocantins")]
		[DefaultValue("GOVTO")]
		Governo_Tocantins = 56,
		[Description("Gov Tocantins - Progressão")]
		[DefaultValue("GOVTO_PROGRESS")]
		Governo_Tocantins_Progressao = 57,
		[Description("Pref Palmas - TO")]
		[DefaultValue("PREFPALMAS")]
		Prefeitura_Palmas = 58,
		[Description("SEFAZ - Comissionados - São Paulo - SP")]
		[DefaultValue("SEFAZCMSP")]
		SEFAZ_Comissionados_SaoPaulo = 59,
		[Description("Duque de Caxias - Inst Prev")]
		[DefaultValue("IPMDC")]
		Instituto_Previdencia_DuqueCaxias = 60,
		[Description("Barra Mansa - Inst Prev")]
		[DefaultValue("IPMBM")]
		Instituto_Previdencia_Barra_Mansa = 61,
		[Description("Gov Rio Grande do Norte")]
		[DefaultValue("GOVRN")]
		Governo_RioGrandeDoNorte = 62,
		[Description("Assembleia Legislativa do Maranhão - ALEMA")]
		[DefaultValue("ALEMA")]
		Assembleia_Legislativa_do_Maranhao_ALEMA = 63,
		[Description("Pref Cuiabá - MT")]
		[DefaultValue("PREFCUIABA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Cuiaba = 64,
		[Description("Cuiabá Previdência")]
		[DefaultValue("CUIABAPREV")]
		Cuiaba_Previdencia = 65,
		[Description("Pref Sorocaba - SP")]
		[DefaultValue("PREFSOROCABA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
		Prefeitura_Sorocaba = 66,
		[Description("SAAE")]
		[DefaultValue("SAAE")]
		SAAE = 67,
		/// <summary>
		/// INSS here has no processor link, while member 157 is a separate INSS entry linked to
		/// Externa.
		/// </summary>
		[Description("INSS")]
		[DefaultValue("INSS")]
		INSS = 68,
		/// <summary>
		/// First member linked to ProcessadoraMargem.Arquivo. Members 70, 75, 79, 80, 81, 84, 88
		/// and 133 share the same link, so a query by processor returns a group rather than a
		/// single layout.
		/// </summary>
		[Description("Pref Juriti - PA")]
		[DefaultValue("PREFJURITI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Prefeitura_Juriti = 69,
		[Description("Pref Cajamar - SP")]
		[DefaultValue("PREFCAJAMAR")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Prefeitura_Cajamar = 70,
		[Description("Pref Teresina - PI")]
		[DefaultValue("PREFTERESINA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Teresina = 71,
		[Description("Gov São Paulo")]
		[DefaultValue("GOVSP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Nuclea)]
		Governo_SaoPaulo = 72,
		[Description("Pref Curitiba - PR")]
		[DefaultValue("PREFCURITIBA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Curitiba = 73,
		[Description("Pref Ceará Mirim - RN")]
		[DefaultValue("PREFCEARAMIRIM")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_CearaMirim = 74,
		[Description("Pref Portel - PA")]
		[DefaultValue("PREFPORTEL")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Prefeitura_Portel = 75,
		[Description("Pref Campos dos Goytacazes - RJ")]
		[DefaultValue("PREFGOYTACAZES")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
		Prefeitura_CamposGoytacazes = 76,
		[Description("Pref Caxias - MA")]
		[DefaultValue("PREFCAXIAS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Caxias = 77,
		[Description("Pref Foz do Iguaçu - PR")]
		[DefaultValue("PREFFOZIGUACU")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Foz_Iguacu = 78,
		[Description("Pref Louveira - SP")]
		[DefaultValue("PREFLOUVEIRA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Prefeitura_Louveira = 79,
		[Description("Pref Óbidos - PA")]
		[DefaultValue("PREFOBIDOS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Prefeitura_Obidos = 80,
		[Description("Pref Abaetetuba - PA")]
		[DefaultValue("PREFABAETETUBA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Prefeitura_Abaetetuba = 81,
		[Description("Pref Belo Horizonte - MG")]
		[DefaultValue("PREFBELOHORIZ")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_BeloHorizonte = 82,
		[Description("Pref Cabo Frio - RJ")]
		[DefaultValue("PREFCABOFRIO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
		Prefeitura_CaboFrio = 83,
		[Description("Pref Itapecerica da Serra - SP")]
		[DefaultValue("PREFITAPECSERRA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Prefeitura_ItapecericaDaSerra = 84,
		[Description("Pref Arapongas - PR")]
		[DefaultValue("PREFARAPONGAS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_Arapongas = 85,
		[Description("Pref Rio de Janeiro - RJ")]
		[DefaultValue("PREFRIOJANEIRO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
		Prefeitura_RioDeJaneiro = 86,
		[Description("Pref Balneário Camboriú - SC")]
		[DefaultValue("PREFBALCAMBORIU")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_BalnearioCamboriu = 87,
		/// <summary>
		/// Second Goiás entry; its label adds a suffix and its code appends a digit to GOVGO, while
		/// its processor link differs from member 3's.
		/// </summary>
		[Description("Gov Goiás - Arquivo")]
		[DefaultValue("GOVGO2")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Governo_Goias_Arquivo = 88,
		[Description("Pref Cariacica - ES")]
		[DefaultValue("PREFCARIACICA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Cariacica_ES = 89,
		[Description("Pref Serra - ES")]
		[DefaultValue("PREFSERRA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Serra_ES = 90,
		[Description("Pref Cabedelo - PB")]
		[DefaultValue("PREFCABEDELO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Cabedelo_PB = 91,
		[Description("Pref São Bernardo do Campo - SP")]
		[DefaultValue("PREFSBCSP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_SaoBernardoDoCampo_SP = 92,
		[Description("Tribunal Regional do Trabalho - TRT")]
		[DefaultValue("TRT")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Tribunal_Regional_Do_Trabalho = 93,
		[Description("Pref Nova Lima - MG")]
		[DefaultValue("PREFNOVALIMA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_NovaLima_MG = 94,
		[Description("Gov Espírito Santo")]
		[DefaultValue("GOVES")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Governo_Espirito_Santo = 95,
		[Description("Pref Hortolândia - SP")]
		[DefaultValue("PREFHORTOLANDIA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Hortolandia_SP = 96,
		[Description("Pref Campina Grande do Sul - PR")]
		[DefaultValue("PREFCAMPGRASUL")]
		Prefeitura_CampinaGrandeSul_PR = 97,
		[Description("Pref Porto Velho - RO")]
		[DefaultValue("PREFPORTOVELHO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_PortoVelho_RO = 98,
		[Description("Pref Piauí - PI")]
		[DefaultValue("PREFPIAUIPI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Piaui_PI = 99,
		[Description("Pref Mauá - SP")]
		[DefaultValue("PREFMAUA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Maua_SP = 100,
		[Description("Pref Linhares - ES")]
		[DefaultValue("PREFLINHARES")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Linhares_ES = 101,
		/// <summary>
		/// This member links to a ProcessadoraMargem member of the same name. The layout name and
		/// the processor name are still two separate enum types and convert only through the
		/// attribute.
		/// </summary>
		[Description("BankTools")]
		[DefaultValue("BANKTOOLS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.BankTools)]
		BankTools = 102,
		[Description("Gov Alagoas")]
		[DefaultValue("GOVAL")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
		Governo_Alagoas = 103,
		[Description("Pref Recife - PE")]
		[DefaultValue("PREFRECIFE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Recife = 104,
		[Description("Siape")]
		[DefaultValue("SIAPE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Serpro)]
		Siape = 105,
		[Description("Comlurb Pref Rio de Janeiro - RJ")]
		[DefaultValue("COMLURB_PREFRIO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
		Comlurb_Prefeitura_Rio_de_Janeiro = 106,
		[Description("Pref Ipatinga - MG")]
		[DefaultValue("PREFIPATINGA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Ipatinga_MG = 107,
		[Description("Pref Rio Branco - AC")]
		[DefaultValue("PREFRIOBRANCO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
		Prefeitura_RioBranco_AC = 108,
		[Description("Pref Santos - SP")]
		[DefaultValue("PREFSANTOS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.SafeConsig)]
		Prefeitura_Santos_SP = 109,
		/// <summary>
		/// This code contains spaces and a hyphen, unlike the compact uppercase codes around it.
		/// Any comparison or storage of the code has to keep the exact characters, including the
		/// spaces.
		/// </summary>
		[Description("Siape - PEAK")]
		[DefaultValue("SIAPE - PEAK")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.PeakSerpro)]
		Siape_Peak = 110,
		[Description("Digimais")]
		[DefaultValue("DIGIMAIS")]
		Digimais = 111,
		[Description("Gov Distrito Federal")]
		[DefaultValue("GOVDF")]
		Governo_DistritoFederal_DF = 112,
		[Description("Gov Pará")]
		[DefaultValue("GOVPA")]
		Governo_Para = 113,
		[Description("Pref Caldas Novas - GO")]
		[DefaultValue("PREFCALDASNOVAS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
		Prefeitura_CaldasNovas = 114,
		[Description("Pref Caruaru - PE")]
		[DefaultValue("PREFCARUARU")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigUP)]
		Prefeitura_Caruaru_PE = 115,
		[Description("Pref de Ribeirão das Neves - MG")]
		[DefaultValue("PREFRIBEIRAONEVES")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Ribeirao_das_Neves_MG = 116,
		[Description("Pref de Ananindeua - PA")]
		[DefaultValue("PREFANANINDEUA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.RF1Consig)]
		Prefeitura_Ananindeua_PA = 117,
		[Description("Pref de Teresópolis - RJ")]
		[DefaultValue("PREFTERESOPOLISRJ")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.CotarSistemas)]
		Prefeitura_Teresopolis_RJ = 118,
		[Description("Pref de Paracatu - MG")]
		[DefaultValue("PREFPARACATUMG")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
		Prefeitura_Paracatu_MG = 119,
		[Description("Pref de Piracicaba - SP")]
		[DefaultValue("PREFPIRACICABASP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
		Prefeitura_Piracicaba_SP = 120,
		[Description("Pref de São José dos Campos - SP")]
		[DefaultValue("PREFSAOJOSEDOSCAMPOSSP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Smartconsig)]
		Prefeitura_Sao_Jose_Dos_Campos_SP = 121,
		[Description("Pref de São José - SC")]
		[DefaultValue("PREFSAOJOSESC")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
		Prefeitura_Sao_Jose_SC = 122,
		[Description("Pref de Florianópolis - SC")]
		[DefaultValue("PREFFLORIANOPOLISSC")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
		Prefeitura_Florianopolis_SC = 123,
		[Description("São José Previdência")]
		[DefaultValue("SAOJOSEPREV")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
		Sao_Jose_Previdencia = 124,
		/// <summary>
		/// The label "Pref Embu das Artes - SP" is also used by member 162. The two differ in code
		/// (PREFEMBUARTES here, PREFEMBUARTES_SP there) and in number, so only those tell them
		/// apart.
		/// </summary>
		[Description("Pref Embu das Artes - SP")]
		[DefaultValue("PREFEMBUARTES")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Embu_das_Artes = 125,
		[Description("Amapá Previdência")]
		[DefaultValue("AMAPAPREV")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigAmprev)]
		Amapa_Previdencia = 126,
		[Description("Pref Londrina - PR")]
		[DefaultValue("PREFLONDRINA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Londrina_PR = 127,
		[Description("Pref Jaboatão - PE")]
		[DefaultValue("PREFJABOATAOPE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Jaboatao_PE = 128,
		[Description("Pref Navegantes - SC")]
		[DefaultValue("PREFNAVEGANTESSC")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_Navegantes_SC = 129,
		[Description("Gov do Rio de Janeiro - RJ")]
		[DefaultValue("GOVRJ")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Governo_RJ = 130,
		[Description("Pref Vigia de Nazaré - PA")]
		[DefaultValue("PREFVIGIANAZAREPA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.RF1Consig)]
		Prefeitura_Vigia_Nazare_PA = 131,
		[Description("Pref Águas de Lindas - GO")]
		[DefaultValue("PREFAGUASLINDASGO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.InfoConsig)]
		Prefeitura_Aguas_Lindas = 132,
		/// <summary>
		/// Private payroll lending here links to Arquivo. The later private entries 158, 159 and
		/// 161 and the entry at 160 are separate members linked to Externa.
		/// </summary>
		[Description("Consignado privado")]
		[DefaultValue("PRIVADO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Arquivo)]
		Privado = 133,
		[Description("Gov Goiás - BluePay")]
		[DefaultValue("GOVGO3")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
		Governo_Goias_BluePay = 134,
		[Description("Siape - BluePay")]
		[DefaultValue("SIAPEBLUEPAY")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Serpro)]
		Siape_BluePay = 135,
		[Description("Pref Natal - RN")]
		[DefaultValue("PREFNATALRN")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Natal_RN = 136,
		[Description("Pref Sitio de Mato - BA")]
		[DefaultValue("PREFSITIOMATOBA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Sitio_Mato_BA = 137,
		[Description("Pref de Ariquemes - RO")]
		[DefaultValue("PREFARIQUEMESRO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_Ariquemes_RO = 138,
		[Description("Pref de São Luis - MA")]
		[DefaultValue("PREFSAOLUISMA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
		Prefeitura_Sao_Luis_MA = 139,
		[Description("Pref de João Lisboa - MA")]
		[DefaultValue("PREFJOAOLISBOAMA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_Joao_Lisboa_MA = 140,
		[Description("Pref de POÁ - SP")]
		[DefaultValue("PREFPOASP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_POA_SP = 141,
		[Description("Pref de Pradópolis - SP")]
		[DefaultValue("PREFPRADOPOLISSP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_PRADOPOLIS_SP = 142,
		[Description("Pref da Vitoria de Santo Antao - PE")]
		[DefaultValue("PREFVITORIADESANTOANTAOPE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_Vitoria_de_Santo_Antao_PE = 143,
		[Description("Pref Três Rios - RJ")]
		[DefaultValue("PREFTRESRIOSRJ")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Tres_Rios_RJ = 144,
		[Description("Pref Montes Claros - MG")]
		[DefaultValue("PREFMONTESCLAROSMG")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.QuantumWeb)]
		Prefeitura_Montes_Claros_MG = 145,
		[Description("IPrev Santos")]
		[DefaultValue("IPREVSANTOS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
		IPrev_Santos = 146,
		[Description("Pref Itu - SP")]
		[DefaultValue("PREFITUSP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.BMS)]
		Prefeitura_Itu_SP = 147,
		[Description("Pref de Macaé - RJ")]
		[DefaultValue("PREFMACAERJ")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Macae_RJ = 148,
		/// <summary>
		/// Marked with ObsoleteAttribute and given no Description, DefaultValue or
		/// ProcessadoraMargemVinculada. A lookup for any of those three attributes on this member
		/// finds none. Referencing it in code is flagged as obsolete. Value 149 still exists, so an
		/// integer 149 still converts to this member and Enum.IsDefined reports it as defined.
		/// </summary>
		[Obsolete]
		AuxilioBrasil = 149,
		/// <summary>
		/// A fifth Exército-related entry alongside 25, 36, 153 and 155, each with its own code.
		/// </summary>
		[Description("Exército")]
		[DefaultValue("EXERCITO")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Exercito = 150,
		/// <summary>
		/// Members 151 through 161 all link to ProcessadoraMargem.Externa. Their codes follow a
		/// pattern of a base name plus an underscore suffix, as in SIAPE_QI and FGTS_QI. They form
		/// a separate set from the older members for the same base names.
		/// </summary>
		[Description("Siape - QiTech")]
		[DefaultValue("SIAPE_QI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Siape_QiTech = 151,
		[Description("FGTS - QiTech")]
		[DefaultValue("FGTS_QI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		FGTS_QiTech = 152,
		[Description("Exército - QiTech")]
		[DefaultValue("EXERC_QI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Exercito_QiTech = 153,
		[Description("FGTS - J17")]
		[DefaultValue("FGTS_J17")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		FGTS_J17 = 154,
		[Description("Exército - UY3")]
		[DefaultValue("EXERC_UY3")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Exercito_UY3 = 155,
		[Description("Siape - UY3")]
		[DefaultValue("SIAPE_UY3")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Siape_UY3 = 156,
		[Description("INSS - QiTech")]
		[DefaultValue("INSS_QI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		INSS_QiTech = 157,
		[Description("Privado - QiTech")]
		[DefaultValue("PRIVADO_QI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Privado_QiTech = 158,
		[Description("Privado - CellCoin")]
		[DefaultValue("PRIVADO_CELLCOIN")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Privado_CellCoin = 159,
		[Description("Pessoal - CelCoin")]
		[DefaultValue("PESSOAL_CELCOIN")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Pessoal_CelCoin = 160,
		[Description("Privado - J17")]
		[DefaultValue("PRIVADO_J17")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Privado_J17 = 161,
		/// <summary>
		/// The label repeats member 125's exactly; the code adds an _SP suffix to member 125's
		/// code. Both link to the same processor, so number and code are the only distinguishing
		/// data.
		/// </summary>
		[Description("Pref Embu das Artes - SP")]
		[DefaultValue("PREFEMBUARTES_SP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Embu_das_Artes_SP = 162,
		[Description("Pref Primavera do Leste - MT")]
		[DefaultValue("PREFPRIMLESTE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.DigitalConsig)]
		Prefeitura_Primavera_do_Leste_MT = 163,
		[Description("Pref Campo Verde - MT")]
		[DefaultValue("PREFCAMPOVERDE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.DigitalConsig)]
		Prefeitura_Campo_Verde_MT = 164,
		[Description("Pref Várzea Grande - MT")]
		[DefaultValue("PREFVARZEAGRANDE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.DigitalConsig)]
		Prefeitura_Varzea_Grande_MT = 165,
		[Description("Pref de Nova Odessa - SP")]
		[DefaultValue("PREFNVODESSASP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
		Prefeitura_Nova_Odessa_SP = 166,
		[Description("Pref de Pesqueira - PE")]
		[DefaultValue("PREFPESQUEIRAPE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigUP)]
		Prefeitura_Pesqueira_PE = 167,
		[Description("Pref de São Gonçalo - RJ")]
		[DefaultValue("PREFSAOGONCALORJ")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.NeoConsig)]
		Prefeitura_Sao_Goncalo_RJ = 168,
		[Description("Pref de Oeiras - PI")]
		[DefaultValue("PREFOEIRASPI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.LineConsigit)]
		Prefeitura_Oeiras_PI = 169,
		[Description("Pref de Barretos - SP")]
		[DefaultValue("PREFBARRETOSSP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
		Prefeitura_Barretos_SP = 170,
		[Description("Pref de Belo Jardim - PE")]
		[DefaultValue("PREFBELOJARDIMPE")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigUP)]
		Prefeitura_Belo_Jardim_PE = 171,
		[Description("Pref Amarante do Maranhão - MA")]
		[DefaultValue("PREFAMARANTEMA")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_Amarante_Maranhao_MA = 172,
		[Description("Pref Jaraguá do Sul - SC")]
		[DefaultValue("PREFJARAGUASUL")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Consignet)]
		Prefeitura_Jaragua_do_Sul_SC = 173,
		[Description("Pref de Pedro Leopoldo - MG")]
		[DefaultValue("PREFPEDROLEOPMG")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_PedroLeopoldo_MG = 174,
		[Description("Pref de Juiz de Fora - MG")]
		[DefaultValue("PREFJUIZFORAMG")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.QuantumWeb)]
		Prefeitura_JuizDeFora_MG = 175,
		[Description("PREF. de Bragança - SP")]
		[DefaultValue("PREFBRAGANCASP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Braganca_SP = 176,
		[Description("PREF. de Americana - SP")]
		[DefaultValue("PREFAMERICANASP")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Americana_SP = 177,
		[Description("Macapa Previdência")]
		[DefaultValue("MACAPAPREV")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigLog)]
		Macapa_Previdencia = 178,
		[Description("Belo Jardim Previdência")]
		[DefaultValue("BELOJARDIMPREV")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigUP)]
		Belo_Jardim_Previdencia = 179,
		[Description("Pref de Caapiranga - AM")]
		[DefaultValue("PREFCAAPIRANGAAM")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.RF1Consig)]
		Prefeitura_Caapiranga_AM = 180,
		[Description("Pref de Chapeco - SC")]
		[DefaultValue("PREFCHAPECOSC")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.EasyConsig)]
		Prefeitura_Chapeco_SC = 181,
		/// <summary>
		/// Numbering jumps from 181 to 211 here. Values 182 through 210 are defined by no member,
		/// so casting such an integer to LayoutConsignacao yields a value with no name.
		/// Enum.IsDefined returns false for it, ToString returns the digits, and reflection finds
		/// no attributes. A new member should take a number not already used.
		/// </summary>
		[Description("Pref de Ivinhema - MS")]
		[DefaultValue("PREFIVINHEMAMS")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.ConsigFacil)]
		Prefeitura_Ivinhema_MS = 211,
		[Description("BancoGenial")]
		[DefaultValue("BANCOGENIAL")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.BancoGenial)]
		BancoGenial = 212,
		[Description("Pref de Betim - MG")]
		[DefaultValue("PREFBETIMMG")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Zetra)]
		Prefeitura_Betim_MG = 213,
		/// <summary>
		/// Members 214 through 216 link to Externa, like the 151–161 block, and use the same
		/// base-plus-suffix code style.
		/// </summary>
		[Description("Cymerex Contrato - QiTech")]
		[DefaultValue("CYMEREX_QI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		CymerexContratoQiTech = 214,
		[Description("CLT - QiTech")]
		[DefaultValue("CLT_QI")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		QiTech_CLT = 215,
		/// <summary>
		/// Highest value in the enum. The trailing comma after it is allowed by C#, so a new member
		/// can be appended below without editing this line.
		/// </summary>
		[Description("Welravo - UY3")]
		[DefaultValue("WELRAVO_UY3")]
		[ProcessadoraMargemVinculada(ProcessadoraMargem.Externa)]
		Welravo_UY3 = 216,
	}
}
