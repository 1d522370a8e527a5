/*
 * Defines a serializable routine record (system, routine name, descriptions, menu text, level) and
 * a list type that holds routines behind the IListaRotinas interface.
 */
using System;
using System.Collections.Generic;
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Padrao.DML
{
    [Serializable]
    public class Rotina : IRotina
    {
        public string NomeSistema { get; set; }
        public string NomeRotina { get; set; }
        public string DescricaoRotina { get; set; }
        public string DescricaoMenu { get; set; }
        public string Nivel { get; set; }
    }

    [Serializable]
    public class Rotinas : List<IRotina>, IListaRotinas
    {
        public Rotinas() : base()
        {
        }

        /// <summary>
        /// Copies the items of pList into the new list, so later changes to pList do not affect it;
        /// a null pList throws ArgumentNullException.
        /// </summary>
        public Rotinas(List<IRotina> pList) : base(pList)
        {
        }
    }
}
