/*
 * Read-only user profile: identity and credentials, contact, access and user types, groups,
 * origin, active state, terms date, audit data, profile, approval level with its IAlcadaEsteira,
 * do-not-disturb query flags, external code, own-view flag, last access, status, IP blocking,
 * password-change date, audit flag and an MFA key.
 */
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util;
using System;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IUsuario
    {
        IUsuSenha UsuSenha { get;}

        int CodigoUsuario { get; }

        string Login { get; }

        string Senha { get; }

        string NomeUsuario { get; }

        string CodigoEDescricao { get; }

        string CPF { get; }

        DateTime DataNascimento { get; }

        string Email { get; }

        TipoAcessoUsuario TipoAcessoUsuario { get; }

        IEnumerable<IGrupoUsuario> GruposUsuario { get; }

        TipoUsuario TipoUsuario { get; }

        int CodigoOrigem { get; }

        string DescrOrigem { get; }

        bool Ativo { get; }

        DateTime DataTermoResponsabilidade { get; }

        /// <summary>
        /// Holds the creation and change dates and users for this record.
        /// </summary>
        IBaseCadastro DadosCadastro { get; }
        PerfilUsuario PerfilUsuario { get; }

        int CodigoAlcada { get; }

        bool ConsultaNaoPerturbeManual { get; }

        bool ConsultaNaoPerturbeBase { get; }

        IAlcadaEsteira AlcadaUsuario { get; }

        string CodigoExterno { get; }

        bool VisualizacaoPropria { get; }

        DateTime UltimoAcesso { get; }

        TipoSituacao Status { get; }

        bool BloqueiaIPAcesso { get; }

        /// <summary>
        /// Nullable, unlike UltimoAcesso and DataTermoResponsabilidade, so a user with no recorded
        /// password change reads as null.
        /// </summary>
        DateTime? UltimaAlteracaoSenha { get; }

        bool Auditoria { get; }

        #region TripleAuth

        /// <summary>
        /// The key used by the MFA check; it is read only through this interface.
        /// </summary>
        string MFASecretKey { get; }

        #endregion
    }
}
