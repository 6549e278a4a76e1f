namespace nfse_dorvanix {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ConsultarLoteRpsEnvio", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarLoteRpsEnvio {
        
        /// <remarks/>
        public tcIdentificacaoPrestador Prestador;
        
        /// <remarks/>
        public string Protocolo;
    }
}
