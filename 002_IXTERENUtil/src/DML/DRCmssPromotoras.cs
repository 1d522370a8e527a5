/*
 * Carries one promoter's codes, name and CNPJ, plus a list type that holds several of them. Two
 * read-only strings join the code and name for display.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Util.DML
{
    /// <summary>
    /// Classe que representa os dados da promotora.
    /// Originada na proc: NET_IW_SP_CMSSPROMOTORAS_S
    /// </summary>
    [Serializable]
    //Pai
    public class CmssPromotora
    {
        public int CodigoBackOffice { get; set; }

        public int CodigoPromotora { get; set; }

        public int CodigoComissionado { get; set; }

        public string NomePromotora { get; set; }

        public string CodigoEDescricao
        {
            // With CodigoPromotora 42 and NomePromotora null this gives "42 - ", since string
            // concatenation treats null as empty.
            get { return CodigoPromotora + " - " + NomePromotora; }
        }

        public string CodigoSTREDescricao
        {
            // Pads the code to six digits, so 42 becomes "000042 - " followed by the name; codes
            // longer than six digits are not cut.
            get { return CodigoPromotora.ToString().PadLeft(6, '0') + " - " + NomePromotora; }
        }

        public string CNPJ { get; set; }
    }

    [Serializable]
    //Filho
    public class CmssPromotoras : List<CmssPromotora>
    {
        public CmssPromotoras() : base()
        {
        }

        /// <summary>
        /// Copies the elements of pList into the new list; passing null throws
        /// ArgumentNullException.
        /// </summary>
        public CmssPromotoras(List<CmssPromotora> pList) : base(pList)
        {
        }
    }
}
