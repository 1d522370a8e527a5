/*
 * Classifies LayoutConsignacao values into provider families with plain switches, and reads the
 * margin processor linked to a value through the ProcessadoraMargemVinculadaAttribute on its enum
 * field.
 */
using IXTEREN.Padrao.Atributos;
using System;
using System.Linq;
using System.Reflection;

namespace IXTEREN.Padrao.Tipos;

public static class LayoutConsignacaoExtensions
{
    /// <summary>
    /// Listed members match directly. Any other member matches when its lowercased name contains
    /// "qitech", so new members named that way need no new case.
    /// </summary>
    public static bool IsQiTech(this LayoutConsignacao layout) =>
        layout switch
        {
            LayoutConsignacao.CymerexContratoQiTech => true,
            LayoutConsignacao.QiTech_CLT => true,

            LayoutConsignacao.Exercito_QiTech => true,

            _ => layout.ToString().ToLower().Contains("qitech"),
        };

    public static bool IsUy3(this LayoutConsignacao layout) =>
        layout switch
        {
            LayoutConsignacao.Exercito_UY3 => true,

            LayoutConsignacao.Welravo_UY3 => true,

            _ => layout.ToString().ToLower().Contains("uy3"),
        };

    /// <summary>
    /// There is no name fallback here, so a new Exercito member returns false until it is added to
    /// this list.
    /// </summary>
    public static bool IsExercito(this LayoutConsignacao layout) =>
        layout switch
        {
            LayoutConsignacao.Exercito_BPO => true,
            LayoutConsignacao.Exercito_SAA => true,
            LayoutConsignacao.Exercito => true,
            LayoutConsignacao.Exercito_QiTech => true,
            LayoutConsignacao.Exercito_UY3 => true,

            _ => false,
        };

    public static ProcessadoraMargem ObterProcessadoraMargem(this LayoutConsignacao pLayout)
    {
        // A value that is not a named member formats as digits, so GetField finds nothing and
        // NaoDefinido is returned.
        var memberInfo = pLayout.GetType().GetField(pLayout.ToString());
        if (memberInfo == null)
            return ProcessadoraMargem.NaoDefinido;

        var attrs = memberInfo.GetCustomAttributes(typeof(ProcessadoraMargemVinculadaAttribute), false);

        if (attrs == null || attrs.Length == 0)
            return ProcessadoraMargem.NaoDefinido;

        var atributo = attrs.First() as ProcessadoraMargemVinculadaAttribute;
        return atributo.ProcessadoraMargem;
    }
}
