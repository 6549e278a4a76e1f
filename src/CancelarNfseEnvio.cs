namespace nfse_dorvanix {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("CancelarNfseEnvio", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class CancelarNfseEnvio {
        
        /// <remarks/>
        public tcPedidoCancelamento Pedido;
    }
}
