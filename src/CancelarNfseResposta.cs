namespace nfse_dorvanix {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("CancelarNfseResposta", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class CancelarNfseResposta {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("RetCancelamento", typeof(tcCancelamentoNfse[]))]
        public object Item;
    }
}
