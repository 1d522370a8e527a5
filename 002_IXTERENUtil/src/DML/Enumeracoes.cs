/*
 * Enumerations shared by the DML layer for calculation rules, systems, operation types, documents,
 * addresses, area codes, states and user states. Many members carry a Description (display text),
 * and some carry a DefaultValue (short code). Both are System.ComponentModel attributes, so they
 * are metadata read by reflection; the enum does not convert to them on its own. There are no
 * methods or state here, so the numbers given to members are what matters, since any int cast to
 * these types maps by them. Where no member is 0, or the 0 member is not the undefined one, a
 * default value lands on a real member or on no name.
 */
using System.ComponentModel;

namespace IXTEREN.Util.DML {
#pragma warning disable CA1712 // Não prefixe enumerações com "Tipos?"
	/// <summary>
	/// DefaultValue holds a two-letter code for each rule and is empty for NaoDefinido; the enum
	/// value itself is only 0, 1 or 2.
	/// </summary>
	public enum TiposRegraCalculo {
		[Description("Não Definido")]
		[DefaultValue("")]
		NaoDefinido = 0,
		[Description("30/30")]
		[DefaultValue("LG")]
		Calc30_30 = 1,
		[Description("30/31")]
		[DefaultValue("NW")]
		Calc30_31 = 2,
	}
	/// <summary>
	/// These are three choices, not a yes/no: the two Nao members differ in where expenses go
	/// (principal or rate), and Sim is 2, so a test like value != 0 also matches Nao_EmbutirNaTaxa.
	/// </summary>
	public enum TiposDespesasNaTaxaJuros {
		[Description("Não - Embutir no Principal")]
		Nao_EmbutirNoPrincipal = 0,
		[Description("Não - Embutir na Taxa")]
		Nao_EmbutirNaTaxa = 1,
		[Description("Sim")]
		Sim = 2,
	}
	/// <summary>
	/// Each system member's DefaultValue holds an application name; NaoDefinido has no
	/// DefaultValue, so anything reading that attribute must handle its absence there.
	/// </summary>
	public enum TiposSistema {
		[Description("Não Definido")]
		NaoDefinido = 0,
		[Description("Consignado")]
		[DefaultValue("AppConsig")]
		EmprestimoConsignado = 1,
		[Description("Cartão")]
		[DefaultValue("AppCartao")]
		CartaoConsignado = 2,
		[Description("Veículos")]
		[DefaultValue("AppVeiculos")]
		FinanciamentoVeiculos = 3,
		[Description("Comissões")]
		[DefaultValue("AppComissoes")]
		Comissoes = 4,
		[Description("BackOffice")]
		[DefaultValue("AppBackOffice")]
		BackOffice = 5,
		[Description("Acesso")]
		[DefaultValue("AppAcesso")]
		Acesso = 6,
		[Description("Contábil")]
		[DefaultValue("AppContabil")]
		Contabil = 7,
		[Description("FGTS")]
		[DefaultValue("AppFgts")]
		FGTS = 8,
	}
	/// <summary>
	/// There are no attributes, so the member names are the only text; TipoNaoIdentificado is the
	/// last member, 4.
	/// </summary>
	public enum TipoPeriodo {
		DU = 0,
		DC = 1,
		VS = 2,
		VB = 3,
		TipoNaoIdentificado = 4,
	}
	/// <summary>
	/// Description, DefaultValue and the member name all hold the same text, so ToString() already
	/// gives "BPOVEIC" for 7 without reading attributes.
	/// </summary>
	public enum EnumAlias {
		[Description("BPOCONSIG")]
		[DefaultValue("BPOCONSIG")]
		BPOCONSIG = 0,
		[Description("BPOBACKEND")]
		[DefaultValue("BPOBACKEND")]
		BPOBACKEND = 1,
		[Description("BPOACESSO")]
		[DefaultValue("BPOACESSO")]
		BPOACESSO = 2,
		[Description("BPOACECARTAO")]
		[DefaultValue("BPOACECARTAO")]
		BPOACECARTAO = 3,
		[Description("BPOACECONSIG")]
		[DefaultValue("BPOACECONSIG")]
		BPOACECONSIG = 4,
		[Description("BPOCARTAO")]
		[DefaultValue("BPOCARTAO")]
		BPOCARTAO = 5,
		[Description("BPOCMSS")]
		[DefaultValue("BPOCMSS")]
		BPOCMSS = 6,
		[Description("BPOVEIC")]
		[DefaultValue("BPOVEIC")]
		BPOVEIC = 7,
		[Description("LANLALOR")]
		[DefaultValue("LANLALOR")]
		LANLALOR = 8,
		[Description("BPOACEVEIC")]
		[DefaultValue("BPOACEVEIC")]
		BPOACEVEIC = 9,
		[Description("BPOCONTABIL")]
		[DefaultValue("BPOCONTABIL")]
		BPOCONTABIL = 10,
		[Description("BPOBACKCONSIG")]
		[DefaultValue("BPOBACKCONSIG")]
		BPOBACKCONSIG = 11,
		[Description("BPOBACKCARTAO")]
		[DefaultValue("BPOBACKCARTAO")]
		BPOBACKCARTAO = 12
	}
	/// <summary>
	/// There is no "none" member: ContaCorrenteInvalida is 0, so a default or unset
	/// ErroAgenciaConta reads as an invalid-account error.
	/// </summary>
	public enum ErroAgenciaConta {
		[Description("Conta Corrente inválida.")]
		ContaCorrenteInvalida = 0,
		[Description("Dígito da conta corrente inválido.")]
		DVContaInvalido = 1,
		[Description("Agência inválida.")]
		AgenciaInvalida = 2,
		[Description("Dígito da agência inválido.")]
		DvAgenciaInvalido = 3,
		[Description("Configurações bancárias inválidas.")]
		ConfigBancariasInvalidas = 4
	}
	public enum TipoAcaoRotina {
		[Description("Não Definido")]
		NaoDefinido = 0,
		[Description("Alterar")]
		Alterar = 1,
		[Description("Incluir")]
		Incluir = 2,
		[Description("Consultar")]
		Consultar = 3,
		[Description("Excluir")]
		Excluir = 4,
		[Description("Relatório")]
		Relatorio = 5
	}
	/// <summary>
	/// Values 0 to 8 have no gaps, and NaoDefinido is 0, so default(TiposTAC) is the not-defined
	/// case.
	/// </summary>
	public enum TiposTAC {
		[Description("Não Definido")]
		NaoDefinido = 0,
		[Description("Percentual")]
		Percentual = 1,
		[Description("Valor")]
		Valor = 2,
		[Description("Por Tabela de Relacionamento")]
		PorTabelaRelacionamento = 3,
		[Description("Digitada no Cadastro")]
		DigitadaNoCadastro = 4,
		[Description("Fator")]
		Fator = 5,
		[Description("Por Tabela de Financiamento")]
		PorTabelaFinanciamento = 6,
		[Description("Faixa de Valores")]
		FaixaValores = 7,
		[Description("Faixa de Valores Simples")]
		FaixaValoresSimples = 8,
	};
	/// <summary>
	/// Members run from 0 to 31 without gaps; an int outside that range still casts to this type
	/// but matches no member and has no Description.
	/// </summary>
	public enum TipoCalculoTabFin {
		[Description("Tipo de cáculo não definido")]
		TipoCalculoNaoDefinido = 0,
		[Description("Parcela no ato")]
		ParcNoAto = 1,
		[Description("Desconto em folha")]
		DescEmFolha = 2,
		[Description("Fator price (aniversário) 30/30")]
		FtrPriceAniv3030 = 3,
		[Description("Fator price diferente para cada parcela")]
		FtrPriceDifCadaParc = 4,
		[Description("Taxa zero(0) sem IOF")]
		TxZeroSemIof = 5,
		[Description("Renegociação")]
		Renegociacao = 6,
		[Description("Desconto em folha - Exercito")]
		DescEmFolhaExercito = 7,
		[Description("Leasing")]
		Leasing = 8,
		[Description("Cálculo do fator no cadastramento")]
		CalcDoFatorNoCad = 9,
		[Description("Taxa variável")]
		TxVar = 10,
		[Description("Juros mais IOC pelo prazo real")]
		JurosMaisIocPrzReal = 11,
		[Description("Taxa para conferência")]
		TxConf = 12,
		[Description("Plano agrupado")]
		PlanoAgrupado = 13,
		[Description("Cálculo do fator no cadastramento 30/31")]
		CalcDoFatorNoCad3031 = 14,
		[Description("Carência base 30")]
		CarBase30 = 15,
		[Description("Carência base 30 - Empregador")]
		CarBase30Empregador = 16,
		[Description("Vendor")]
		Vendor = 17,
		[Description("Simulado com variação de faixas")]
		SimulacaoComVariacaoFx = 18,
		[Description("Carência fixa Taxa fixa")]
		CarFixaTxFixa = 19,
		[Description("Rebate: Taxa Cliente (vs) Taxa Total 30/31")]
		RebateTxCliTxTot3031 = 20,
		[Description("Rebate: Despesa de retenção no ato")]
		RebateDspRetencaoNoAto = 21,
		[Description("Planos Agrupados(Faixa de Retorno na Tabela)")]
		PlanoAgrupadoRetornoNaTabela = 22,
		[Description("Rebate: Despesa de retenção/Retorno (30/30 - Valor Principal)")]
		RebateDspRetencaoRetorno = 23,
		[Description("Cálculo de Parcelas Balão por Valor")]
		ParcelasBalaoPorValor = 24,
		[Description("Principal no Final")]
		PrincipalNoFinal = 25,
		[Description("Principal no Final Fluxo Variável")]
		PrincipalNoFinalVariavel = 26,
		[Description("Leasing Confere Spread")]
		LeasingConfereSpread = 27,
		[Description("Rebate com Taxa Fixa sobre Financiado")]
		RebateTaxaFixaSobreFinanciado = 28,
		[Description("Rebate com despesa de retenção (% do Valor Financiado) - IOF")]
		RebateDspRetencaoSobreVlrFinanciadoMenosIOF = 29,
		[Description("Rebate: Despesa de retenção/Retorno (30/31 - Valor Liberado)")]
		RebateDspRetencaoRetorno3031VlrLib = 30,
		[Description("Rebate: Despesa de retenção/Retorno (30/31 - Valor Principal)")]
		RebateDspRetencaoRetorno3031VlrPrinc = 31,
	};
	/// <summary>
	/// IocIsento is 0, so an unset TipoIOC means exempt rather than an unknown rule.
	/// </summary>
	public enum TipoIOC {
		[Description("Isento")]
		IocIsento = 0,
		[Description("Decreto 2219 Saldo Devedor")]
		Ioc2219SaldoDevedor = 1,
		[Description("Decreto 2219")]
		Ioc2219 = 2,
		[Description("D2219 Sld Dev. Vctos 30/60")]
		Ioc2219PeriodosRegul = 3,
		[Description("Decreto 2219 Saldo Devedor p/Op. Price")]
		Ioc2219SaldoDevedorOpPrice = 4,
		[Description("D2219 Sld Dev. Incl. Juros de Carência")]
		Ioc2219SaldoDevedorIncluindoJurosCarencia = 5,
		[Description("Fixo recebido")]
		IocValorFixo = 6,
		[Description("Decreto 6655")]
		Ioc6655 = 7,
		[Description("IOC FenmeVel")]
		IocFenmeVel = 8,
	};
	/// <summary>
	/// NaoDefinido is -1 and Isento is 0, so default(TipoCalculoRetorno) is Isento, not the
	/// undefined member; code that means "not chosen" must set -1 explicitly.
	/// </summary>
	public enum TipoCalculoRetorno {
		[Description("Não Definido")]
		TipoCalculoRetornoNaoDefinido = -1,
		[Description("Isento")]
		Isento = 0,
		[Description("% * vlr operação * qtd parc até 12")]
		Perc_x_VlrOper_x_QtdPar_12 = 1,
		[Description("% * vlr operação * qtd parc até 10")]
		Perc_x_VlrOper_x_QtdPar_10 = 2,
		[Description("Taxa Operação - Taxa Base")]
		TaxaOperacao_TaxaBase = 3,
		[Description("% * vlr operação * qtd parcelas")]
		Perc_x_VlrOper_x_QtdParc = 4,
		[Description("% * saldo devedor / flat / diluido")]
		Perc_x_SaldoDevedor_div_Flat_div_Diluido = 5,
		[Description("Valor fixo")]
		ValorFixo = 6,
		[Description("% * vlr operação * qtd parc até 12 + valor fixo")]
		Perc_x_VlrOper_x_QtdParc_12_mais_ValorFixo = 7,
		[Description("tx.oper. - tx.base * vlr.oper. * qtd parc até 12 + Valor fixo")]
		TxOper_menos_TxBase_x_VlrOper_x_QtdParc_12_mais_ValorFixo = 8,
		[Description("% * vlr operação * qtd parc até 12 + Diferença de TAC")]
		Perc_x_VlrOper_x_QtdParc_12_mais_DiferencaTAC = 9
	};
	/// <summary>
	/// This enum shares names with TipoDeOperacaoProposta but not its numbering. Both agree on 0,
	/// 1, 2 and 5, yet Compra de Dívida is 8 here and 9 there, so convert between them by meaning,
	/// not by int.
	/// </summary>
	public enum TipoDeOperacaoPoliticaDespesa {
		[Description("Empréstimo / Financiamento")]
		Emprestimo_Financiamento = 0,
		[Description("Refinanciamento")]
		Refinanciamento = 1,
		[Description("Renegociação")]
		Renegociacao = 2,
		[Description("Reneg/Refin")]
		Reneg_Refin = 3,
		[Description("Refin. c/ Recompra (Portabilidade)")]
		Refin_Com_Recompra_Portabilidade = 4,
		[Description("Cartão de Crédito")]
		Cartao = 5,
		[Description("Empréstimo + Cartão de Crédito")]
		Emprestimo_Mais_Cartao_Credito = 6,
		[Description("Cessão de Direito")]
		Cessao_de_Direito = 7,
		[Description("Compra de Dívida")]
		Compra_de_Divida = 8
	};
	/// <summary>
	/// The numbers have gaps (12, 14–17 and 19–98 are unused) and NaoDefinido is 99, so 0 and
	/// default values mean Emprestimo_Financiamento; for example, (TipoDeOperacaoProposta)12 is a
	/// valid cast with no named member.
	/// </summary>
	public enum TipoDeOperacaoProposta {
		[Description("Empréstimo / Financiamento")]
		Emprestimo_Financiamento = 0,
		[Description("Refinanciamento")]
		Refinanciamento = 1,
		[Description("Renegociação")]
		Renegociacao = 2,
		[Description("Refinanciamento com Recompra")]
		Refinanciamento_Recompra = 3,
		[Description("Saldo Remanescente de BNDU")]
		Saldo_Remanescente_de_BNDU = 4,
		[Description("Cartão")]
		Cartao = 5,
		[Description("Operação originada de Recompra / Reencarteiramento - Passivo")]
		Operacao_Originada_Recompra = 6,
		[Description("Empréstimo Privado")]
		Emprestimo_Privado = 7,
		[Description("Operação originada de Liquidação Antecipada")]
		Operacao_Originada_Liquidacao_Antecipada = 8,
		[Description("Compra de Dívida")]
		Compra_Divida = 9,
		[Description("Compra de Dívida com Liberação")]
		Compra_Divida_Com_Liberacao = 10,
		[Description("Venda à vista")]
		Venda_A_Vista = 11,
		[Description("Proposta Saque Cartão Consignado")]
		Saque_cartao = 13,
		[Description("Lançamento de CNI")]
		Lancamento_CNI = 18,
		[Description("Não Definido")]
		NaoDefinido = 99
	};
	public enum TipoDescricao {
		Singular = 0,
		Plural = 1,
	};
	/// <summary>
	/// Values start at 1, so default(TipoEndereco) is 0, which matches no member.
	/// </summary>
	public enum TipoEndereco {
		Residencial = 1,
		Comercial = 2,
		Correspondencia = 3,
		Referencia = 4
	};
	public enum TipoTelefone {
		NaoDefinido = 0,
		FoneResidencial = 1,
		FoneComercial = 2,
		Celular = 3,
		FoneRecado = 4,
	};
	public enum TipoCpfCnpj {
		NaoDefinido = 0,
		Cpf = 1,
		Cnpj = 2,
		Isento = 3
	};
	/// <summary>
	/// Values start at 1, so 0 or an unset value matches no named reason.
	/// </summary>
	public enum TipoMensagemBloqueio {
		InativacaoLogin = 1,
		ErroSenha = 2,
		ErroSenhaBloqTentativaAcesso = 3,
		InativoFaltaAcesso = 4,
		ReinicializadaSemAcessoSistema = 5
	};
	/// <summary>
	/// NaoDefinido is 0, so an unset document type shows "Não Selecionado" through its Description.
	/// </summary>
	public enum TipoRgIe {
		[Description("Não Selecionado")]
		NaoDefinido = 0,
		[Description("RG - Registro Geral")]
		Rg = 1,
		[Description("IE - Inscrição Estadual")]
		Ie = 2,
		[Description("RNE - R. Nacional Estrang.")]
		Rne = 3,
		[Description("CT - Carteira de Trabalho")]
		Ct = 4,
		[Description("CM - Carteira de Motorista")]
		Cm = 5,
		[Description("CR - Carteira Regional")]
		Cr = 6
	};
	/// <summary>
	/// Members 1 to 27 follow the alphabetical order of their two-letter codes, from AC to TO, and
	/// DefaultValue repeats that code; NaoDefinido uses "ND" rather than an empty code.
	/// </summary>
	public enum TipoUF {		
		[Description("Não Definido")]
		[DefaultValue("ND")]
		NaoDefinido	= 0,
		[Description("Acre"			)]
        [DefaultValue("AC")]
		AC			= 1,
		[Description("Alagoas"		)]
		[DefaultValue("AL")]
		AL			= 2,
		[Description("Amazonas"		)]
		[DefaultValue("AM")]
		AM			= 3,
		[Description("Amapá"			)]
		[DefaultValue("AP")]
		AP			= 4,
		[Description("Bahia"			)]
		[DefaultValue("BA")]
		BA			= 5,		
		[Description("Ceará"			)]
		[DefaultValue("CE")]
		CE			= 6,
		[Description("Distrito Federal")]
		[DefaultValue("DF")]
		DF			= 7,		
		[Description("Espírito Santo")]
		[DefaultValue("ES")]
		ES			= 8,
		[Description("Goiás"			)]
		[DefaultValue("GO")]
		GO			= 9,		
		[Description("Maranhão"		)]
		[DefaultValue("MA")]
		MA			=10,
		[Description("Minas Gerais")]
		[DefaultValue("MG")]
		MG			=11,	
		[Description("Mato Grosso do Sul")]
		[DefaultValue("MS")]
		MS			=12,	
		[Description("Mato Grosso")]
		[DefaultValue("MT")]
		MT			=13,	
		[Description("Pará"			)]
		[DefaultValue("PA")]
		PA			=14,	
		[Description("Paraíba"		)]
		[DefaultValue("PB")]
		PB			=15,	
		[Description("Pernambuco"	)]
		[DefaultValue("PE")]
		PE			=16,	
		[Description("Piauí"			)]
		[DefaultValue("PI")]
		PI			=17,
		[Description("Paraná"		)]
		[DefaultValue("PR")]
		PR			=18,	
		[Description("Rio de Janeiro")]
		[DefaultValue("RJ")]
		RJ			=19,	
		[Description("Rio Grande do Norte")]
		[DefaultValue("RN")]
		RN			=20,	
		[Description("Rondônia"		)]
		[DefaultValue("RO")]
		RO			=21,	
		[Description("Roraima"		)]
		[DefaultValue("RR")]
		RR			=22,	
		[Description("Rio Grande do Sul")]		   
		[DefaultValue("RS")]
		RS			=23,	
		[Description("Santa Catarina")]
		[DefaultValue("SC")]
		SC			=24,	
		[Description("Sergipe"		)]
		[DefaultValue("SE")]
		SE			=25,
		[Description("São Paulo"		)]
		[DefaultValue("SP")]
		SP			=26,	
		[Description("Tocantins"		)]
		[DefaultValue("TO")]
		TO			=27	
	}
	public enum TipoSituacao {
		Inclusao = 0,
		Alteracao = 1
	};
	/// <summary>
	/// NaoDefinido is 0, so a new or unset status reads as not defined rather than Ativo.
	/// </summary>
	public enum StatusUsuario {
		[Description("Não Definido")]
		NaoDefinido = 0,
		[Description("Ativo")]
		Ativo = 1,
		[Description("Inativo")]
		Inativo = 2,
		[Description("Pendente")]
		Pendente = 3
	};
	/// <summary>
	/// Nao and Sim use the character codes of 'N' (78) and 'S' (83), matching their DefaultValue,
	/// so (char)TipoSimNao.Sim is 'S' and (TipoSimNao)'N' is Nao; NaoDefinido stays 0 with an empty
	/// code.
	/// </summary>
	public enum TipoSimNao {
		[Description("Não Selecionado")]
		[DefaultValue("")]
		NaoDefinido = 0,
		[Description("Não")]
		[DefaultValue("N")]
		Nao = 78,	//N
		[Description("Sim")]
		[DefaultValue("S")]
		Sim = 83	//S
	};
	/// <summary>
	/// Unlike TipoSimNao, the values here are plain 1 and 2, and the letter codes "B" and "A" live
	/// only in DefaultValue, so casting a char will not map to these members.
	/// </summary>
	public enum TiposAcaoDiasAtraso {
		[Description("Não Definido")]
		[DefaultValue("")]
		NaoDefinido = 0,
		[Description("Bloquear")]
		[DefaultValue("B")]
		Bloqueio = 1,
		[Description("Alertar")]
		[DefaultValue("A")]
		Alerta = 2	
	};	
	/// <summary>
	/// NaoDefinido is -1, so default(TipoUsuario) is Interno, not the undefined member.
	/// </summary>
	public enum TipoUsuario {
		NaoDefinido = -1,
		Interno = 0,
		Externo = 1,
	};
	/// <summary>
	/// The numbers skip 4 to 10; joint and investment accounts use 11 to 13.
	/// </summary>
	public enum TipoContaBancaria {
		[Description("Não Selecionado")]
		NaoDefinido = 0,
		[Description("Conta Corrente Individual")]
		ContaCorrenteIndividual = 1,
		[Description("Conta Poupança Individual")]
		ContaPoupancaIndividual = 2,
		[Description("Conta Salário")]
		ContaSalario = 3,
		[Description("Conta Corrente Conjunta")]
		ContaCorrenteConjunta = 11,
		[Description("Conta Poupança Conjunta")]
		ContaPoupancaConjunta = 12,
		[Description("Conta Investimento")]
		ContaInvestimento = 13
	}
	/// <summary>
	/// This enum has the same names and numbers as TipoContaBancaria with shorter descriptions, so
	/// a value cast by int between the two keeps its meaning.
	/// </summary>
	public enum TipoContaBancariaAbreviada {
		[Description("Não Definido")]
		NaoDefinido = 0,
		[Description("C/C Ind")]
		ContaCorrenteIndividual = 1,
		[Description("C/Poup Ind")]
		ContaPoupancaIndividual = 2,
		[Description("Conta Salário")]
		ContaSalario = 3,
		[Description("C/C Conj")]
		ContaCorrenteConjunta = 11,
		[Description("C/Poup Conj")]
		ContaPoupancaConjunta = 12,
		[Description("Conta Investimento")]
		ContaInvestimento = 13
	}
	/// <summary>
	/// No values are written out, so members count from 0 in declaration order (Comissao 0, Rebate
	/// 9); inserting or reordering members shifts every later number.
	/// </summary>
	public enum GrupoDespesasTarifa {
		Comissao,
		Cadastro,
		Seguro,
		ServicosTerdeiros,
		Registro,
		Retorno,
		Tarifas,
		Tributos,
		RetornoComImpostos,
		Rebate,
	}
	/// <summary>
	/// The values are implicit: Codigo is 0 and Descricao is 1.
	/// </summary>
	public enum TipoOrdenacao {
		Codigo,
		Descricao
	}
	/// <summary>
	/// NaoDefinido is 0, so an unset value is neither Simples nor Composto.
	/// </summary>
	public enum TipoSimplesComposto {
		[Description("Não Definido")]
		NaoDefinido = 0,		
		[Description("Simples")]
		Simples = 1,
		[Description("Composto")]
		Composto = 2
	}
	/// <summary>
	/// Each member's value equals the two digits in its name, for example DDD47 is 47. Numbers in
	/// between, such as 23 or 30, have no member, so casting them gives an unnamed value;
	/// NaoDefinido is written 00, which is just 0.
	/// </summary>
	public enum TipoDDD {
		NaoDefinido=00,
		DDD11=11,
		DDD12=12,
		DDD13=13,
		DDD14=14,
		DDD15=15,
		DDD16=16,
		DDD17=17,
		DDD18=18,
		DDD19=19,
		DDD21=21,
		DDD22=22,
		DDD24=24,
        DDD27=27,
        DDD28=28,
        DDD31 =31,
        DDD32 =32,
        DDD33 =33,
        DDD34 =34,
        DDD35 =35,
        DDD37 =37,
        DDD38 =38,
        DDD41 =41,
        DDD42 =42,
        DDD43 =43,
        DDD44 =44,
        DDD45 =45,
        DDD46 =46,
        DDD47 =47,
        DDD48 =48,
        DDD49 =49,
        DDD51 =51,
        DDD53 =53,
        DDD54 =54,
        DDD55 =55,
        DDD61 =61,
        DDD62 =62,
        DDD63 =63,
        DDD64 =64,
        DDD65 =65,
        DDD66 =66,
        DDD67 =67,
        DDD68 =68,
        DDD69 =69,
        DDD71 =71,
        DDD73 =73,
        DDD74 =74,
        DDD75 =75,
        DDD77 =77,
        DDD79 =79,
        DDD81 =81,
        DDD82 =82,
        DDD83 =83,
        DDD84 =84,
        DDD85 =85,
        DDD86 =86,
        DDD87 =87,
        DDD88 =88,
        DDD89 =89,
        DDD91 =91,
        DDD92 =92,
        DDD93 =93,
        DDD94 =94,
        DDD95 =95,
        DDD96 =96,
        DDD97 =97,
        DDD98 =98,
        DDD99 =99
    }
#pragma warning restore CA1712 // Não prefixe enumerações com "Tipos?"
}
