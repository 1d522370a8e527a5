/*
 * Finds every ParametrosConsignacaoOnline member whose ProcessadoraMargemVinculadaAttribute names
 * the given processor, scanning all enum fields by reflection on each call.
 */
using IXTEREN.Padrao.Atributos;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace IXTEREN.Padrao.Tipos;

public static class ProcessadoraMargemExtensions
{
    public static List<ParametrosConsignacaoOnline> ObterParametrosParaProcessadora(this ProcessadoraMargem processadora)
    {
        var values = Enum.GetValues(typeof(ParametrosConsignacaoOnline));
        var parametrosMargem = new List<ParametrosConsignacaoOnline>();

        foreach (ParametrosConsignacaoOnline item in values)
        {
            var memberInfo = typeof(ParametrosConsignacaoOnline).GetField(item.ToString());
            if (memberInfo == null)
                continue;

            // A member can carry several attributes, and the break adds it once even if more than
            // one of them names the processor.
            foreach (var attr in memberInfo.GetCustomAttributes(typeof(ProcessadoraMargemVinculadaAttribute), false))
            {
                var atributo = attr as ProcessadoraMargemVinculadaAttribute;
                if (atributo != null && atributo.ProcessadoraMargem == processadora)
                {
                    parametrosMargem.Add(item);
					break;
                }
            }
        }
        // The list is empty when no member is linked to the processor.
        return parametrosMargem;
    }
}
