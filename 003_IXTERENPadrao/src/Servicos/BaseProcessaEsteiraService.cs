/*
 * Keeps the basic data of one proposal loaded for derived services and uses it to fetch that
 * proposal's client and employer. SetDadosBaseProposta loads through IPropostaService and
 * remembers the proposal number, so a repeated call for the same number skips the lookup;
 * EnsurePropostaExiste turns a failed load into NotFoundException. The TryGet methods reload by
 * the remembered number, so they need a proposal already loaded. They log and swallow lookup
 * exceptions and report failure as false.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Padrao.Servicos
{
    public class BaseProcessaEsteiraService
    {
        private readonly IPropostaService _propostaService;
        private readonly IEmpregadorService _empregadorService;
        private readonly IClienteService _clienteService;
        private readonly ILogger<BaseProcessaEsteiraService> _logger;
        private readonly IMemoryCache _memoryCache;
        /// <summary>
        /// Null until the first successful load and written only after one. It is the key for the
        /// early return in SetDadosBaseProposta.
        /// </summary>
        private int? _numeroProposta;

        public IBaseProposta? DadosBaseProposta { get; private set; }

        public BaseProcessaEsteiraService(ILogger<BaseProcessaEsteiraService> logger,
            IPropostaService propostaService,
            IEmpregadorService empregadorService,
            IClienteService clienteService,
            IMemoryCache memoryCache)
        {
            _logger = logger;
            _propostaService = propostaService;
            _empregadorService = empregadorService;
            _clienteService = clienteService;
            _memoryCache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache), $"{nameof(IMemoryCache)} não pode ser nulo.");
        }

        /// <summary>
        /// Returns true when the number matches the one already loaded, or after a fresh successful
        /// load. It returns false for a non-positive number or a proposal the service does not
        /// return.
        /// </summary>
        protected bool SetDadosBaseProposta(int numeroProposta)
        {
            if (_numeroProposta.HasValue && _numeroProposta.Value == numeroProposta)
            {
                _logger.LogDebug("Dados base da proposta {NumeroProposta} já carregados.", numeroProposta);
                return true;
            }

            // Zero and negative numbers are rejected before any service call, and the previously
            // loaded data stays in place.
            if (numeroProposta <= 0)
            {
                _logger.LogWarning("Número da proposta inválido: {NumeroProposta}", numeroProposta);
                return false;
            }

            // DadosBaseProposta is replaced only after the null check, so after a failed load it
            // still matches the earlier number held in _numeroProposta.
            var dadosBaseProposta = _propostaService.ConsultarDadosBasicosProposta(numeroProposta);

            if (dadosBaseProposta == null)
            {
                _logger.LogWarning("Proposta não encontrada: {NumeroProposta}", numeroProposta);
                return false;
            }

            DadosBaseProposta = dadosBaseProposta;

            _numeroProposta = numeroProposta;
            _logger.LogDebug("Dados base da proposta {NumeroProposta} carregados com sucesso.", _numeroProposta);

            return true;
        }

        protected void EnsurePropostaExiste(int numeroProposta)
        {
            if (!SetDadosBaseProposta(numeroProposta))
            {
                throw new NotFoundException($"Proposta {numeroProposta} não encontrada ou inválida.");
            }
        }

        /// <summary>
        /// If no proposal has been loaded, GetValueOrDefault yields 0, which SetDadosBaseProposta
        /// rejects, so the call throws NotFoundException instead of returning false. Errors from
        /// the client lookup are logged with the client code, and the method then returns false.
        /// </summary>
        protected bool TryGetClienteProposta(out IBaseCliente? cliente)
        {
            EnsurePropostaExiste(_numeroProposta.GetValueOrDefault());

            cliente = null;
            try
            {
                cliente = _clienteService.ConsultarDadosBase_Codigo(DadosBaseProposta!.CodigoCliente);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Erro ao consultar dados do cliente para a proposta {NumeroProposta} - Cliente {Cliente}",
                    _numeroProposta, DadosBaseProposta?.CodigoCliente ?? 0);
            }

            return cliente != null;
        }

        /// <summary>
        /// Works like TryGetClienteProposta, but for the employer: it throws NotFoundException when
        /// no proposal is loaded and otherwise reports lookup failures as false. The error log here
        /// carries only the proposal number.
        /// </summary>
        protected bool TryGetEmpregadorProposta(out IEmpregador? empregador)
        {
            EnsurePropostaExiste(_numeroProposta.GetValueOrDefault());

            empregador = null;
            try
            {
                empregador = _empregadorService.Consultar(DadosBaseProposta!.CodigoEmpregador);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Erro ao consultar dados do empregador para a proposta {NumeroProposta} ",
                    _numeroProposta);
            }

            return empregador != null;
        }
    }
}
