namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Details of a failed partner API call. StatusCodeParceiro is nullable so that a failure with
    /// no HTTP response can still be described.
    /// </summary>
    public interface IIxterenException
    {
        //
        // Summary:
        //     Obtém o nome da api onde ocorreu o erro.
        public string ApiParceiro { get; }
        //
        // Summary:
        //     Obtém ação que deve ser realizada em caso de erro.
        public string AcaoNecessaria { get; }
        //
        // Summary:
        //     Obtém a fase.
        public string Fase { get; }
        //
        // Summary:
        //     Obtém a Url que deve ser redirecionada.
        public string UrlRedirecionar { get; }
        //
        // Summary:
        //     Obtém o statusCode da execução da requisição da Api parceira.
        public int? StatusCodeParceiro { get; }
        //
        // Summary:
        //     Obtém o erro descrito por API parceiro seja de negócio ou sistêmico.
        public string RespostaParceiro { get; }
        //
        // Summary:
        //     Obtém a mensagem formatada a respeito do erro da Api parceira.
        public string MensagemFormatadaErroApi { get; }
        //
        // Summary:
        //     Obtém o a mensagem em caso de erro(intencional ou sistêmico), seja de negócio
        //     ou sistêmico da Api parceira.
        public string MensagemParceiroApi { get; }
    }
}
