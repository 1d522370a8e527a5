namespace IXTEREN.Padrao {

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class ArquivoResponse {
        [Newtonsoft.Json.JsonProperty("baseResponse", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public BaseResponse BaseResponse { get; set; }
    
        [Newtonsoft.Json.JsonProperty("arquivoBase64", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ArquivoBase64 { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pathArquivos", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> PathArquivos { get; set; }
    }
    
}
