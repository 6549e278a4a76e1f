/*
 * Calls the four operations of a SOAP service (receiving a batch, querying a batch, querying an
 * NFS-e by RPS, and cancelling). Each call takes the request as an XML string and returns the
 * service's reply as a string. Each method passes its argument to the inherited Invoke and casts
 * the first result element. The endpoint comes from the inherited Url property, which nothing here
 * sets, so it must be set before any call.
 */
namespace proxy_dbseller_dorvanix {
    
    
    /// <summary>
    /// The binding name and the urn:DBSeller namespace are used in the SOAP action and in the
    /// wrapper elements of every operation below.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="DBSellerBinding", Namespace="urn:DBSeller")]
    public class DBSellerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:DBSeller#RecepcionarLoteRps", RequestNamespace="urn:DBSeller", ResponseNamespace="urn:DBSeller", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RecepcionarLoteRps(string xml) {
            // Invoke finds this method's SOAP attribute by name, so this string must stay equal to
            // the C# method name.
            object[] results = this.Invoke("RecepcionarLoteRps", new object[] {
                        xml});
            // The reply has only one return part. A reply that is not a string makes this cast
            // throw.
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:DBSeller#ConsultarLoteRps", RequestNamespace="urn:DBSeller", ResponseNamespace="urn:DBSeller", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConsultarLoteRps(string xml) {
            object[] results = this.Invoke("ConsultarLoteRps", new object[] {
                        xml});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:DBSeller#ConsultarNfsePorRps", RequestNamespace="urn:DBSeller", ResponseNamespace="urn:DBSeller", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConsultarNfsePorRps(string xml) {
            object[] results = this.Invoke("ConsultarNfsePorRps", new object[] {
                        xml});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:DBSeller#CancelarNfse", RequestNamespace="urn:DBSeller", ResponseNamespace="urn:DBSeller", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CancelarNfse(string xml) {
            object[] results = this.Invoke("CancelarNfse", new object[] {
                        xml});
            return ((string)(results[0]));
        }
    }
}
