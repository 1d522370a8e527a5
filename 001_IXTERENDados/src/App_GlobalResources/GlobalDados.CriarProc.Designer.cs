namespace IXTEREN.Dados.App_GlobalResources {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    public partial class GlobalDados {
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a A chave que você está procurando não foi encontrada. &lt;br&gt;Einstein não está conseguindo localizar a chave do ambiente. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_CRIAPROC_CHAVE_NAO_ENCONTRADA {
            get {
                return ResourceManager.GetString("ERRO_CRIAPROC_CHAVE_NAO_ENCONTRADA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreram erros na execução do arquivo {0}.&lt;br&gt;{1}.&lt;br&gt;Alias: {2}, Código de instalação: {3}.&lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_CRIAPROC_CRIACAO_PROC1 {
            get {
                return ResourceManager.GetString("ERRO_CRIAPROC_CRIACAO_PROC1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro na criação das Stored Procedures de Wizards. &lt;br&gt;Alias: {0}, Código de instalação: {1}.&lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_CRIAPROC_CRIACAO_PROC2 {
            get {
                return ResourceManager.GetString("ERRO_CRIAPROC_CRIACAO_PROC2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreram erros na execução do arquivo {0}.&lt;br&gt;{1}.&lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_CRIAPROC_CRIACAO_TRIGGER {
            get {
                return ResourceManager.GetString("ERRO_CRIAPROC_CRIACAO_TRIGGER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Foram encontradas mais de uma DLL para o mesmo alias e código de instalação. &lt;br&gt;Verifique o arquivo {0}, campo {1} e comentário {2}. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_CRIAPROC_DLL_DUPLICADA {
            get {
                return ResourceManager.GetString("ERRO_CRIAPROC_DLL_DUPLICADA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreram erros e/ou warnings na execução da DLL {0}.&lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_CRIAPROC_ERROS_E_WARNINGS {
            get {
                return ResourceManager.GetString("ERRO_CRIAPROC_ERROS_E_WARNINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreram erros na criação das Stored Procedures da DLL {0}.&lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_CRIAPROC_GENERICO {
            get {
                return ResourceManager.GetString("ERRO_CRIAPROC_GENERICO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a A pasta escolhida para a atualização {0} não existe &lt;br&gt;ou não contém DLLs. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento.
        /// </summary>
        public static string ERRO_CRIAPROC_PASTA_SQL_INCORRETO {
            get {
                return ResourceManager.GetString("ERRO_CRIAPROC_PASTA_SQL_INCORRETO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreram erros ao tentar criar as stored procedures auxiliares no ambiente {0}, código de instalação {1}.&lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_INST_AUX {
            get {
                return ResourceManager.GetString("ERRO_INST_AUX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O método solicitado para a instância {0} do {1}.&lt;br&gt;não foi implementado.
        /// </summary>
        public static string ERRO_GERAL_METODO_NAO_IMPLEMENTADO {
            get {
                return ResourceManager.GetString("ERRO_GERAL_METODO_NAO_IMPLEMENTADO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O objeto {0} é nulo.
        /// </summary>
        public static string ERRO_GERAL_OBJETO_NULO {
            get {
                return ResourceManager.GetString("ERRO_GERAL_OBJETO_NULO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Mensagem de erro:&lt;br&gt;[{0}]{1}&lt;br&gt;&lt;br&gt;Mensagem de nível 2:&lt;br&gt;{2}.
        /// </summary>
        public static string ERRO_MBS {
            get {
                return ResourceManager.GetString("ERRO_MBS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O nome da Stored Procedure deve conter menos que 116 caracteres. &lt;br&gt;Contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_PROCEDURE_COMPRIMENTO_NOME {
            get {
                return ResourceManager.GetString("ERRO_PROCEDURE_COMPRIMENTO_NOME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Comando inválido recebido na camada de serviço de regra de acesso. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_REGRAACESSO_COMANDO_INVALIDO {
            get {
                return ResourceManager.GetString("ERRO_REGRAACESSO_COMANDO_INVALIDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Falha na camada de serviço de regra de acesso. &lt;br&gt;Não existe regra de acesso para o alias atual. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_REGRAACESSO_FALHA_ALIAS {
            get {
                return ResourceManager.GetString("ERRO_REGRAACESSO_FALHA_ALIAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Falha na camada de serviço de regra de acesso. &lt;br&gt;Não existe regra de acesso para o alias &apos;{0}&apos; e para o código de instalação {1}. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_REGRAACESSO_FALHA_ALIAS_INSTALACAO {
            get {
                return ResourceManager.GetString("ERRO_REGRAACESSO_FALHA_ALIAS_INSTALACAO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Falha na camada de serviço de regra de acesso.&lt;br&gt;O alias solicitado não está presente no código-fonte. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_REGRAACESSO_INDISPONIVEL_ALIAS {
            get {
                return ResourceManager.GetString("ERRO_REGRAACESSO_INDISPONIVEL_ALIAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Falha na camada de serviço de regra de acesso.&lt;br&gt;O alias solicitado não está presente no código-fonte. &lt;br&gt;O alias é: {0}, listado para o código de instalação {1}. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_REGRAACESSO_INDISPONIVEL_ALIAS_INSTALACAO {
            get {
                return ResourceManager.GetString("ERRO_REGRAACESSO_INDISPONIVEL_ALIAS_INSTALACAO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Falha na camada de serviço de regra de acesso. &lt;br&gt;Parâmetros inválidos para o alias atual. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_REGRAACESSO_PARAMETROS_INVALIDOS {
            get {
                return ResourceManager.GetString("ERRO_REGRAACESSO_PARAMETROS_INVALIDOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Comando solicitado, {0}, não existe na camada de serviço de regra de acesso. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_REGRAACESSO_SCRIPT_ALIAS {
            get {
                return ResourceManager.GetString("ERRO_REGRAACESSO_SCRIPT_ALIAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Comando solicitado, {0}, não existe na camada de serviço de regra de acesso. &lt;br&gt;Comando listado para o código de instalação {1}. &lt;br&gt;Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_REGRAACESSO_SCRIPT_ALIAS_INSTALACAO {
            get {
                return ResourceManager.GetString("ERRO_REGRAACESSO_SCRIPT_ALIAS_INSTALACAO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Domínio ou usuário/senha são inválidos. 
        ///
        ///Se o problema persistir, contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_WCFAMBIENTE_CREDENCIAIS_INVALIDAS {
            get {
                return ResourceManager.GetString("ERRO_WCFAMBIENTE_CREDENCIAIS_INVALIDAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Parâmetros código do ambiente, usuário ou senha se encontram vazios &lt;br&gt;Contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_WCFAMBIENTE_CREDENCIAIS_VAZIAS {
            get {
                return ResourceManager.GetString("ERRO_WCFAMBIENTE_CREDENCIAIS_VAZIAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro em camada de serviço WCF. &lt;br&gt;Contate a área de Desenvolvimento..
        /// </summary>
        public static string ERRO_WFC_GENERICO {
            get {
                return ResourceManager.GetString("ERRO_WFC_GENERICO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Alias: {0}&lt;br&gt;.
        /// </summary>
        public static string MSG_CRIAPROC_ALIAS {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_ALIAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Criando Stored Procedures da DLL {0}....
        /// </summary>
        public static string MSG_CRIAPROC_CRIACAO_PROC {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_CRIACAO_PROC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Criando Stored Procedures no ambiente {0}....
        ///
        ///Novo código de ambiente: {1}
        ///Nova conexão: {2}.
        /// </summary>
        public static string MSG_CRIAPROC_CRIACAO_PROC_AMBIENTE {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_CRIACAO_PROC_AMBIENTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Inicio da criação das Stored Procedurs. //RELEASE NOTES.
        /// </summary>
        public static string MSG_CRIAPROC_INSTALACAO {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_INSTALACAO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Criando {0}....
        /// </summary>
        public static string MSG_CRIAPROC_REGRA_CRIACAO_PROC {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_REGRA_CRIACAO_PROC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Criação bem sucedida.
        ///
        ///Warnings: {0}
        ///
        ///Erros: {1}.
        /// </summary>
        public static string MSG_CRIAPROC_SUCESSO {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_SUCESSO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Criação de Stored Procedurs concluída.
        /// </summary>
        public static string MSG_CRIAPROC_TERMINO {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_TERMINO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Criação de Stored Procedurs concluída com {0} warnings !.
        /// </summary>
        public static string MSG_CRIAPROC_TERMINO_AVISO {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_TERMINO_AVISO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Criação de Stored Procedurs concluída com {0} erros e {1} warnings !.
        /// </summary>
        public static string MSG_CRIAPROC_TERMINO_ERRO {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_TERMINO_ERRO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Criação de Stored Procedurs concluída com {0} erros !.
        /// </summary>
        public static string MSG_CRIAPROC_TERMINO_ERRO_AVISO {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_TERMINO_ERRO_AVISO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro != Criado.
        /// </summary>
        public static string MSG_CRIAPROC_WARNING {
            get {
                return ResourceManager.GetString("MSG_CRIAPROC_WARNING", resourceCulture);
            }
        }
    }
}
