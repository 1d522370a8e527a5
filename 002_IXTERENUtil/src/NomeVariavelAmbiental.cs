/*
 * Holds the fixed key names, all prefixed "GERAL.", under which general system settings are looked
 * up.
 */
namespace IXTEREN.Util
{
    public class NomeVariavelAmbiental
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the value at run
        /// time instead of copying it at compile time.
        /// </summary>
        public static readonly string NomeTecnicoSistema = "GERAL.NOMETECNICOSISTEMA";
        public static readonly string NomeSistema = "GERAL.NOMESISTEMA";
        public static readonly string CodigoSistema = "GERAL.CODSISTEMA";
        public static readonly string RotinasDisponiveis = "GERAL.ROTINASDISPONIVEIS";
        public static readonly string UtilizaAuditoria = "GERAL.UTILIZAAUDITORIA";
        public static readonly string ProcessosDisponiveis = "GERAL.PROCESSOSDISPONIVEIS";
        public static readonly string RotinasIndisponiveis = "GERAL.ROTINASINDISPONIVEIS";
        public static readonly string ImagemFundo = "GERAL.IMAGEMFUNDO";
        public static readonly string ExibeImgFundoMenu = "GERAL.EXIBEIMGFUNDOMENU";
        public static readonly string UsuarioVisualizaImagemFundo = "GERAL.USUARIOVISUALIZAIMAGEMFUNDO";
        public static readonly string TimeOut = "GERAL.TIMEOUT";
        /// <summary>
        /// The property name differs from the stored key text, so searches must use the string
        /// value.
        /// </summary>
        public static readonly string TipoAutenticacao = "GERAL.AUTHETICATION_MODE";
    }
}
