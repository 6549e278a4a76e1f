namespace nfse_dorvanix {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ConsultarLoteRpsResposta", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarLoteRpsResposta {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetornoLote", typeof(tcMensagemRetornoLote[]))]
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(tcCompNfse[]))]
        public object Item;
    }
}
