/*
 * Returns the processors named by every ProcessadoraMargemVinculadaAttribute on a
 * ParametrosConsignacaoOnline member. It is the reverse lookup of ObterParametrosParaProcessadora.
 */
using IXTEREN.Padrao.Atributos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IXTEREN.Padrao.Tipos;

public static class ParametrosConsignacaoOnlineExtensions
{
    public static ProcessadoraMargem[] ObterProcessadoraMargem(this ParametrosConsignacaoOnline pLayout)
    {
        // A value with no named field, or a member without the attribute, yields an empty array
        // rather than null.
        var memberInfo = pLayout.GetType().GetField(pLayout.ToString());
        if (memberInfo == null)
            return Array.Empty<ProcessadoraMargem>();

        var attrs = memberInfo.GetCustomAttributes(typeof(ProcessadoraMargemVinculadaAttribute), false);

        if (attrs == null || attrs.Length == 0)
            return Array.Empty<ProcessadoraMargem>();

        var res = new List<ProcessadoraMargem>();
        res.AddRange(attrs.Select(x => ((ProcessadoraMargemVinculadaAttribute)x).ProcessadoraMargem));
        return res.ToArray();
    }
}
