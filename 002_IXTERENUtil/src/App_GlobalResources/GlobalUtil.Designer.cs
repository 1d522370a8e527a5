namespace IXTEREN.Util.App_GlobalResources {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class GlobalUtil {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GlobalUtil() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IXTEREN.Util.App_GlobalResources.GlobalUtil", typeof(GlobalUtil).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usem essa classe de recurso fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ERRO_EXTENSOES_DEFAULT_NAO_ENCONTRADO {
            get {
                return ResourceManager.GetString("ERRO_EXTENSOES_DEFAULT_NAO_ENCONTRADO", resourceCulture);
            }
        }
        
        public static string ERRO_EXTENSOES_ITEM_NAO_ENCONTRADO {
            get {
                return ResourceManager.GetString("ERRO_EXTENSOES_ITEM_NAO_ENCONTRADO", resourceCulture);
            }
        }
        
        public static string ERRO_REGISTROSOFTWARE_CHAVE_CRIPTOGRAFIA {
            get {
                return ResourceManager.GetString("ERRO_REGISTROSOFTWARE_CHAVE_CRIPTOGRAFIA", resourceCulture);
            }
        }
        
        public static string JDErro_CALCULOLOOPING1 {
            get {
                return ResourceManager.GetString("JDErro_CALCULOLOOPING1", resourceCulture);
            }
        }
        
        public static string JDErro_CALCULOLOOPING2 {
            get {
                return ResourceManager.GetString("JDErro_CALCULOLOOPING2", resourceCulture);
            }
        }
        
        public static string JDErro_CALCULOLOOPING3 {
            get {
                return ResourceManager.GetString("JDErro_CALCULOLOOPING3", resourceCulture);
            }
        }
        
        public static string JDErro_CALCULOLOOPING4 {
            get {
                return ResourceManager.GetString("JDErro_CALCULOLOOPING4", resourceCulture);
            }
        }
        
        public static string JDErro_CALCULOLOOPING5 {
            get {
                return ResourceManager.GetString("JDErro_CALCULOLOOPING5", resourceCulture);
            }
        }
        
        public static string JDErro_CAMPOOBRIGATORIO {
            get {
                return ResourceManager.GetString("JDErro_CAMPOOBRIGATORIO", resourceCulture);
            }
        }
        
        public static string JDErro_ERROALIASNAOENCONTRADO {
            get {
                return ResourceManager.GetString("JDErro_ERROALIASNAOENCONTRADO", resourceCulture);
            }
        }
        
        public static string JDErro_ERROCODAMBIENTENAOENCONTRADO {
            get {
                return ResourceManager.GetString("JDErro_ERROCODAMBIENTENAOENCONTRADO", resourceCulture);
            }
        }
        
        public static string JDErro_ERROCODBACKNAOENCONTRADO {
            get {
                return ResourceManager.GetString("JDErro_ERROCODBACKNAOENCONTRADO", resourceCulture);
            }
        }
        
        public static string JDErro_ERRODESCONHECIDO {
            get {
                return ResourceManager.GetString("JDErro_ERRODESCONHECIDO", resourceCulture);
            }
        }
        
        public static string JDErro_ERROGENERICO {
            get {
                return ResourceManager.GetString("JDErro_ERROGENERICO", resourceCulture);
            }
        }
        
        public static string JDErro_ERROGRAVARDADOS {
            get {
                return ResourceManager.GetString("JDErro_ERROGRAVARDADOS", resourceCulture);
            }
        }
        
        public static string JDErro_ERROINSERIRGRUPOSTUSU {
            get {
                return ResourceManager.GetString("JDErro_ERROINSERIRGRUPOSTUSU", resourceCulture);
            }
        }
        
        public static string JDErro_GRUPONAOCADASTRADO {
            get {
                return ResourceManager.GetString("JDErro_GRUPONAOCADASTRADO", resourceCulture);
            }
        }
        
        public static string JDErro_LIBMANORQUEZERO {
            get {
                return ResourceManager.GetString("JDErro_LIBMANORQUEZERO", resourceCulture);
            }
        }
        
        public static string JDErro_OPCZMANORQUEZERO {
            get {
                return ResourceManager.GetString("JDErro_OPCZMANORQUEZERO", resourceCulture);
            }
        }
        
        public static string JDErro_PARAMETROINVALIDO {
            get {
                return ResourceManager.GetString("JDErro_PARAMETROINVALIDO", resourceCulture);
            }
        }

        public static string MSG_ALTERACAO_SUCESSO {
            get {
                return ResourceManager.GetString("MSG_ALTERACAO_SUCESSO", resourceCulture);
            }
        }

        public static string MSG_INCLUSAO_SUCESSO {
            get {
                return ResourceManager.GetString("MSG_INCLUSAO_SUCESSO", resourceCulture);
            }
        }
    }
}
