/*
 * Exposes the TipoChavePix values as an array or as a list.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Tipos;
public static class TipoChavePixExtensions
{
    public static Array GetValues()
        => Enum.GetValues(typeof(TipoChavePix));

    public static List<TipoChavePix> GetList()
    {
        // The cast holds because Enum.GetValues returns an array typed as the enum itself.
        TipoChavePix[] values = (TipoChavePix[])GetValues();

        List<TipoChavePix> listOfValues = new List<TipoChavePix>(values.Length);
        listOfValues.AddRange(values);

        return listOfValues;
    }
}
