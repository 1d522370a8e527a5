/*
 * Models the XML access-rules file, whose root element is Regras_de_acesso, as a list of Regra
 * entries. Each entry has an ID, a return type, an alias and param child elements. Both
 * BuscarIndex overloads use binary search, so the list must already be sorted in the order defined
 * by Regra.CompareTo: ID first, then alias.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Dados.Infraestrutura
{
    public class Regra : IComparable<Regra>
    {
        [XmlAttribute("ID")]
        public string IDProc { get; set; }
        [XmlAttribute("Tipo_Retorno")]
        public string TipoRetorno { get; set; }
        [XmlAttribute("Alias")]
        public string Alias { get; set; }
        [XmlElement("param")]
        public List<RegraParametro> Parametros;

        /// <summary>
        /// Constructor 
        /// </summary>
        public Regra()
        {
            this.Parametros = new List<RegraParametro>();
        }

        /// <summary>
        /// method used to sorting item Regra
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(Regra other)
        {
            // Orders by IDProc and breaks ties by Alias. For example, (P1,"B;") sorts after
            // (P1,"A;"), and both sort before (P2,"A;").
            int DoNameCompare = this.IDProc.CompareTo(other.IDProc);

            if (DoNameCompare == 0)
            {
                return this.Alias.CompareTo(other.Alias);
            }
            else
            {
                return DoNameCompare;
            }
        }
    }

    [XmlRoot("Regras_de_acesso")]
    public class RegraAcessoLista : List<Regra>
    {
        public int BuscarIndex(String pProc)
        {
            // The ID-only comparer matches any rule with this ID, whatever its alias.
            return BinarySearch(new Regra { IDProc = pProc }, new RegraProc());
        }

        public int BuscarIndex(String pProc, String pAlias)
        {
            // The default comparer needs an exact match on both ID and alias. A negative result
            // means that pair is absent.
            return BinarySearch(new Regra { IDProc = pProc, Alias = pAlias });
        }
    }

    public class RegraParametro
    {
        [XmlAttribute("Nome")]
        public string Nome { get; set; }
        [XmlAttribute("Tipo")]
        public string Tipo { get; set; }
        [XmlAttribute("TipoParam")]
        public string TipoParametro { get; set; }
    }

    /// <summary>
    /// Compare Regra items by IDProc only, used to search an item by its ID
    /// </summary>
    public class RegraProc : System.Collections.Generic.IComparer<Regra>
    {
        public int Compare(Regra x, Regra y)
        {
            return x.IDProc.CompareTo(y.IDProc);
        }
    }
}
