/*
 * Holds the data shapes for a consignment service reached over XML. These are a shared table of
 * return codes with Portuguese messages, XmlSerializer classes for the margin and authorization
 * query response, and flattened models with no XML attributes. Plain request models cover contract
 * inclusion and cancellation, and a SOAP envelope chain plus an inner response cover contract
 * inclusion. The outer class is abstract with a protected constructor, so it only groups the
 * nested types, which are referenced as SerproModels.Name. No class here has behavior beyond one
 * namespace getter.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace IXTEREN.Padrao.Modelos.Parceiros
{
    public abstract class SerproModels
    {
        protected SerproModels()
        {
        }

        /// <summary>
        /// Keys are four-character strings with leading zeros, matched exactly by the default
        /// comparer. A code read as the int 24 must become "0024" (for example with ToString("D4"))
        /// before lookup, and TryGetValue avoids a KeyNotFoundException for unlisted codes. The
        /// messages for 4055 and 4056 keep a literal [NOME DO CAMPO] placeholder that nothing here
        /// fills. A repeated key would make the initializer's Add throw when the class is first
        /// initialized.
        /// </summary>
        public static readonly Dictionary<string, string> CodigosErro = new Dictionary<string, string>() {
            { "0000", "Serviço realizado com sucesso." },
            { "0002", "Órgão inexistente." },
            { "0024", "Número contrato incorreto." },
            { "0056", "Órgão não está ativo." },
            { "2027", "Matrícula incorreta. Matrícula Instituidor incorreta. Número do contrato incorreto. Órgão incorreto." },
            { "2046", "CPF não confere com a matrícula." },
            { "2109", "Número do contrato não informado. Órgão não informado. Matrícula não informada." },
            { "2215", "Registro está sendo utilizado em outra operação." },
            { "4055", "Parâmetro preenchido com um valor inválido ([NOME DO CAMPO])." },
            { "4056", "Parâmetro obrigatório não informado ([NOME DO CAMPO])." },
            { "4057", "Prazo limite de 7 dias para o cancelamento da renovação expirou." },
            { "4095", "Ação não permitida. Órgão não processado pelo SIGEPE." },
            { "8010", "Consignatária inexistente." },
            { "8014", "Servidor inexistente." },
            { "8017", "Contrato não localizado." },
            { "8036", "Consignatária incorreta." },
            { "8056", "Senha da consignatária incorreta." },
            { "8058", "Funcionário não tem margem para essa solicitação." },
            { "8060", "Senha da consignatária bloqueada." },
            { "8081", "CPF incorreto." },
            { "8083", "Senha da consignatária não informada." },
            { "8087", "Código da Companhia não informado." },
            { "8089", "CPF do servidor não informado." },
            { "8888", "Serviço indisponível." },
            { "4006", "O contrato pertence a outro vínculo." },
            { "4012", "Contrato renovado dentro do mês não pode ser excluído." },
            { "4013", "Contrato já se encontra quitado." },
            { "4014", "Contrato sem renovação." },
            { "4017", "Rubrica não pertence a esta consignatária." },
            { "4018", "Rubrica não pode ser tratada por mov. de consignação." },
            { "4019", "Servidor ou Pensionista bloqueado para rubrica/sequência." },
            { "4020", "Atualização nao permitida, conforme §3º do art. 25º do decreto 6386 de 29/02/08." },
            { "4021", "Rubrica não é facultativa." },
            { "4024", "Matrícula ou Órgão inválido." },
            { "4025", "Cronograma do órgão não implantado." },
            { "4026", "Rubrica não cadastrada." },
            { "4027", "Rubrica desativada." },
            { "4028", "Situação funcional da rubrica incompatível com a do servidor." },
            { "4029", "Rubrica com incompatibilidade determinada por decisão judicial." },
            { "4030", "Valor inferior ao valor mínimo permitido." },
            { "4032", "Beneficiário excluído de pagamento." },
            { "4033", "Beneficiário suspenso de pagamento." },
            { "4037", "Contrato não pode desfazer renovação." },
            { "4038", "Rubrica/Sequência do contrato." },
            { "4045", "Não é possível cancelar a renovação. Ano/Mês do último desconto do contrato a ser reativado já foi processado." },
            { "4091", "Não é possível cancelar a renovação. Contrato aguardando anuência." }
        };

        #region Xml Serproj obter margem

        /// <summary>
        /// Root of the margin and authorization query response, read by XmlSerializer from a
        /// response element. Element names are case-sensitive, so a differently cased tag is
        /// skipped and its property keeps its default.
        /// </summary>
        [XmlRoot("response")]
        public class ResponseConsultarAutorizacoes
        {

            [XmlElement("dtOperacao")]
            public string DataOperacao { get; set; }

            [XmlElement("nome")]
            public string NomeServidor { get; set; }

            /// <summary>
            /// XmlElement on a list means each vinculoFuncional element sits directly under
            /// response with no wrapper element, and each one adds an item in document order.
            /// </summary>
            [XmlElement("vinculoFuncional")]
            public List<VinculoFuncional> vinculoFuncional { get; set; }

            /// <summary>
            /// This is parsed as an int, so an empty or non-numeric cdRetCode makes Deserialize
            /// throw. Leading zeros are also lost: "0024" becomes 24, which must be padded back to
            /// four digits before it can key CodigosErro.
            /// </summary>
            [XmlElement("cdRetCode")]
            public int CodigoRetorno { get; set; }

            [XmlElement("dsRetCode")]
            public string DescricaoRetorno { get; set; }

        }

        /// <summary>
        /// XmlRoot applies only when this type is the document root; when nested under response,
        /// the element name comes from the XmlElement on the parent list.
        /// </summary>
        [XmlRoot("vinculoFuncional")]
        public class VinculoFuncional
        {

            [XmlElement("codTipoVinc")]
            public string CodigoTipoVinculo { get; set; }

            [XmlElement("descTipoVinc")]
            public string DescricaoTipoVinculo { get; set; }

            [XmlElement("codOrgao")]
            public string CodigoOrgao { get; set; }

            [XmlElement("nmOrgao")]
            public string NomeOrgao { get; set; }

            [XmlElement("cnpjOrgao")]
            public string CNPJOrgao { get; set; }

            [XmlElement("cdMatricula")]
            public string CodigoMatricula { get; set; }

            [XmlElement("orgMatInst")]
            public string OrgaoMatriculaInstituidor { get; set; }

            /// <summary>
            /// This is an integer like CodigoRetorno, so text that is not a whole number fails the
            /// whole deserialization.
            /// </summary>
            [XmlElement("codClassificacao")]
            public int CodigoClassificacao { get; set; }

            [XmlElement("descClassificacao")]
            public string DescricaoClassificacao { get; set; }

            [XmlElement("cdUpag")]
            public string CodigoUpag { get; set; }

            [XmlElement("cdUfUpag")]
            public string UFUpag { get; set; }

            [XmlElement("codSituacaoFuncional")]
            public string CodigoSituacaoFuncional { get; set; }

            [XmlElement("descSituacaoFuncional")]
            public string DescricaoSituacaoFuncional { get; set; }

            [XmlElement("bancoDomicBancario")]
            public string BancoDomicilioBancario { get; set; }

            [XmlElement("agenciaDomicBancario")]
            public string AgenciaDomicilioBancario { get; set; }

            [XmlElement("contaDomicBancario")]
            public string ContaDomicilioBancario { get; set; }

            [XmlElement("codTipoPensao")]
            public string CodigoTipoPensao { get; set; }

            [XmlElement("descTipoPensao")]
            public string DescricaoTipoPensao { get; set; }

            [XmlElement("validadePensao")]
            public string ValidadePensao { get; set; }

            // Tag Produto dentro de vinculoFuncional
            [XmlElement("produto")]
            public List<Produto> Produtos { get; set; }
        }

        /// <summary>
        /// Holds one produto element of a link, and each repeated produto element adds one entry to
        /// Produtos. Its scalar values are parsed as numbers, and each authorization child is
        /// optional, so an absent one leaves its property null.
        /// </summary>
        public class Produto
        {
            [XmlElement("cdRubrica")]
            public int CodigoRubrica { get; set; }

            [XmlElement("dsRubrica")]
            public string DescricaoRubrica { get; set; }

            [XmlElement("cdConvenio")]
            public int CodigoConvenio { get; set; }

            /// <summary>
            /// XmlSerializer reads decimals in XML format, so "1234.56" parses while "1234,56" or
            /// an empty element makes deserialization fail.
            /// </summary>
            [XmlElement("vlMargemDisp")]
            public decimal ValorMargemDisponivel { get; set; }

            // Elementos relacionados aos produtos que podem estar presentes
            [XmlElement("autorizacaoEmprestimo")]
            public AutorizacaoEmprestimo AutorizacaoEmprestimo { get; set; }

            [XmlElement("autorizacaoPortabilidade")]
            public AutorizacaoPortabilidade AutorizacaoPortabilidade { get; set; }

            [XmlElement("autorizacaoCartao")]
            public AutorizacaoCartao AutorizacaoCartao { get; set; }

            [XmlElement("autorizacaoDescSindical")]
            public AutorizacaoDescSindical AutorizacaoDescSindical { get; set; }

            [XmlElement("autorizacaoDescMensal")]
            public AutorizacaoDescMensal AutorizacaoDescMensal { get; set; }
        }

        /// <summary>
        /// The five authorization classes share the same two elements, both kept as raw strings. No
        /// date parsing or yes/no conversion happens here, so autorizado and dtValidade must be
        /// interpreted by whoever reads them.
        /// </summary>
        public class AutorizacaoEmprestimo
        {
            [XmlElement("autorizado")]
            public string Autorizado { get; set; }

            [XmlElement("dtValidade")]
            public string DataValidade { get; set; }
        }

        public class AutorizacaoPortabilidade
        {
            [XmlElement("autorizado")]
            public string Autorizado { get; set; }

            [XmlElement("dtValidade")]
            public string DataValidade { get; set; }

            /// <summary>
            /// XmlArray plus XmlArrayItem expects a contratoPortado wrapper holding contrato
            /// children, unlike the unwrapped lists above. contrato elements that are not inside
            /// such a wrapper are not collected.
            /// </summary>
            [XmlArray("contratoPortado")]
            [XmlArrayItem("contrato")]
            public List<ContratoPortado> ContratosPortados { get; set; }
        }

        public class ContratoPortado
        {
            [XmlElement("nrCnpj")]
            public string NumeroCNPJ { get; set; }

            [XmlElement("nmConsignataria")]
            public string NomeConsignataria { get; set; }

            [XmlElement("nrContrato")]
            public string NumeroContrato { get; set; }

            /// <summary>
            /// Follows the same decimal parsing rule as Produto.ValorMargemDisponivel.
            /// </summary>
            [XmlElement("vlMargemDisp")]
            public decimal ValorMargemDisponivel { get; set; }
        }

        public class AutorizacaoCartao
        {
            [XmlElement("autorizado")]
            public string Autorizado { get; set; }

            [XmlElement("dtValidade")]
            public string DataValidade { get; set; }
        }

        public class AutorizacaoDescSindical
        {
            [XmlElement("autorizado")]
            public string Autorizado { get; set; }

            [XmlElement("dtValidade")]
            public string DataValidade { get; set; }
        }

        public class AutorizacaoDescMensal
        {
            [XmlElement("autorizado")]
            public string Autorizado { get; set; }

            [XmlElement("dtValidade")]
            public string DataValidade { get; set; }
        }

        /// <summary>
        /// Model que representara os dados finais da Api para ser utilizado no codigo
        /// </summary>
        public class ConsultaMargemSerproResponse
        {
            /// <summary>
            /// CodigoRubricaEmpregador has no element in the XML response classes above. The other
            /// three properties mirror response fields, with VinculosFuncionais in the reduced
            /// VinculoFuncionalInternal shape.
            /// </summary>
            public int CodigoRubricaEmpregador { get; set; }
            public string DataOperacao { get; set; }
            public string NomeServidor { get; set; }
            public List<VinculoFuncionalInternal> VinculosFuncionais { get; set; }
        }

        /// <summary>
        ///  Model que representara os dados e submodels internos da claase ConsultaMargemSerproResponse
        /// </summary>
        public class VinculoFuncionalInternal
        {
            /// <summary>
            /// Keeps only the organ and registration fields of VinculoFuncional; type,
            /// classification, situation, bank and pension fields have no place here, so they are
            /// lost when data is moved into this shape.
            /// </summary>
            public string CodigoOrgao { get; set; }
            public string NomeOrgao { get; set; }
            public string CNPJOrgao { get; set; }
            public string CodigoMatricula { get; set; }
            public string CodigoMatriculaInstituidor { get; set; }
            public List<ProdutoInternal> Produtos { get; set; }
        }

        /// <summary>
        ///  Model que representara os dados e submodels internos da claase VinculoFuncionalInternal
        /// </summary>
        public class ProdutoInternal
        {
            /// <summary>
            /// Holds the same four scalar values as Produto, without the authorization elements.
            /// </summary>
            public int CodigoRubrica { get; set; }
            public string DescricaoRubrica { get; set; }
            public int CodigoConvenio { get; set; }
            public decimal ValorMargemDisponivel { get; set; }
        }

        /// <summary>
        /// Model para ser usada no objetos de retorno consulta margem posse em casa
        /// </summary>
        public class ResumoInfoServidor
        {
            /// <summary>
            /// Flat record of the server name, one product's four values and the organ and
            /// registration fields of one link, so one instance can hold only one product of one
            /// link.
            /// </summary>
            public string NomeServidor { get; set; }

            public int CodigoRubrica { get; set; }
            public string DescricaoRubrica { get; set; }
            public int CodigoConvenio { get; set; }
            public decimal ValorMargemDisponivel { get; set; }

            public string CodigoOrgao { get; set; }
            public string CNPJOrgao { get; set; }
            public string Matricula { get; set; }
            public string MatriculaInstituidor { get; set; }
        }
        #endregion

        #region xml incluir contrato

        /// <summary>
        /// Request data for contract inclusion, held entirely as strings, amounts, term and rates
        /// included, so their number format is set by whoever fills them. Rubricas and the
        /// notification email list are arrays that start null.
        /// </summary>
        public class RequestInclusaoContrato
        {
            // Dados de autenticação
            public string CdConsig { get; set; }
            public string CdSenhaConsig { get; set; }
            public string NrCpf { get; set; }

            // Dados do servidor
            public string CdOrgao { get; set; }
            public string CdMatricula { get; set; }
            public string OrgMatInst { get; set; }

            // Dados do consignado
            public string CdConvenio { get; set; }
            public string NrContrato { get; set; }
            public string PzDesconto { get; set; }
            public string VlBruto { get; set; }
            public string VlLiquido { get; set; }
            public string VlDesconto { get; set; }
            public string TxJurosMensal { get; set; }
            public string Iof { get; set; }
            public string Cet { get; set; }
            public string VlPercentual { get; set; }
            public string CdAssuntoCalculo { get; set; }
            public string[] Rubricas { get; set; }
            public string[] EmailsParaNotificacaoAnuencia { get; set; }
            public string UrlAceite { get; set; }
            public string UrlRecusa { get; set; }
            public string DtValidadeAnuencia { get; set; }

        }

       
        /// <summary>
        /// Carries only a return code, as a string, so a code such as "0000" keeps its leading
        /// zeros.
        /// </summary>
        public class ValidaRetorno
        {
            public string CodigoRetorno { get; set; }
        }
        #endregion

        /// <summary>
        /// Inner response of contract inclusion. Unlike the query response, cdRetCode is a string
        /// here, so it keeps its leading zeros and can key CodigosErro directly, for example
        /// "0000".
        /// </summary>
        [XmlRoot(ElementName = "response")]
        public class ResponseIncluirContrato
        {

            [XmlElement(ElementName = "dtOperacao")]
            public string DataOperacao { get; set; }

            [XmlElement(ElementName = "nmServ")]
            public string NomeServidor { get; set; }

            [XmlElement(ElementName = "cdBcoServ")]
            public string CodigoBanco { get; set; }

            [XmlElement(ElementName = "cdAgeServ")]
            public string CodigoAgencia { get; set; }

            [XmlElement(ElementName = "cdCcsServ")]
            public string ContaCorrente { get; set; }

            [XmlElement(ElementName = "nrContrato")]
            public string NumeroContrato { get; set; }

            [XmlElement(ElementName = "seqContrato")]
            public string SequenciaContrato { get; set; }

            [XmlElement(ElementName = "cdRetCode")]
            public string CodigoRetorno { get; set; }

            [XmlElement(ElementName = "dsRetCode")]
            public string DescricaoRetorno { get; set; }
        }

        /// <summary>
        /// XmlText binds the return element's character content to one string. XML that arrives
        /// escaped inside return is therefore kept as unparsed text and would need a second
        /// Deserialize call to become objects.
        /// </summary>
        [XmlRoot(ElementName = "return")]
        public class ReturnWrapper
        {
            [XmlText]
            public string XmlContent { get; set; }
        }

        /// <summary>
        /// Response element of the SOAP body. Its namespace must be exactly urn:consignataria, or
        /// the serializer does not match it and Body.Response stays null.
        /// </summary>
        [XmlRoot(ElementName = "incluirContratoV2Response", Namespace = "urn:consignataria")]
        public class IncluirContratoV2Response
        {
            [XmlElement(ElementName = "return")]
            public ReturnWrapper Return { get; set; }
        }

        [XmlRoot(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class SoapBody
        {
            [XmlElement(ElementName = "incluirContratoV2Response", Namespace = "urn:consignataria")]
            public IncluirContratoV2Response Response { get; set; }
        }

        /// <summary>
        /// Root of the SOAP reply chain Envelope, Body, incluirContratoV2Response, return; after
        /// deserializing, XmlContent is reached through Body.Response.Return, and each step is null
        /// when its element is missing. A document whose root is not Envelope in the SOAP 1.1
        /// namespace makes Deserialize throw InvalidOperationException.
        /// </summary>
        [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public class SoapEnvelope
        {
            [XmlElement(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
            public SoapBody Body { get; set; }

            /// <summary>
            /// When serializing, the getter supplies a soap prefix for the envelope namespace, so
            /// the output writes soap:Envelope and soap:Body. A new instance is built on each read.
            /// </summary>
            [XmlNamespaceDeclarations]
            public XmlSerializerNamespaces XmlNamespaces
            {
                get
                {
                    return new XmlSerializerNamespaces(new[]
                    {
                            new XmlQualifiedName("soap", "http://schemas.xmlsoap.org/soap/envelope/")
                    });
                }
            }
        }

        /// <summary>
        /// Request data for contract cancellation, all strings. It carries CdCia, CdEmpresa,
        /// CdUsuario, DtOperacaoA and DsLivre, which the inclusion request lacks, but no amounts.
        /// </summary>
        public class CancelamentoContrato
        {
            public string CdConsig { get; set; }
            public string CdSenhaConsig { get; set; }
            public string CdCia { get; set; }
            public string CdEmpresa { get; set; }

            public string CdOrgao { get; set; }
            public string CdMatricula { get; set; }
            public string OrgMatInst { get; set; }
            public string NrCpfA { get; set; }
            public string CdUsuario { get; set; }
            public string DtOperacaoA { get; set; }
            public string NrContrato { get; set; }
            public string DsLivre { get; set; }
        }

        /// <summary>
        /// The cancellation response uses the snake_case tags cd_ret_code and ds_ret_code instead
        /// of cdRetCode and dsRetCode, so a reply using the other tag style leaves both properties
        /// null. CodigoRetorno is a string and can key CodigosErro as it is.
        /// </summary>
        [XmlRoot(ElementName = "response")]
        public class ResponseCancelamentoContrato
        {
            [XmlElement(ElementName = "cd_ret_code")]
            public string CodigoRetorno { get; set; }

            [XmlElement(ElementName = "ds_ret_code")]
            public string DescricaoRetorno { get; set; }
        }
    }
}
