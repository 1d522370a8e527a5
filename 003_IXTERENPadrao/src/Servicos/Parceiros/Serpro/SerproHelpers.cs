/*
 * Turns the Serpro authorization response into internal models and picks from them the data for a
 * single vínculo and product. ToModeloDominio copies the response, each of its vínculos and their
 * products field by field, keeping list order. PopularDadosServidorSerpro selects one vínculo by
 * matrícula and optionally by órgão, then the product whose rubric matches
 * CodigoRubricaEmpregador, and throws a MsgWarningException with a user-facing message wherever no
 * match exists. ToModeloDominio does not set CodigoRubricaEmpregador, so it must be filled on the
 * mapped object before the selection runs.
 */
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Padrao.Exceptions;
using static IXTEREN.Padrao.Modelos.Parceiros.SerproModels;

namespace IXTEREN.Padrao.Servicos.Parceiros.Serpro
{
    public static class SerproHelpers
    {
        // Solicitação de dados do servidor
        public static ConsultaMargemSerproResponse ToModeloDominio(this ResponseConsultarAutorizacoes response)
        {
            var internalResponse = new ConsultaMargemSerproResponse
            {
                DataOperacao = response.DataOperacao,
                NomeServidor = response.NomeServidor,
                VinculosFuncionais = new List<VinculoFuncionalInternal>()
            };

            // Each vínculo's products are converted with the list overload below, so the nested
            // structure keeps its order.
            foreach (var vinculo in response.vinculoFuncional)
            {
                var vinculoFuncional = new VinculoFuncionalInternal
                {
                    CodigoOrgao = vinculo.CodigoOrgao,
                    NomeOrgao = vinculo.NomeOrgao,
                    CNPJOrgao = vinculo.CNPJOrgao,
                    CodigoMatricula = vinculo.CodigoMatricula,
                    CodigoMatriculaInstituidor = vinculo.OrgaoMatriculaInstituidor,
                    Produtos = ToModeloDominio(vinculo.Produtos)
                };
                internalResponse.VinculosFuncionais.Add(vinculoFuncional);
            }

            return internalResponse;
        }


        /// <summary>
        /// Produces one ProdutoInternal per Produto, in the same order, copying code, description,
        /// convênio and available margin; an empty input gives an empty list.
        /// </summary>
        public static List<ProdutoInternal> ToModeloDominio(this List<Produto> produtosResponse)
        {
            var modeloProdutoInternalList = new List<ProdutoInternal>();
            foreach (var produto in produtosResponse)
            {
                ProdutoInternal modeloProdutoInternal = new()
                {
                    CodigoRubrica = produto.CodigoRubrica,
                    DescricaoRubrica = produto.DescricaoRubrica,
                    CodigoConvenio = produto.CodigoConvenio,
                    ValorMargemDisponivel = produto.ValorMargemDisponivel,
                };
                modeloProdutoInternalList.Add(modeloProdutoInternal);
            }
            return modeloProdutoInternalList;
        }


        /// <summary>
        /// Picks the vínculo, then the product, and throws MsgWarningException when either cannot
        /// be found. The returned summary mixes top-level, vínculo and product fields.
        /// </summary>
        public static ResumoInfoServidor? PopularDadosServidorSerpro(string pMatricula, string pCdOrgao, ConsultaMargemSerproResponse consultaMargemSerproResponse)
        {
            VinculoFuncionalInternal? vinculoFuncionalResponse = null;

            if (consultaMargemSerproResponse.VinculosFuncionais != null && consultaMargemSerproResponse.VinculosFuncionais.Count > 0)
            {
                // A single vínculo is taken without comparing matrícula or órgão, so even a
                // mismatching pMatricula succeeds.
                if (consultaMargemSerproResponse.VinculosFuncionais.Count == 1)
                {
                    vinculoFuncionalResponse = consultaMargemSerproResponse.VinculosFuncionais[0];
                }
                else
                {
                    // With several vínculos the first match wins, and a blank pCdOrgao accepts any
                    // órgão. For example, with matrícula 123 in órgãos A and B, a blank órgão
                    // selects A and "B" selects B.
                    for (int i = 0; i < consultaMargemSerproResponse.VinculosFuncionais.Count; i++)
                    {
                        if (consultaMargemSerproResponse.VinculosFuncionais[i].CodigoMatricula == pMatricula)
                        {
                            if (string.IsNullOrWhiteSpace(pCdOrgao) || consultaMargemSerproResponse.VinculosFuncionais[i].CodigoOrgao == pCdOrgao)
                            {
                                vinculoFuncionalResponse = consultaMargemSerproResponse.VinculosFuncionais[i];
                                break;
                            }
                        }
                    }

                    if (vinculoFuncionalResponse == null)
                    {
                        // Having several vínculos with none matching asks the user, through
                        // AddAcaoNecessaria, to give the correct matrícula and órgão.
                        throw new MsgWarningException("CPF possui mais de uma Matrícula/Órgão!")
                            .AddAcaoNecessaria("Favor informar a Matrícula/Órgão corretos que deseja realizar a consulta!");
                    }
                }
            }
            else
            {
                // Reached when the list is null or empty.
                throw new MsgWarningException("CPF não possui matrícula ativa!");
            }


            if (vinculoFuncionalResponse == null)
            {
                throw new MsgWarningException("Impossível de encontrar vincúlo funcional para essa matricula {0}", pMatricula);
            }

            // Only the first product whose rubric equals the employer rubric is used; any later
            // products with the same rubric are ignored.
            var produtoTrabalhada = vinculoFuncionalResponse != null ? vinculoFuncionalResponse.Produtos.FirstOrDefault(p => p.CodigoRubrica == consultaMargemSerproResponse.CodigoRubricaEmpregador) : null;

            if (produtoTrabalhada == null)
            {
                throw new MsgWarningException($"Nenhum produto com a rubrica ({consultaMargemSerproResponse.CodigoRubricaEmpregador}) encontrado.");
            }

            // The margin and convênio come from the chosen product, the name from the top-level
            // response, and the órgão and matrícula data from the chosen vínculo.
            var resumoInfoServidor = new ResumoInfoServidor
            {
                CodigoConvenio = produtoTrabalhada.CodigoConvenio,
                CodigoRubrica = produtoTrabalhada.CodigoRubrica,
                DescricaoRubrica = produtoTrabalhada.DescricaoRubrica,
                NomeServidor = consultaMargemSerproResponse.NomeServidor,
                ValorMargemDisponivel = produtoTrabalhada.ValorMargemDisponivel,
                CodigoOrgao = vinculoFuncionalResponse.CodigoOrgao,
                CNPJOrgao = vinculoFuncionalResponse.CNPJOrgao,
                Matricula = vinculoFuncionalResponse.CodigoMatricula,
                MatriculaInstituidor = vinculoFuncionalResponse.CodigoMatriculaInstituidor
            };

            return resumoInfoServidor;
        }
    }
}
