using System;

namespace IXTEREN.Util.Atributos
{
    /// <summary>
    /// Atributo da rotina.
    /// Identifica a raiz das relações de filho da rotina, mantendo o histórico de relações da rotina.
    /// Identifica o nome da rota para abrir a página da rotina caso ela seja rota raiz de algum filho.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class RotaRotina : Attribute
    {
        /// <summary>
        /// Nome da tela da rotina que é listada na tela de Controle de Acesso.
        /// </summary>
        public string NomeRotinaAcesso { get; }
        
        /// <summary>
        /// Identifica os nomes das telas que serão linkadas nessa.
        /// </summary>
        public string[] Linked { get; }
        
        /// <summary>
        /// Nome técnico da rotina raiz, caso seja null considera a rotina como raiz.
        /// </summary>
        public string Root { get; }

        /// <summary>
        /// One field can carry several of these attributes. With no extra arguments linked is an
        /// empty array; it is null only if null is passed explicitly.
        /// </summary>
        public RotaRotina(string nomeRotinaAcesso, string root, params string[] linked)
        {
            NomeRotinaAcesso = nomeRotinaAcesso;
            Root = root;
            Linked = linked;
        }
    }
}
