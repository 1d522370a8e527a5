/*
 * Prepares request objects for a margin and consignment API without sending anything. Two static
 * builders, one for reservation and one for liquidation or cancellation, copy caller arguments and
 * codes from IDadosConsignacao into new request instances. In both builders, the agreement's own
 * user and password replace the ParametrosApiZetra ones whenever they are not blank. The nested
 * classes for query, alteration and lookup have no builder and are plain property bags that the
 * caller fills.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Padrao.Modelos.Parceiros
{
    [DataContract]
    public class ZetraSoftModels
    {
        /// <summary>
        /// Cria a requisição para a API reservar margem
        /// </summary>
        public static ReservarMargemZetraRequest CreateReservarMargemZetraRequest(int numeroProposta, ParametrosApiZetra parametros, IXTEREN.Padrao.Interfaces.IDadosConsignacao dadosConsignacao, string matricula, string senhaServidor, string cpf, double valorParcela, double valorLiberado, int prazo, int carencia, string adeIdentificador, bool reserva)
        {
            // Builds the reservation request. Nothing is validated, so CPF, amounts, term and
            // grace period pass through unchanged, and a null dadosConsignacao throws
            // NullReferenceException on its first read.
            var reservarMargemZetraRequest = new ReservarMargemZetraRequest();
            // The ?. operator lets parametros be null; both credentials then start null and are
            // set only if the agreement supplies its own.
            var usuario = parametros?.Usuario;
            var senha = parametros?.Senha;

            //Verifica se o convenio tem um login diferente
            if (!string.IsNullOrWhiteSpace(dadosConsignacao.UsuarioConvenio))
            {
                // A blank or whitespace-only UsuarioConvenio keeps the user from parametros. User
                // and password are overridden independently, so a request can combine the
                // agreement's user with the default password.
                usuario = dadosConsignacao.UsuarioConvenio;
            }
            //Verifica se o convenio tem uma senha diferente
            if (!string.IsNullOrWhiteSpace(dadosConsignacao.SenhaConvenio))
            {
                senha = dadosConsignacao.SenhaConvenio;
            }
            
            reservarMargemZetraRequest.NumeroProposta = numeroProposta;
            reservarMargemZetraRequest.Cliente = dadosConsignacao.CodCliente;
            reservarMargemZetraRequest.Convenio = dadosConsignacao.CodConvenio;
            reservarMargemZetraRequest.Usuario = usuario;
            reservarMargemZetraRequest.Senha = senha;
            reservarMargemZetraRequest.Matricula = matricula;
            reservarMargemZetraRequest.SenhaServidor = senhaServidor;
            reservarMargemZetraRequest.CPF = cpf;
            reservarMargemZetraRequest.ValorParcela = valorParcela;
            reservarMargemZetraRequest.ValorLiberado = valorLiberado;
            reservarMargemZetraRequest.Prazo = prazo;
            reservarMargemZetraRequest.Carencia = carencia;
            reservarMargemZetraRequest.AdeIdentificador = adeIdentificador;
            // CodigoServico and CodigoVerba come from the consignment data, like the client and
            // agreement codes.
            reservarMargemZetraRequest.CodigoServico = dadosConsignacao.CodServico;
            reservarMargemZetraRequest.CodigoVerba = dadosConsignacao.CodVerba;
            return reservarMargemZetraRequest;
        }

        /// <summary>
        /// Cria a requisição para a API liquidar/cancelar
        /// </summary>
        public static LiquidarCancelarConsignacaoZetraRequest CreateLiquidarCancelarConsignacaoRequest(int pNumeroProposta, ParametrosApiZetra parametros, IXTEREN.Padrao.Interfaces.IDadosConsignacao dadosConsignacao, string ade, string adeIdentificador, bool reserva)
        {
            // Builds the liquidation or cancellation request. Unlike the reservation builder,
            // parametros is read without ?., so it must not be null, or NullReferenceException is
            // thrown before the agreement credentials are checked.
            var liquidarCancelarConsignacaoZetraRequest = new LiquidarCancelarConsignacaoZetraRequest();
            var usuario = parametros.Usuario;
            var senha = parametros.Senha;

            //Verifica se o convenio tem um login diferente
            if (!string.IsNullOrWhiteSpace(dadosConsignacao.UsuarioConvenio))
            {
                // Follows the same override rule as the reservation builder: only non-blank
                // agreement credentials replace those from parametros.
                usuario = dadosConsignacao.UsuarioConvenio;
            }
            //Verifica se o convenio tem uma senha diferente
            if (!string.IsNullOrWhiteSpace(dadosConsignacao.SenhaConvenio))
            {
                senha = dadosConsignacao.SenhaConvenio;
            }
            
            liquidarCancelarConsignacaoZetraRequest.NumeroProposta = pNumeroProposta;
            liquidarCancelarConsignacaoZetraRequest.Cliente = dadosConsignacao.CodCliente;
            liquidarCancelarConsignacaoZetraRequest.Convenio = dadosConsignacao.CodConvenio;
            liquidarCancelarConsignacaoZetraRequest.Usuario = usuario;
            liquidarCancelarConsignacaoZetraRequest.Senha = senha;
            liquidarCancelarConsignacaoZetraRequest.AdeNumero = ade;
            liquidarCancelarConsignacaoZetraRequest.AdeIdentificador = adeIdentificador;
            // Every request built here gets motive code "99"; reserva only picks the note text,
            // where true gives "Cancelamento da reserva" and false gives "Liquidaçao da
            // consignação".
            liquidarCancelarConsignacaoZetraRequest.CodigoMotivoOperacao = "99";
            liquidarCancelarConsignacaoZetraRequest.ObsMotivoOperacao = reserva ? "Cancelamento da reserva" : "Liquidaçao da consignação";
            return liquidarCancelarConsignacaoZetraRequest;
        }

        #region reservar margem

        /// <summary>
        /// CreateReservarMargemZetraRequest sets every property of this class. Amounts are double,
        /// so a value such as 0.1 is stored as a binary approximation.
        /// </summary>
        public class ReservarMargemZetraRequest
        {
            public int NumeroProposta { get; set; }
            public string Cliente { get; set; }
            public string Convenio { get; set; }
            public string Usuario { get; set; }
            public string Senha { get; set; }
            public string Matricula { get; set; }
            public string SenhaServidor { get; set; }
            public string CPF { get; set; }
            public double ValorParcela { get; set; }
            public double ValorLiberado { get; set; }
            public int Prazo { get; set; }
            public int Carencia { get; set; }
            public string CodigoServico { get; set; }
            public string CodigoVerba { get; set; }
            public string AdeIdentificador { get; set; }
        }

        #endregion

        #region consultar margem
        /// <summary>
        /// No builder here creates this query request, so the caller fills it. It has the
        /// reservation fields except ValorLiberado, Prazo, Carencia and AdeIdentificador.
        /// </summary>
        public class ConsultarMargemZetraRequest
        {
            public int NumeroProposta { get; set; }
            public string Cliente { get; set; }
            public string Convenio { get; set; }
            public string Usuario { get; set; }
            public string Senha { get; set; }
            public string Matricula { get; set; }
            public string SenhaServidor { get; set; }
            public string CPF { get; set; }
            public double ValorParcela { get; set; }
            public string CodigoServico { get; set; }
            public string CodigoVerba { get; set; }
        }
        #endregion

        #region alterar consignacao

        /// <summary>
        /// Alteration request filled by the caller. It holds both AdeIdentificador and
        /// NovoAdeIdentificador, new amounts, term and grace period, and a Reserva flag stored as a
        /// field, whereas the cancellation builder uses its reserva argument only to pick the note
        /// text.
        /// </summary>
        public class AlterarConsignacaoZetraRequest
        {
            public int NumeroProposta { get; set; }
            public string Cliente { get; set; }
            public string Convenio { get; set; }
            public string Usuario { get; set; }
            public string Senha { get; set; }
            public string AdeNumero { get; set; }
            public string AdeIdentificador { get; set; }
            public string NovoAdeIdentificador { get; set; }
            public double ValorParcela { get; set; }
            public double ValorLiberado { get; set; }
            public int Prazo { get; set; }
            public int Carencia { get; set; }
            public string SenhaServidor { get; set; }
            public string CodigoMotivoOperacao { get; set; }
            public string ObsMotivoOperacao { get; set; }
            public bool Reserva { get; set; }
        }
        #endregion

        #region liquidar/cancelar consignacao
        /// <summary>
        /// CreateLiquidarCancelarConsignacaoRequest sets every property here, including the fixed
        /// motive code and the note chosen from reserva.
        /// </summary>
        public class LiquidarCancelarConsignacaoZetraRequest
        {
            public int NumeroProposta { get; set; }
            public string Cliente { get; set; }
            public string Convenio { get; set; }
            public string Usuario { get; set; }
            public string Senha { get; set; }
            public string AdeNumero { get; set; }
            public string AdeIdentificador { get; set; }
            public string CodigoMotivoOperacao { get; set; }
            public string ObsMotivoOperacao { get; set; }
        }
        #endregion

        #region Buscar Consignacao por codigo
        /// <summary>
        /// Lookup request with no builder here. It combines Matricula and CPF with AdeNumero and
        /// AdeIdentificador and has no amount fields.
        /// </summary>
        public class BuscarConsignacaoZetraRequest
        {
            public int NumeroProposta { get; set; }
            public string Cliente { get; set; }
            public string Convenio { get; set; }
            public string Usuario { get; set; }
            public string Senha { get; set; }
            public string Matricula { get; set; }
            public string CPF { get; set; }
            public string AdeNumero { get; set; }
            public string AdeIdentificador { get; set; }
        }
        #endregion
    }
}
