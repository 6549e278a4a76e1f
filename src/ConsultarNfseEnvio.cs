namespace nfse_dorvanix {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ConsultarNfseEnvio", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarNfseEnvio {
        
        /// <remarks/>
        public tcIdentificacaoPrestador Prestador;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumeroNfse;
        
        /// <remarks/>
        public ConsultarNfseEnvioPeriodoEmissao PeriodoEmissao;
        
        /// <remarks/>
        public tcIdentificacaoTomador Tomador;
        
        /// <remarks/>
        public tcIdentificacaoIntermediarioServico IntermediarioServico;
    }
}
