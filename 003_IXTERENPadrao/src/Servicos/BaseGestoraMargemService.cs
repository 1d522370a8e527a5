/*
 * Checks whether a recent margin lookup is already stored for a servidor, and records and updates
 * margin lookups, with every data access going through the TRepository instance.
 * ValidaEBuscaValorMargemBase asks the repository for CONSULTA_MARGEM entries and judges only the
 * first one returned, by its age and, for BankTools, by its status. The other public methods
 * normalize the CPF with OnlyNumber and, for queries, turn a blank ServMatri into null before
 * delegating. IncluirHistoricoGestoraMargem unpacks an IGestoraMargem into the flat
 * IncluirGestoraMargem call and logs any failure instead of rethrowing it.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util.Tipos;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Padrao.Servicos
{
    /// <summary>
    /// Implements the repository interface as well as the service one, so it can be handed to code
    /// that expects an IGestoraMargemRepository. The new() constraint exists for the logger-only
    /// constructor, which builds its own repository.
    /// </summary>
    public class BaseGestoraMargemService<TRepository> : IGestoraMargemService, IGestoraMargemRepository
        where TRepository : IGestoraMargemRepository, new()
    {
        /// <summary>
        /// Set once by a constructor; every query and write below is delegated to it.
        /// </summary>
        protected TRepository Repository { get; }
        private readonly ILogger<BaseGestoraMargemService<TRepository>> _logger;

        /// <summary>
        /// Uses the given repository as is; only a null logger is rejected, with
        /// ArgumentNullException.
        /// </summary>
        public BaseGestoraMargemService(TRepository repository, ILogger<BaseGestoraMargemService<TRepository>> logger)
        {
            Repository = repository;
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Creates the repository through TRepository's parameterless constructor, for callers that
        /// do not supply one.
        /// </summary>
        public BaseGestoraMargemService(ILogger<BaseGestoraMargemService<TRepository>> logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            Repository = new TRepository();
        }


        /// <summary>
        /// IsValid stays false when no entry is found, when the lookup throws (the error is logged)
        /// or when the first entry is too old or not finished. Only when it is true are Margem and
        /// TipoMargem copied from that first entry, which the caller can then use instead of a new
        /// lookup.
        /// </summary>
        public ValidaConsultaMargemBase ValidaEBuscaValorMargemBase(string pCPF, string pServMatric, ProcessadoraMargem processadoraMargem, int pCodeEmpr, string pTipoMargem)
        {
            var validacao = new ValidaConsultaMargemBase();

            List<IGestoraMargem> lstGestorMargens = [];
            try
            {
                // The service type is fixed to CONSULTA_MARGEM here, whatever the caller wants,
                // and a blank matrícula is sent as null.
                var gestores = Repository.ConsultaGestoraMargem(
                    pCPF.OnlyNumber(),                                            // CPF
                    string.IsNullOrWhiteSpace(pServMatric) ? null : pServMatric,  // ServMatric (null se não informado)
                    processadoraMargem,                                           // Gestora
                    TipoServicoGestora.CONSULTA_MARGEM,
                    pCodeEmpr,
                    pTipoMargem
                );

                // A null or empty result returns invalid without logging. It also guarantees that
                // index 0, read below, exists.
                if (gestores == null || !gestores.Any())
                {
                    validacao.IsValid = false;
                    return validacao;
                }
                lstGestorMargens = new List<IGestoraMargem>();
                lstGestorMargens.AddRange(gestores);
            }
            catch (Exception ex)
            {
                // This catch covers only the repository call and the list copy. The BankTools
                // status check below sits outside the try, so its MsgWarningException reaches the
                // caller.
                _logger.LogError(ex, "Erro inesperado ao tentar validar e buscar a margem do servidor na base");
                validacao.IsValid = false;
                return validacao;
            }
            // For BankTools, a default StatusMargem means the lookup is still pending, so the
            // caller gets a warning instead of a false result. Otherwise the stored value counts
            // only if it is under 30 minutes old and Concluido. For example, an entry 20 minutes
            // old that is Concluido is valid, and one 40 minutes old is not.
            if (processadoraMargem == ProcessadoraMargem.BankTools)
            {
                if (lstGestorMargens[0].StatusMargem == default)
                {
                    throw new MsgWarningException($"Consulta de margem pendente, volte em alguns minutos!");
                }
                // DataConsulta is compared with the local clock (DateTime.Now), so both must be in
                // the same time basis for the window to hold.
                var tempoPassado = DateTime.Now - lstGestorMargens[0].DataConsulta;
                if ((tempoPassado.TotalMinutes < 30) && lstGestorMargens[0].StatusMargem == TipoStatusMargem.Concluido)
                {
                    validacao.IsValid = true;
                    validacao.Margem = lstGestorMargens[0].Margem;
                    validacao.TipoMargem = lstGestorMargens[0].TipoMargem;
                }
                else
                {
                    validacao.IsValid = false;
                    return validacao;
                }
            }
            else
            {
                // Other processors ignore the status and use a 10-minute window: an entry 9
                // minutes old is reused, and one 12 minutes old makes the result invalid.
                var tempoPassado = DateTime.Now - lstGestorMargens[0].DataConsulta;
                if (tempoPassado.TotalMinutes < 10)
                {
                    validacao.IsValid = true;
                    validacao.Margem = lstGestorMargens[0].Margem;
                    validacao.TipoMargem = lstGestorMargens[0].TipoMargem;
                }
                else
                {
                    validacao.IsValid = false;
                    return validacao;
                }
            }
            return validacao;
        }


        /// <summary>
        /// Margem is narrowed to float, CodigoRetornoAPI becomes pStatusErro and StatusMargem is
        /// turned into the status string with ToDefaultValue. Any exception is logged and
        /// swallowed, so a failed history write never interrupts the caller.
        /// </summary>
        public void IncluirHistoricoGestoraMargem(IGestoraMargem gestoraMargem)
        {
            try
            {
                IncluirGestoraMargem(gestoraMargem.LoginUsuario,
                        gestoraMargem.IP,
                        gestoraMargem.CPF,
                        gestoraMargem.ServMatri,
                        gestoraMargem.Gestora,
                        gestoraMargem.TipoServico,
                        (float)gestoraMargem.Margem,
                        gestoraMargem.TipoMargem,
                        gestoraMargem.CodigoPromotora,
                        gestoraMargem.CodEmpr,
                        gestoraMargem.CodigoRetornoAPI,
                        gestoraMargem.StatusRequest,
                        gestoraMargem.StatusMargem.ToDefaultValue());

            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Erro ao tentar incluir o histórico de consulta da margem do servidor");
            }

        }


        /// <summary>
        /// Normalizes only the CPF and returns the repository's integer result unchanged.
        /// </summary>
        public int IncluirGestoraMargem(string pLoginUsuario, string pIP, string pCPF, string pServMatri, ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, float pMargem, string pTipoMargem, int pCodigoPromotora, int pCodEmpr, int pStatusErro, bool statusReq, string pStatusMargem)
        {
            return Repository.IncluirGestoraMargem(pLoginUsuario,
                                                    pIP,
                                                    pCPF.OnlyNumber(),
                                                    pServMatri,
                                                    pGestora,
                                                    pTipoServico,
                                                    pMargem,
                                                    pTipoMargem,
                                                    pCodigoPromotora,
                                                    pCodEmpr,
                                                    pStatusErro,
                                                    statusReq,
                                                    pStatusMargem);
        }

        /// <summary>
        /// Applies the same CPF and matrícula normalization as ValidaEBuscaValorMargemBase, but
        /// lets the caller choose the service type.
        /// </summary>
        public IEnumerable<IGestoraMargem> ConsultaGestoraMargem(string pCPF, string pServMatri, ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, int pCodEmpr, string pTipoMargem)
        {
            return Repository.ConsultaGestoraMargem(pCPF.OnlyNumber(),
                                                  string.IsNullOrWhiteSpace(pServMatri) ? null : pServMatri,
                                                  pGestora,
                                                  pTipoServico,
                                                  pCodEmpr,
                                                  pTipoMargem);
        }

        /// <summary>
        /// Passes straight through, with no validation or normalization of the code, value or
        /// status.
        /// </summary>
        public void AlterarValorMargemStatus(int pCodigoGestorMargem, float pMargem, string pStatus)
        {
            Repository.AlterarValorMargemStatus(pCodigoGestorMargem, pMargem, pStatus);
        }

        /// <summary>
        /// Looks up by CPF and matrícula only, without the processor, service type, employer or
        /// margin type filters.
        /// </summary>
        public IEnumerable<IGestoraMargem> ConsultaGestoraMargemWebhook(string pCPF, string pServMatri)
        {
            return Repository.ConsultaGestoraMargemWebhook(pCPF.OnlyNumber(),
                                                  string.IsNullOrWhiteSpace(pServMatri) ? null : pServMatri);

        }


    }
}
