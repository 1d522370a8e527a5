/*
 * Attribute carrying a string value for an enum member; EnumUtil.RetornarEnumStringValor reads it
 * back.
 */
using System;

namespace IXTEREN.Util.DML
{
    public class EnumStringValor : Attribute
    {
        private string p_sValor;

        public string Valor
        {
            get
            {
                return this.p_sValor;
            }
        }

        public EnumStringValor(string pValor)
        {
            this.p_sValor = pValor;
        }
    }
}
