namespace IXTEREN.Padrao {

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class GEDRequest {
        [Newtonsoft.Json.JsonProperty("nomeArquivoCompleto", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NomeArquivoCompleto { get; set; }
    
        [Newtonsoft.Json.JsonProperty("numeroProposta", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumeroProposta { get; set; }
    
        [Newtonsoft.Json.JsonProperty("arquivoBase64", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ArquivoBase64 { get; set; }
    
        [Newtonsoft.Json.JsonProperty("retornarPath", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool RetornarPath { get; set; }
    }
    
}
