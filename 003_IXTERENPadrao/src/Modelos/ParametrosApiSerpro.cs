/*
 * Holds URLSerpro plus the CodigoConsignataria and SenhaConsignataria values that
 * IParametrosApiSerpro exposes.
 */
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Padrao.Modelos;

public class ParametrosApiSerpro : IParametrosApiSerpro
{
    public string URLSerpro { get; set ; }
    public string CodigoConsignataria { get; set; }
    public string SenhaConsignataria { get; set; }
}
