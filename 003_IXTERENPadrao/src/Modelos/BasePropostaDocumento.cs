/*
 * Describes documents attached to a proposal: BasePropostaDocumento carries one file's
 * identifiers, name, type, extension and size, and BasePropostaDocumentos is a list of them.
 */
using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Modelos
{
    public class BasePropostaDocumento : IPropostaDocumento
    {
        public int IDArquivo { get; set; }

        public int NumeroProposta { get; set; }

        public string NumeroOperacao { get; set; }

        public string NumeroOperacaoConsignada { get; set; }

        public string NomeEmpregador { get; set; }

        public string CPF { get; set; }

        public string NomeArquivo { get; set; }

        public TipoDocumento TipoDocumento { get; set; }

        public TipoExtensaoArquivo ExtensaoArquivo { get; set; }

        public int Tamanho { get; set; }

        private IBaseCadastro _dadosCadastro;
        public IBaseCadastro DadosCadastro
        {
            // Created lazily: reading DadosCadastro while unset, or after null was assigned,
            // stores and returns a new BaseCadastro, so the getter never yields null.
            get
            {
                if (_dadosCadastro == null)
                {
                    _dadosCadastro = new BaseCadastro();
                }

                return _dadosCadastro;
            }
            set
            {
                _dadosCadastro = value;
            }
        }
    }

    public class BasePropostaDocumentos : List<IPropostaDocumento>
    {
        public BasePropostaDocumentos()
        {
        }

        /// <summary>
        /// Copies the items of pList into a new list, so later changes to pList are not seen here;
        /// a null pList throws.
        /// </summary>
        public BasePropostaDocumentos(List<IPropostaDocumento> pList)
            : base(pList)
        {
        }
    }
}
