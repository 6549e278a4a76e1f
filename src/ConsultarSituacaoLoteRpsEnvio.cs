namespace nfse_dorvanix {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ConsultarSituacaoLoteRpsEnvio", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarSituacaoLoteRpsEnvio {
        
        /// <remarks/>
        public tcIdentificacaoPrestador Prestador;
        
        /// <remarks/>
        public string Protocolo;
    }
}
