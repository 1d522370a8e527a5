/*
 * Defines an exception carrying a numeric error code and an optional field name, with static
 * helpers that build the message from localized resources and throw. GerarErro looks the code up
 * in DesErro, which fills in the extra text where the resource has a placeholder. It then wraps
 * the resulting message in a new JDErro.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Util
{
    [Serializable()]
    public class JDErro : Exception
    {
        /// <summary>
        /// DesErro knows codes 100 to 111; any other code gets the unknown-error text.
        /// </summary>
        public const int PARAMETROINVALIDO=100;
        public const int ERROGRAVARDADOS=101;
        public const int CAMPOOBRIGATORIO=102;
        public const int OPCZMANORQUEZERO=103;
        public const int LIBMANORQUEZERO=104;
        public const int CALCULOLOOPING=105;
        public const int ERROGENERICO=106;
        public const int GRUPONAOCADASTRADO=107;
        public const int ERROINSERIRGRUPOSTUSU = 108;
        public const int ERROCODBACKNAOENCONTRADO = 109;
        public const int ERROCODAMBIENTENAOENCONTRADO = 110;
        public const int ERROALIASNAOENCONTRADO = 111;

        private int coderro;
        private string campo;
        public int CodErro
        {
            get { return coderro; }
        }
        public string Campo
        {
            get { return campo; }
        }


        /// <summary>
        /// Leaves the code at 0 and Campo null.
        /// </summary>
        public JDErro(): base()
        {
        }
        public JDErro(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
        public JDErro(int pCodErro, string pErro)
            : base(pErro)
        {
            // The two-argument form stores an empty field name rather than null.
            campo = string.Empty;
            coderro = pCodErro;
        }

        public JDErro(string pCampo, int pCodErro, string pErro)
            : base(pErro)
        {
            campo = pCampo;
            coderro = pCodErro;
        }

        /// <summary>
        /// Never returns normally: every overload always throws.
        /// </summary>
        public static void GerarErro(string pCampo, int pCodErro, string pMesAux)
        {
            throw new JDErro(pCampo, pCodErro, JDErro.DesErro(pCodErro, pMesAux));
        }
        public static void GerarErro(int pCodErro, string pMesAux)
        {
            throw new JDErro(pCodErro, JDErro.DesErro(pCodErro, pMesAux));
        }

        public static void GerarErro(int pCodErro)
        {
            // An empty auxiliary text fills the placeholder with nothing.
            throw new JDErro(pCodErro, JDErro.DesErro(pCodErro, string.Empty));
        }

        /// <summary>
        /// Codes whose resource has a placeholder insert pMesAux through string.Format; codes 103,
        /// 104, 107 and 108 ignore it.
        /// </summary>
        public static string DesErro(int pCodErro, string pMesAux)
        {
            switch (pCodErro)
            {
                case PARAMETROINVALIDO:
                    return string.Format(App_GlobalResources.GlobalUtil.JDErro_PARAMETROINVALIDO, pMesAux);
                case ERROGRAVARDADOS:
                    return string.Format(App_GlobalResources.GlobalUtil.JDErro_ERROGRAVARDADOS, pMesAux);
                case CAMPOOBRIGATORIO:
                    return string.Format(App_GlobalResources.GlobalUtil.JDErro_CAMPOOBRIGATORIO, pMesAux);
                case OPCZMANORQUEZERO:
                    return App_GlobalResources.GlobalUtil.JDErro_OPCZMANORQUEZERO;
                case LIBMANORQUEZERO:
                    return App_GlobalResources.GlobalUtil.JDErro_LIBMANORQUEZERO;
                case CALCULOLOOPING:
                    // The looping message is five resource lines joined with Environment.NewLine.
                    return App_GlobalResources.GlobalUtil.JDErro_CALCULOLOOPING1 + Environment.NewLine + App_GlobalResources.GlobalUtil.JDErro_CALCULOLOOPING2 + Environment.NewLine + App_GlobalResources.GlobalUtil.JDErro_CALCULOLOOPING3 + Environment.NewLine + App_GlobalResources.GlobalUtil.JDErro_CALCULOLOOPING4 + Environment.NewLine + App_GlobalResources.GlobalUtil.JDErro_CALCULOLOOPING5;
                case ERROGENERICO:
                    return string.Format(App_GlobalResources.GlobalUtil.JDErro_ERROGENERICO, pMesAux);
                case GRUPONAOCADASTRADO:
                    return App_GlobalResources.GlobalUtil.JDErro_GRUPONAOCADASTRADO;
                case ERROINSERIRGRUPOSTUSU:
                    return App_GlobalResources.GlobalUtil.JDErro_ERROINSERIRGRUPOSTUSU;
                case ERROCODBACKNAOENCONTRADO:
                    return string.Format(App_GlobalResources.GlobalUtil.JDErro_ERROCODBACKNAOENCONTRADO, pMesAux);
                case ERROCODAMBIENTENAOENCONTRADO:
                    return string.Format(App_GlobalResources.GlobalUtil.JDErro_ERROCODAMBIENTENAOENCONTRADO, pMesAux);
                case ERROALIASNAOENCONTRADO:
                    return string.Format(App_GlobalResources.GlobalUtil.JDErro_ERROALIASNAOENCONTRADO, pMesAux);
                default:
                    // Unknown codes put the number itself, not pMesAux, into the message.
                    return string.Format(App_GlobalResources.GlobalUtil.JDErro_ERRODESCONHECIDO, pCodErro);
            }
          
        }
    }
}
