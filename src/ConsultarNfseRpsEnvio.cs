namespace nfse_dorvanix {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ConsultarNfseRpsEnvio", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarNfseRpsEnvio {
        
        /// <remarks/>
        public tcIdentificacaoRps IdentificacaoRps;
        
        /// <remarks/>
        public tcIdentificacaoPrestador Prestador;
    }
}
