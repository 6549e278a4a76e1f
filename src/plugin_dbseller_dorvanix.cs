/*
 * Adapts the generic NFS-e requests of the nfsetipos types to one municipal web service. Each
 * operation that contacts the service converts the request into the service's own serializable
 * type, serializes it to XML, patches the text where needed, posts it through one of two generated
 * web-service proxies, and rewrites the reply into ABRASF-style response XML handed back through a
 * ref string. An Ambiente value of exactly "p" selects the proxy_producao client and any other
 * value selects the second proxy, while the URL always comes from the caller. Replies are parsed
 * with XmlDocument after the service's ii namespace prefix is stripped, elements are matched by
 * local name, and a parse failure becomes a fixed E99 message. Two operations answer locally
 * without sending anything.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using nfsecomum;
using nfse_dorvanix;
using proxy_producao;
using proxy_dbseller_dorvanix;



namespace plugins
{
    /// <summary>
    /// The four operations that contact the service each take the request, the endpoint url and the
    /// certificate as arguments, and report through the ref resposta string rather than a return
    /// value.
    /// </summary>
    public class plugin_dbseller_dorvanix : IPluginSolucao
    {
        /// <summary>
        /// Returned by Versao; VERSAO on the next line is only written into the log line that opens
        /// each operation.
        /// </summary>
        private const string VERSAONOVA = "4";
        private const string VERSAO = "v417/11/2021";
        private const string NAMESPACE = "http://www.abrasf.org.br/ABRASF/arquivos/nfse.xsd";
        private const string CABECALHO =
            "<cabecalho versao=\"1.00\"><versaoDados>1.00</versaoDados></cabecalho>";

        private string protocolo;

        public void Versao(ref string versao)
        {
            versao = VERSAONOVA;
        }

        /// <summary>
        /// Fills both endpoints through the ref parameters. The operations in this class do not
        /// read these values; each posts to the url argument it is given.
        /// </summary>
        public void RetornaURLs(ref string producao, ref string homologacao)
        {
            producao = "https://nfe.dorvanix.rs.gov.br/webservice/index/producao?wsdl";
            homologacao = "https://hom.nfe.dorvanix.rs.gov.br/webservice/index/homologacao?wsdl";
        }

        /// <summary>
        /// Logs the server certificate's name and accepts it only when SslPolicyErrors is None. Its
        /// parameters match the RemoteCertificateValidationCallback delegate of
        /// System.Net.Security.
        /// </summary>
        private static bool ValidaCertificado(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            Log.WriteLine("Validando certificado: " + certificate.GetName());
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        //Metodo que realiza o envio do lote de Nfes para a Prefeitura
        public void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            // Conversion, serialization, signing and the web call all run before the try below. An
            // exception in any of them goes to the caller instead of becoming an E99 reply.
            Log.WriteLine("plugin_dbseller_dorvanix BeltaroEnviarLoteRps " + VERSAO);
            //Faz a conversão do objeto do Componente NFSe em um objeto EnviarLoteRpsEnvio para enviar conforme a prefeitura exige
            EnviarLoteRpsEnvio enviar = ConverteEnviarLoteRpsEnvio(envio.EnviarLoteRpsEnvio, envio);
            //Serializa o objeto convertido para enviar a Prefeitura em formato String
            System.IO.Stream stream = new System.IO.MemoryStream(512000);
            // The 512000 passed to MemoryStream above is only a starting capacity, and the stream
            // grows if the document is larger.
            XmlSerializer serializador = new XmlSerializer(typeof(EnviarLoteRpsEnvio));
            serializador.Serialize(stream, enviar);
            // The position is reset to 0 so that the single Read below copies the serialized
            // output from its first byte.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            // The buffer is exactly the serialized byte count, which is then decoded as UTF-8 text
            // so it can be patched with string replacements.
            byte[] b = new byte[(int)stream.Length];
            stream.Read(b, 0, (int)stream.Length);

            string xml = Encoding.UTF8.GetString(b);

            Log.WriteLine("ENVIO convertido\r\n" + xml);

            // The serializer can write the xsi and xsd declarations in either order. This step
            // turns the xsi-first form into the xsd-first form, because the next line only matches
            // xsd-first.
            xml = xml.Replace("<EnviarLoteRpsEnvio xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http:/www.abrasf.org.br/nfse.xsd\">", "<EnviarLoteRpsEnvio xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"http:/www.abrasf.org.br/nfse.xsd\">");
            // Swaps the whole root start tag for one that carries only the ABRASF default
            // namespace. If the root tag does not match this exact text, the serializer's
            // attributes are left in place.
            xml = xml.Replace("<EnviarLoteRpsEnvio xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"http:/www.abrasf.org.br/nfse.xsd\">", "<EnviarLoteRpsEnvio xmlns=\"http://www.abrasf.org.br/ABRASF/arquivos/nfse.xsd\">");
            // Adds an explicit encoding to the declaration. It only matches a declaration that is
            // exactly version 1.0 with no other attributes.
            xml = xml.Replace("<?xml version=\"1.0\"?>", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            // The attribute name is lowercased on LoteRps and InfRps because both AssinaXML calls
            // below are given "id" as the attribute to use.
            xml = xml.Replace("<LoteRps Id", "<LoteRps id");
            xml = xml.Replace("<InfRps Id", "<InfRps id");

            //Cria o documento do XML
            XmlDocument doc = new XmlDocument();
            //Carrega o XML já convertido do componente
            doc.LoadXml(xml);

            //Carrega o Certificado a ser atualizado no XML
            if (certificado != null)
            {
                // Without a certificate this whole block is skipped and the request is sent
                // unsigned.
                Log.WriteLine("certificado versao:" + certificado.Version);
                Log.WriteLine("certificado expira:" + certificado.GetExpirationDateString());

                //Metodo que assina o XML serializado com o Certificado, conforme a prefeitura solicita 
                //** Id="InfRps" informar, caso envie um método em "URI" informar. Ulitmo parametro poderá ser informado, caso queira colocar no nó assinado (Infrps) o antecessor (LoteRps)  
                AssinadorXml.AssinaXML(certificado, "InfRps", "id", null, ref doc);

                //Solicitado pela prefeitura mensagem da sequenciado XML na conforme solicitação abaixo
                //1. Assinar todos os Rps ; Gera o Assinatura do Rps
                //2. Assinar o Lote ;  Gera a Assinatura do LoteRps - "Que é a assinatura da mensagem"
                AssinadorXml.AssinaXML(certificado, "LoteRps", "id", null, ref doc);
            }

            //Converte o XML para poder enviar ao Webservice
            xml = doc.OuterXml;

            // Logged after signing, so the log shows the exact text that is posted.
            Log.WriteLine("ENVIO assinado\r\n" + xml);

            //Cria o objeto do WebService para envio XML
            proxy_producao.DBSellerService svc = new proxy_producao.DBSellerService();
            // Both proxies are always created and both get the same url. Ambiente only decides
            // which one carries the client certificate and makes the call.
            proxy_dbseller_dorvanix.DBSellerService svcHom = new proxy_dbseller_dorvanix.DBSellerService();

            svc.Url = url;
            svcHom.Url = url;
            // ServicePointManager settings apply to the whole process. Turning off Expect:
            // 100-continue and allowing TLS 1.0, 1.1 and 1.2 here affects every later HTTP
            // connection, not just this one.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                        | System.Net.SecurityProtocolType.Tls11
                                                        | System.Net.SecurityProtocolType.Tls12
                                                        ;
            //Caso a URL contenha "https" adiciona o Certificado ao Comunicador a para conexão
            if (url.StartsWith("https"))
            {
                //Atribui o Certificado, caso a WebService possua validação de certificado para conectar adicionar essa linha
                if (envio.Ambiente.Equals("p"))
                    svc.ClientCertificates.Add(certificado);
                else
                    svcHom.ClientCertificates.Add(certificado);
            }

            string respPref = "";
            // Ambiente is compared with "p" case-sensitively, so "P" or any other value uses the
            // second proxy. A null Ambiente throws NullReferenceException.
            if (envio.Ambiente.Equals("p"))
                respPref = svc.RecepcionarLoteRps(xml);
            else
                respPref = svcHom.RecepcionarLoteRps(xml);

            // The raw reply is logged, then logged again after the strip below. That strip removes
            // every "ii:" and ":ii", so <ii:Protocolo> becomes <Protocolo> and xmlns:ii= becomes a
            // default xmlns=. Any text value containing those characters is altered too.
            Log.WriteLine("RESPOSTA\r\n" + respPref);

            //Realiza estos replaces por conta que os componentes do beltaro entendem as TAGS como NAMESPACE
            respPref = respPref.Replace("ii:", "").Replace(":ii", "");

            Log.WriteLine("RESPOSTA\r\n" + respPref);
            //Realiza a conversão da Resposta do XML, pois conforme o manual da prefeitura irá vir com uma resposta de consulta
            try
            {
                // The request document is reused, and LoadXml replaces its content with the reply.
                // A null resolver keeps the parser from fetching any external DTD or entity that
                // the reply refers to.
                doc.XmlResolver = null;
                doc.LoadXml(respPref);
                XmlNodeList Node_Protocolo;
                XmlNodeList Node_NumeroLote;
                XmlNodeList Node_Data;
                XmlNodeList Node_ListaMensagemRetorno;

                // ** Tags utilizadas na resposta da prefeitura conforme a documentação.

                Node_Protocolo = doc.GetElementsByTagName("Protocolo", "*");
                // With "*" as the namespace, GetElementsByTagName matches by local name in any
                // namespace, anywhere in the tree. Only the first match of each list is used
                // below.
                Node_NumeroLote = doc.GetElementsByTagName("NumeroLote", "*");
                Node_Data = doc.GetElementsByTagName("DataRecebimento", "*");
                Node_ListaMensagemRetorno = doc.GetElementsByTagName("MensagemRetorno", "*");



                //Verifica se a tag Protocolo existe, caso não tenha , ocorreu algum erro , caso tenha, está ok!
                if (Node_Protocolo != null && Node_Protocolo.Count > 0)
                {


                    // Success depends only on finding a Protocolo element. NumeroLote and
                    // DataRecebimento are assumed to be present too. XmlNodeList returns null for
                    // a missing index, so a reply with Protocolo but no NumeroLote reaches the
                    // catch and gets E99. Inner texts are concatenated without escaping.
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                    "<EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                    "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
                    "xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                    "<NumeroLote>" + Node_NumeroLote[0].InnerText + "</NumeroLote>" +
                    "<DataRecebimento>" + Node_Data[0].InnerText + "</DataRecebimento>" +
                    "<Protocolo>" + Node_Protocolo[0].InnerText + "</Protocolo>" +
                    "</EnviarLoteRpsResposta>";
                }
                else
                {
                    //Caso a tag de protocolo não exista, é realizada a consulta de descrição do erroe enviado na tag <MensagemRetorno> na resposta   
                    if (Node_ListaMensagemRetorno != null && Node_ListaMensagemRetorno.Count > 0)
                    {
                        // Each MensagemRetorno is read by child position: child 0 becomes Codigo,
                        // 1 Mensagem and 2 Correcao, whatever their real names. A message with
                        // fewer than three children gives a null item and falls into the catch. If
                        // the reply has neither Protocolo nor MensagemRetorno, resposta keeps the
                        // value the caller passed in.
                        string mensagemRetorno = "";
                        foreach (XmlNode Node_MsgRetorno in Node_ListaMensagemRetorno)
                        {
                            mensagemRetorno = mensagemRetorno + "<MensagemRetorno>" +
                                        "<Codigo>" + Node_MsgRetorno.ChildNodes.Item(0).InnerText + "</Codigo>" +
                                        "<Mensagem>" + Node_MsgRetorno.ChildNodes.Item(1).InnerText + "</Mensagem>" +
                                        "<Correcao>" + Node_MsgRetorno.ChildNodes.Item(2).InnerText + "</Correcao>" +
                                        "</MensagemRetorno>";
                        }
                        resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                        "<EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                        "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
                        "xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                        "<ListaMensagemRetorno>" +
                        mensagemRetorno +
                        "</ListaMensagemRetorno>" +
                        "</EnviarLoteRpsResposta>";

                    }


                }
            }
            catch (Exception e)//Caso todo o procedimento gere algum erro, é gerado o erro e enviando a mensaem como resposta ao servidor se houver uma resposta!
            {
                // Only failures while parsing and rebuilding the reply land here. The exception
                // message is placed unescaped in Correcao.
                Log.WriteLine("Nota com erro 2: catch: " + e.Message);
                resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                         "<ListaMensagemRetorno>" +
                         "<MensagemRetorno>" +
                         "<Codigo>E99</Codigo>" +
                         "<Mensagem>Verficiar Log do integrador para identificar erro</Mensagem>" +
                         "<Correcao>" + e.Message + "</Correcao>" +
                         "</MensagemRetorno>" +
                         "</ListaMensagemRetorno>" +
                         "</EnviarLoteRpsResposta>";
            }

        }

        //**Metodo que realizar o envio Síncrono de Rps para Prefeitura **//
        //**Disponível caso a Prefeitura permita**// 
        public void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta)
        {
            Log.WriteLine("plugin_dbseller_dorvanix BeltaroEnviarLoteRpsSincrono " + VERSAO);

            // Nothing is converted or sent. The reply is whatever Rotinas.OperacaoNaoImplementada
            // builds for this operation name.
            resposta = Rotinas.OperacaoNaoImplementada("EnviarLoteRpsSincrono");
        }

        // Consulta Lote
        public void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            // Follows the same convert, serialize, select-proxy and send sequence as
            // BeltaroEnviarLoteRps. Here the serialized XML goes out without text patches or
            // signing, and the reply is handled by ConverteConsultarLoteRpsResposta, which has its
            // own catch.
            Log.WriteLine("plugin_dbseller_dorvanix BeltaroConsultarLoteRps " + VERSAO);
            //Faz a conversão do objeto do Componente NFSe em um objeto ConsultarLoteRpsEnvio para enviar conforme a prefeitura exige
            ConsultarLoteRpsEnvio enviar = ConverteConsultarLoteRpsEnvio(envio.ConsultarLoteRpsEnvio);

            //Serializa o objeto convertido para enviar a Prefeitura em formato String
            System.IO.Stream stream = new System.IO.MemoryStream(512000);
            XmlSerializer serializador = new XmlSerializer(typeof(ConsultarLoteRpsEnvio));
            serializador.Serialize(stream, enviar);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            byte[] b = new byte[(int)stream.Length];
            stream.Read(b, 0, (int)stream.Length);

            // Same serialize-and-read pattern as the lot send. No root-tag or declaration patches
            // follow in this operation.
            string xml = Encoding.UTF8.GetString(b);
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            //Cria o documento do XML
            XmlDocument doc = new XmlDocument();
            //Carrega o XML já convertido do componente
            doc.LoadXml(xml);

            //Cria o objeto do WebService para envio XML
            proxy_producao.DBSellerService svc = new proxy_producao.DBSellerService();
            // As in the other operations, both proxies share the url, and the process-wide
            // ServicePointManager options are set before the call.
            proxy_dbseller_dorvanix.DBSellerService svcHom = new proxy_dbseller_dorvanix.DBSellerService();

            svc.Url = url;
            svcHom.Url = url;
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                        | System.Net.SecurityProtocolType.Tls11
                                                        | System.Net.SecurityProtocolType.Tls12
                                                        ;
            //Caso a URL contenha "https" adiciona o Certificado ao Comunicador a para conexão
            if (url.StartsWith("https"))
            {
                //Atribui o Certificado, caso a WebService possua validação de certificado para conectar adicionar essa linha
                if (envio.Ambiente.Equals("p"))
                    svc.ClientCertificates.Add(certificado);
                else
                    svcHom.ClientCertificates.Add(certificado);
            }

            //Executa o envio
            string respPref = "";
            // Exceptions from the web call are not caught here and reach the caller.
            if (envio.Ambiente.Equals("p"))
                respPref = svc.ConsultarLoteRps(xml);
            else
                respPref = svcHom.ConsultarLoteRps(xml);

            // The prefix is removed first. "xmlns:ii=" contains no "ii:", so it survives that step
            // and the second Replace then turns it into a default xmlns=. For example, <ii:Numero>
            // becomes <Numero> inside a default namespace.
            respPref = respPref.Replace("ii:", "").Replace("xmlns:ii=", "xmlns=");
            Log.WriteLine("RESPOSTA\r\n" + respPref);
            //Converte e formata a resposta 

            resposta = ConverteConsultarLoteRpsResposta(respPref, envio);
        }

        //Métodos usados para consulta de Nfse
        public void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            // The request is built by hand around the serialized object. The root's namespace
            // attributes are removed, an encoding is added to the declaration, and the root
            // element is wrapped in ConsultarNfsePorRps before sending.
            Log.WriteLine("plugin_dbseller_dorvanix BeltaroConsultarNfseRps " + VERSAO);
            //Faz a conversão do objeto do Componente NFSE em um objeto que essa prefeitura reconhece
            ConsultarNfseRpsEnvio enviar = ConverteConsultarNfseRpsEnvio(envio.ConsultarNfseRpsEnvio);
            //Serializa o objeto convertido para enviar a Prefeitura em formato String
            System.IO.Stream stream = new System.IO.MemoryStream(512000);
            XmlSerializer serializador = new XmlSerializer(typeof(ConsultarNfseRpsEnvio));
            serializador.Serialize(stream, enviar);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            byte[] b = new byte[(int)stream.Length];
            stream.Read(b, 0, (int)stream.Length);

            string xml = Encoding.UTF8.GetString(b);
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            // The three namespace attributes are removed as one exact string. If the serializer
            // writes them in any other order or form, nothing is removed.
            xml = xml.Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                 "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
                 "xmlns=\"http:/www.abrasf.org.br/nfse.xsd\"", "");

            // Offset 19 assumes the declaration reads <?xml version="1.0"?>. Its first 19
            // characters end at the closing quote of 1.0, so the encoding attribute lands just
            // before ?>.
            xml = xml.Insert(19, " encoding=\"UTF-8\"");
            // After that insert the declaration is 19 + 17 + 2 = 38 characters: the inserted text
            // is 17 long, followed by ?>. Offset 38 is therefore right after the declaration, so
            // the wrapper opens before the root element. Any different declaration shifts both
            // offsets.
            xml = xml.Insert(38, "<ConsultarNfsePorRps>");

            // Appended at the very end of the text, so the closing wrapper tag follows the root
            // element's end tag.
            xml = xml + "</ConsultarNfsePorRps>";

            Log.WriteLine("Envio Convertidoj1: " + xml);

            //Cria o documento do XML
            XmlDocument doc = new XmlDocument();
            //Carrega o XML Serializado em String
            doc.LoadXml(xml);

            //Cria o objeto do WebService para envio XML
            proxy_producao.DBSellerService svc = new proxy_producao.DBSellerService();
            proxy_dbseller_dorvanix.DBSellerService svcHom = new proxy_dbseller_dorvanix.DBSellerService();

            svc.Url = url;
            svcHom.Url = url;
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                        | System.Net.SecurityProtocolType.Tls11
                                                        | System.Net.SecurityProtocolType.Tls12
                                                        ;
            //Caso a URL contenha "https" adiciona o Certificado ao Comunicador a para conexão 
            if (url.StartsWith("https"))
            {
                //Atribui o Certificado, caso a WebService possua validação de certificado para conectar adicionar essa linha
                if (envio.Ambiente.Equals("p"))
                    svc.ClientCertificates.Add(certificado);
                else
                    svcHom.ClientCertificates.Add(certificado);
            }

            //Realiza o envio
            string respPref = "";
            // Exceptions from the call propagate. Only the reply parsing inside
            // ConverteConsultarNfseRpsResposta is caught.
            if (envio.Ambiente.Equals("p"))
                respPref = svc.ConsultarNfsePorRps(xml);
            else
                respPref = svcHom.ConsultarNfsePorRps(xml);

            // Logged before the prefixed namespace declaration and every ii: prefix are removed.
            // After the removal the reply's elements carry no namespace at all.
            Log.WriteLine("RESPOSTA\r\n" + respPref);

            //Realiza estos replaces por conta que os componentes do beltaro entendem as TAGS como NAMESPACE
            respPref = respPref.Replace(" xmlns:ii=\"urn:DBSeller\"", "").Replace("ii:", "");

            //Converte e formata a resposta
            resposta = ConverteConsultarNfseRpsResposta(respPref, envio);
        }

        //Realiza a consulta da NFSE conforme Protocolo e/ou NumeroNfse Inicial e Final
        public void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {

            Log.WriteLine("plugin_dbseller_dorvanix BeltaroConsultarNfse " + VERSAO);
            // No request is converted or sent. The reply is built by
            // Rotinas.OperacaoNaoImplementada under the name ConsultarNfseFaixa.
            resposta = Rotinas.OperacaoNaoImplementada("ConsultarNfseFaixa");

        }


        /* Metodo de Cancelamento de NFSE */
        public void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            // Converts and serializes the cancellation request, sends it unsigned and parses the
            // reply inline. On success it rebuilds a RetCancelamento confirmation from elements
            // found in the reply itself.
            Log.WriteLine("plugin_dbseller_dorvanix BeltaroCancelarNfse " + VERSAO);
            //Faz a conversão do objeto do Componente NFSe em um objeto CancelarNfseEnvio para enviar conforme a prefeitura exige 
            CancelarNfseEnvio enviar = ConverteCancelarNfseEnvio(envio.CancelarNfseEnvio);
            //Serializa o objeto convertido para enviar a Prefeitura em formato String

            System.IO.Stream stream = new System.IO.MemoryStream(512000);
            XmlSerializer serializador = new XmlSerializer(typeof(CancelarNfseEnvio));
            serializador.Serialize(stream, enviar);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            byte[] b = new byte[(int)stream.Length];
            stream.Read(b, 0, (int)stream.Length);

            string xml = Encoding.UTF8.GetString(b);
            Log.WriteLine("ENVIO convertido\r\n" + xml);

            //Cria o documento do XML
            XmlDocument doc = new XmlDocument();
            //Carrega o XML já convertido do componente
            doc.LoadXml(xml);

            if (certificado != null)
            {
                // With a certificate, the text sent becomes XmlDocument's re-serialization of the
                // parsed XML. Without one, the serializer's string is sent as is. Neither path
                // adds a signature.
                xml = doc.OuterXml;
            }
            Log.WriteLine("ENVIO assinado\r\n" + xml);

            //Envio do XML ao Webservice
            proxy_producao.DBSellerService svc = new proxy_producao.DBSellerService();
            proxy_dbseller_dorvanix.DBSellerService svcHom = new proxy_dbseller_dorvanix.DBSellerService();

            svc.Url = url;
            svcHom.Url = url;
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                        | System.Net.SecurityProtocolType.Tls11
                                                        | System.Net.SecurityProtocolType.Tls12
                                                        ;
            //Caso a URL contenha "https" adiciona o Certificado ao Comunicador a para conexão
            if (url.StartsWith("https"))
            {
                // Same environment rule as the other operations: only an Ambiente of "p" uses
                // proxy_producao and gets the certificate.
                if (envio.Ambiente.Equals("p"))
                    svc.ClientCertificates.Add(certificado);
                else
                    svcHom.ClientCertificates.Add(certificado);
            }

            string respPref = "";
            if (envio.Ambiente.Equals("p"))
                respPref = svc.CancelarNfse(xml);
            else
                respPref = svcHom.CancelarNfse(xml);

            Log.WriteLine("RESPOSTA\r\n" + respPref);

            //Realiza estos replaces por conta que os componentes do beltaro entendem as TAGS como NAMESPACE
            respPref = respPref.Replace(" xmlns:ii=\"urn:DBSeller\"", "").Replace("ii:", "");

            // Only reply parsing is guarded. Failures in conversion, serialization or the web call
            // reach the caller.
            try
            {
                // doc is reused for the reply, and the resolver is cleared so no external DTD or
                // entity is fetched during parsing.
                doc.XmlResolver = null;
                doc.LoadXml(respPref);
                XmlNodeList Node_Cnpj;
                XmlNodeList Node_InscricaoMunicipal;
                XmlNodeList Node_DataCancelamento;
                XmlNodeList Node_NumeroNotaFiscal;
                XmlNodeList Node_CodigoCancelamento;
                XmlNodeList Node_CodigoMunicipio;
                XmlNodeList Node_Sucesso;

                // Each list is searched by local name across the whole reply. So Numero is the
                // first Numero element in document order under whatever parent, and DataHora is
                // read as the cancellation time.
                Node_Cnpj = doc.GetElementsByTagName("Cnpj", "*");
                Node_InscricaoMunicipal = doc.GetElementsByTagName("InscricaoMunicipal", "*");
                Node_DataCancelamento = doc.GetElementsByTagName("DataHora", "*");
                Node_NumeroNotaFiscal = doc.GetElementsByTagName("Numero", "*");
                Node_CodigoCancelamento = doc.GetElementsByTagName("CodigoCancelamento", "*");
                Node_CodigoMunicipio = doc.GetElementsByTagName("CodigoMunicipio", "*");
                Node_Sucesso = doc.GetElementsByTagName("Sucesso", "*");


                //Verifica se a tag retorno, existe , caso não tenha , ocorreu algum erro , caso tenha, está ok!
                if (Node_Sucesso != null && Node_Sucesso.Count > 0)
                {

                    // Any Sucesso element counts as success, whatever its content. The
                    // confirmation is then rebuilt from index 0 of the other six lists. If any of
                    // those elements is missing, its null entry throws and the generic catch
                    // answers instead.
                    resposta = "<?xml version=\"1.0\" ?>" +
                    "<CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                    "<RetCancelamento>" +
                        "<NfseCancelamento versao=\"2.00\">" +
                            "<Confirmacao>" +
                                "<Pedido>" +
                                    "<InfPedidoCancelamento>" +
                                        "<IdentificacaoNfse>" +
                                            "<Numero>" + Node_NumeroNotaFiscal[0].InnerText + "</Numero>" +
                                            "<CpfCnpj>" +
                                                "<Cnpj>" + Node_Cnpj[0].InnerText + "</Cnpj>" +
                                            "</CpfCnpj>" +
                                            "<InscricaoMunicipal>" + Node_InscricaoMunicipal[0].InnerText + "</InscricaoMunicipal>" +
                                            "<CodigoMunicipio>" + Node_CodigoMunicipio[0].InnerText + "</CodigoMunicipio>" +
                                        "</IdentificacaoNfse>" +
                                        "<CodigoCancelamento>" + Node_CodigoCancelamento[0].InnerText + "</CodigoCancelamento>" +
                                    "</InfPedidoCancelamento>" +
                                "</Pedido>" +
                                "<DataHora>" + Node_DataCancelamento[0].InnerText + "</DataHora>" +
                            "</Confirmacao>" +
                        "</NfseCancelamento>" +
                    "</RetCancelamento>" +
                    "</CancelarNfseResposta>";

                }
                else
                {
                    // Without Sucesso, the cleaned reply is passed through with the default
                    // namespace inserted at character offset 60. The result stays well-formed only
                    // when that offset falls inside the root start tag, which depends on the exact
                    // prefix of the reply.
                    resposta = respPref;
                    resposta = resposta.Insert(60, " xmlns=\"http://www.abrasf.org.br/nfse.xsd\"");
                }
            }
            catch
            {
                // The exception is swallowed without its message, and the reply is a fixed E99
                // entry.
                Log.WriteLine("Nota com erro 2: catch");
                resposta = "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                         "<ListaMensagemRetorno>" +
                         "<MensagemRetorno>" +
                         "<Codigo>E99</Codigo>" +
                         "<Mensagem>Erro de exceção no plugin_dbseller_osorio</Mensagem>" +
                         "<Correcao>Verficiar Log do integrador para identificar erro.</Correcao>" +
                         "</MensagemRetorno>" +
                         "</ListaMensagemRetorno>" +
                         "</CancelarNfseResposta>";
            }
        }

        #region Métodos de conversão dos campos do nosso componente para os solicitados pela Prefeitura conforme a documentação

        //** Método para realiza as conversões dos nossos campos para a da Prefeitura conforme documentação
        private EnviarLoteRpsEnvio ConverteEnviarLoteRpsEnvio(nfsetipos.EnviarLoteRpsEnvio orig, nfsetipos.BeltaroEnviarLoteRpsEnvio envio)
        {
            // Maps the generic lot to the service's tcLoteRps one RPS at a time. Only the Tomador
            // branches are null-checked. A missing LoteRps, Servico, Valores or ComplementoLote
            // therefore throws, and the exception reaches the calling operation uncaught.
            EnviarLoteRpsEnvio xml = new EnviarLoteRpsEnvio
            {
                LoteRps = new tcLoteRps()
            };

            xml.LoteRps.Id = orig.LoteRps.Id;
            xml.LoteRps.NumeroLote = orig.LoteRps.NumeroLote;
            // Item is copied into Cnpj whether the generic CpfCnpj holds a CNPJ or a CPF.
            xml.LoteRps.Cnpj = orig.LoteRps.CpfCnpj.Item;
            xml.LoteRps.InscricaoMunicipal = orig.LoteRps.InscricaoMunicipal;
            xml.LoteRps.QuantidadeRps = orig.LoteRps.QuantidadeRps;

            // ListaRps is sized from QuantidadeRps, and the loop reads orig.LoteRps.ListaRps with
            // the same count. If the declared quantity exceeds the RPS supplied, it throws
            // IndexOutOfRangeException; any extra RPS beyond the count are ignored.
            xml.LoteRps.ListaRps = new tcRps[xml.LoteRps.QuantidadeRps];

            for (int i = 0; i < xml.LoteRps.QuantidadeRps; ++i)
            {
                xml.LoteRps.ListaRps[i] = new tcRps();
                xml.LoteRps.ListaRps[i].InfRps = new tcInfRps();

                // infRPS is the new output node. infRPSOrig is the Rps inside
                // InfDeclaracaoPrestacaoServico, and that declaration also supplies Servico,
                // Prestador, Tomador and the regime fields.
                tcInfRps infRPS = xml.LoteRps.ListaRps[i].InfRps;
                nfsetipos.tcInfRps infRPSOrig = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Rps;
                nfsetipos.tcInfDeclaracaoPrestacaoServico infDeclaracaoPrestacaoServico = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;

                infRPS.Servico = new tcDadosServico();

                tcDadosServico servico = infRPS.Servico;
                nfsetipos.tcDadosServico servicoOrig = infDeclaracaoPrestacaoServico.Servico;

                infRPS.Id = infRPSOrig.Id;
                infRPS.IdentificacaoRps = new tcIdentificacaoRps();
                infRPS.IdentificacaoRps.Numero = infRPSOrig.IdentificacaoRps.Numero;
                infRPS.IdentificacaoRps.Serie = infRPSOrig.IdentificacaoRps.Serie;
                infRPS.IdentificacaoRps.Tipo = infRPSOrig.IdentificacaoRps.Tipo;
                infRPS.DataEmissao = infRPSOrig.DataEmissao;

                // Maps ExigibilidadeISS to NaturezaOperacao: 1 or 4 give 1, 2 or 3 give 3, 5 gives
                // 4, 6 gives 5 and 7 gives 6. Any other value leaves NaturezaOperacao at whatever
                // the new tcInfRps held.
                switch (servicoOrig.ExigibilidadeISS)
                {
                    case 1:
                    case 4:
                        infRPS.NaturezaOperacao = 1;
                        break;
                    case 2:
                    case 3:
                        infRPS.NaturezaOperacao = 3;
                        break;
                    case 5:
                        infRPS.NaturezaOperacao = 4;
                        break;
                    case 6:
                        infRPS.NaturezaOperacao = 5;
                        break;
                    case 7:
                        infRPS.NaturezaOperacao = 6;
                        break;

                }

                // The provider's municipality comes from the address in
                // ComplementoLote.DadosPrestador, not from the RPS. The service municipality is
                // taken from the RPS's Servico.
                int CodMunicipio = envio.ComplementoLote.DadosPrestador.Endereco.CodigoMunicipio;
                int CodMunicipioOrig = infDeclaracaoPrestacaoServico.Servico.CodigoMunicipio;

                if (CodMunicipioOrig != CodMunicipio) //Se código de municipio de prestação for diferente do prestador
                {
                    // Overrides the mapping above. For example, ExigibilidadeISS 1 gives 1 when
                    // Servico.CodigoMunicipio equals the provider's municipality, but gives 2 when
                    // the two differ, whatever the exigibility.
                    infRPS.NaturezaOperacao = 2;
                }


                // The value and its Specified flag are copied together, so the serializer omits
                // RegimeEspecialTributacao whenever the source marked it unspecified.
                infRPS.RegimeEspecialTributacaoSpecified = infDeclaracaoPrestacaoServico.RegimeEspecialTributacaoSpecified;
                infRPS.RegimeEspecialTributacao = infDeclaracaoPrestacaoServico.RegimeEspecialTributacao;
                infRPS.OptanteSimplesNacional = infDeclaracaoPrestacaoServico.OptanteSimplesNacional;
               
                // IncentivadorCultural takes the value of the generic IncentivoFiscal field.
                infRPS.IncentivadorCultural = infDeclaracaoPrestacaoServico.IncentivoFiscal;

                infRPS.Status = infRPSOrig.Status;

                servico.Valores = new tcValores();

                tcValores valores = servico.Valores;
                nfsetipos.tcValoresDeclaracaoServico valoresOrig = servicoOrig.Valores;

                valores.ValorServicos = valoresOrig.ValorServicos;
                
                // These Specified flags are forced true, so deductions, PIS, COFINS, INSS, IR,
                // CSLL and OutrasRetencoes are always serialized with the source amount, even when
                // the source flagged them unspecified. The source's own flags still decide what is
                // subtracted below.
                valores.ValorDeducoes = valoresOrig.ValorDeducoes;
                valores.ValorDeducoesSpecified = true;
                valores.ValorPis = valoresOrig.ValorPis;
                valores.ValorPisSpecified = true;
                valores.ValorCofins = valoresOrig.ValorCofins;
                valores.ValorCofinsSpecified = true;
                valores.ValorInss = valoresOrig.ValorInss;
                valores.ValorInssSpecified = true;
                valores.ValorIr = valoresOrig.ValorIr;
                valores.ValorIrSpecified = true;
                valores.ValorCsll = valoresOrig.ValorCsll;
                valores.ValorCsllSpecified = true;
                // IssRetido is copied here, and ValorIssRetido is derived from the same source
                // value further down.
                servico.Valores.IssRetido = servicoOrig.IssRetido;
                valores.ValorIss = valoresOrig.ValorIss;
                valores.ValorIssSpecified = valoresOrig.ValorIssSpecified;
                valores.OutrasRetencoes = valoresOrig.OutrasRetencoes;
                valores.OutrasRetencoesSpecified = true;
                valores.BaseCalculoSpecified = true;

                // BaseCalculo is ValorServicos minus deductions and minus the unconditional
                // discount, each subtracted only when its source flag is set. For example, 1000.00
                // in services with 100.00 deductions and a 50.00 unconditional discount gives
                // 850.00; with only the deductions specified it gives 900.00.
                valores.BaseCalculo = valoresOrig.ValorServicos;
                if (valoresOrig.ValorDeducoesSpecified)
                {
                    valores.BaseCalculo -= valoresOrig.ValorDeducoes;
                }
                if (valoresOrig.DescontoIncondicionadoSpecified)
                {
                    valores.BaseCalculo -= valoresOrig.DescontoIncondicionado;
                }
                valores.AliquotaSpecified = valoresOrig.AliquotaSpecified;
                valores.Aliquota = valoresOrig.Aliquota;

                // When IssRetido is 1, ValorIss is copied into ValorIssRetido. Any other value
                // sets it to 0 and omits the element, so the net value below loses retained ISS
                // only in the first case.
                if (servicoOrig.IssRetido == 1)
                {
                    valores.ValorIssRetidoSpecified = true;
                    valores.ValorIssRetido = valores.ValorIss;
                }
                else
                {
                    valores.ValorIssRetidoSpecified = false;
                    valores.ValorIssRetido = 0;
                }

                valores.ValorLiquidoNfseSpecified = true;
                // The net value starts from ValorServicos, not BaseCalculo, so deductions never
                // reduce it. Each specified retention and both discounts are then subtracted. For
                // example, 1000.00 in services with IssRetido 1, ValorIss 50.00 and only PIS 6.50
                // specified gives 1000.00 - 50.00 - 6.50 = 943.50.
                valores.ValorLiquidoNfse = valoresOrig.ValorServicos - valores.ValorIssRetido;

                if (valoresOrig.ValorPisSpecified)
                {
                    valores.ValorLiquidoNfse -= valoresOrig.ValorPis;
                }
                if (valoresOrig.ValorCofinsSpecified)
                {
                    valores.ValorLiquidoNfse -= valoresOrig.ValorCofins;
                }
                if (valoresOrig.ValorInssSpecified)
                {
                    valores.ValorLiquidoNfse -= valoresOrig.ValorInss;
                }
                if (valoresOrig.ValorIrSpecified)
                {
                    valores.ValorLiquidoNfse -= valoresOrig.ValorIr;
                }
                if (valoresOrig.ValorCsllSpecified)
                {
                    valores.ValorLiquidoNfse -= valoresOrig.ValorCsll;
                }
                if (valoresOrig.OutrasRetencoesSpecified)
                {
                    valores.ValorLiquidoNfse -= valoresOrig.OutrasRetencoes;
                }
                if (valoresOrig.DescontoIncondicionadoSpecified)
                {
                    valores.ValorLiquidoNfse -= valoresOrig.DescontoIncondicionado;
                }
                if (valoresOrig.DescontoCondicionadoSpecified)
                {
                    valores.ValorLiquidoNfse -= valoresOrig.DescontoCondicionado;
                }
                // Both discounts are copied and flagged only after the net value is computed. The
                // subtractions above read valoresOrig directly, so this order does not change the
                // result.
                valores.DescontoCondicionado = valoresOrig.DescontoCondicionado;
                valores.DescontoCondicionadoSpecified = true;
                valores.DescontoIncondicionado = valoresOrig.DescontoIncondicionado;
                valores.DescontoIncondicionadoSpecified = true;
                // CodigoCnae keeps the source's Specified flag, and the other service fields are
                // copied as they are. servico.CodigoMunicipio is the same value that was compared
                // with the provider's municipality above.
                servico.ItemListaServico = servicoOrig.ItemListaServico;
                servico.CodigoCnaeSpecified = servicoOrig.CodigoCnaeSpecified;
                servico.CodigoCnae = servicoOrig.CodigoCnae;
                servico.CodigoTributacaoMunicipio = servicoOrig.CodigoTributacaoMunicipio;
                servico.Discriminacao = servicoOrig.Discriminacao;
                servico.CodigoMunicipio = servicoOrig.CodigoMunicipio;

                infRPS.Prestador = new tcIdentificacaoPrestador();

                // Only CpfCnpj.Item and InscricaoMunicipal of the provider are carried over, again
                // written as Cnpj regardless of which choice the source holds.
                infRPS.Prestador.Cnpj = infDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item;
                infRPS.Prestador.InscricaoMunicipal = infDeclaracaoPrestacaoServico.Prestador.InscricaoMunicipal;
               
                // A Tomador object is created even when the source has none, so in that case an
                // empty Tomador element is serialized.
                infRPS.Tomador = new tcDadosTomador();
                tcDadosTomador tomador = infRPS.Tomador;
                nfsetipos.tcDadosTomador tomadorOrig = infDeclaracaoPrestacaoServico.Tomador;

                if (tomadorOrig != null)
                {
                    if (tomadorOrig.IdentificacaoTomador != null)
                    {
                        tomador.IdentificacaoTomador = new tcIdentificacaoTomador();

                        if (tomadorOrig.IdentificacaoTomador.CpfCnpj != null)
                        {
                            tomador.IdentificacaoTomador.CpfCnpj = new tcCpfCnpj();
                            // Only a source Cnpj maps to ItemChoiceType1.Cnpj. Every other choice
                            // value becomes Cpf, and the Item text is copied unchanged.
                            tomador.IdentificacaoTomador.CpfCnpj.ItemElementName = tomadorOrig.IdentificacaoTomador.CpfCnpj.ItemElementName ==
                                                                            nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType1.Cnpj : ItemChoiceType1.Cpf;
                            tomador.IdentificacaoTomador.CpfCnpj.Item = tomadorOrig.IdentificacaoTomador.CpfCnpj.Item;
                        }

                        tomador.IdentificacaoTomador.InscricaoMunicipal = tomadorOrig.IdentificacaoTomador.InscricaoMunicipal;
                    }

                    tomador.RazaoSocial = tomadorOrig.RazaoSocial;

                    if (tomadorOrig.Endereco != null)
                    {
                        tomador.Endereco = new tcEndereco();

                        tomador.Endereco.Endereco = tomadorOrig.Endereco.Endereco;
                        tomador.Endereco.Numero = tomadorOrig.Endereco.Numero;
                        tomador.Endereco.Complemento = tomadorOrig.Endereco.Complemento;
                        tomador.Endereco.Bairro = tomadorOrig.Endereco.Bairro;
                        // CodigoMunicipio keeps the source's Specified flag, but CepSpecified is
                        // forced true, so Cep is always written.
                        tomador.Endereco.CodigoMunicipioSpecified = tomadorOrig.Endereco.CodigoMunicipioSpecified;
                        tomador.Endereco.CodigoMunicipio = tomadorOrig.Endereco.CodigoMunicipio;
                        tomador.Endereco.Uf = tomadorOrig.Endereco.Uf;
                        tomador.Endereco.CepSpecified = true;
                        tomador.Endereco.Cep = tomadorOrig.Endereco.Cep;
                    }

                    if (tomadorOrig.Contato != null)
                    {
                        tomador.Contato = new tcContato();

                        tomador.Contato.Telefone = tomadorOrig.Contato.Telefone;
                        tomador.Contato.Email = tomadorOrig.Contato.Email;
                    }
                }

                // IntermediarioServico is set to null explicitly, so no intermediary data from the
                // source is ever sent.
                infRPS.IntermediarioServico = null;

            }
            return xml;
        }

        /// <summary>
        /// Carries the provider's CpfCnpj.Item as Cnpj, plus InscricaoMunicipal and the lot
        /// Protocolo. A null Prestador throws before any network call is made.
        /// </summary>
        public ConsultarLoteRpsEnvio ConverteConsultarLoteRpsEnvio(nfsetipos.ConsultarLoteRpsEnvio orig)
        {
            ConsultarLoteRpsEnvio xml = new ConsultarLoteRpsEnvio();

            xml.Prestador = new tcIdentificacaoPrestador();

            xml.Prestador.Cnpj = orig.Prestador.CpfCnpj.Item;
            xml.Prestador.InscricaoMunicipal = orig.Prestador.InscricaoMunicipal;
            
            xml.Protocolo = orig.Protocolo;

            return xml;
        }

        //Método responsável por converter a resposta da prefeitura para o componente, conforme a documentação.
        public string ConverteConsultarLoteRpsResposta(string respPref, nfsetipos.BeltaroConsultarLoteRpsEnvio envio)
        {
            // Turns the consultation reply into a ConsultarLoteRpsResposta string. Every outcome
            // is returned, including parse failures, which produce Situacao 1 with E99.
            string retorno = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList Node_MensagemRetorno = null;
                XmlNodeList Node_Data = null;
                XmlNodeList Node_Competencia = null;
                XmlNodeList Node_Numero = null;
                XmlNodeList Node_CodigoVerificacao = null;
                XmlNodeList Node_NumeroEntrada = null;
                string NumeroEntradaTemp = "";

                doc.LoadXml(respPref);
                // Every lookup matches by local name across the whole reply, whatever the parent
                // element.
                Node_Data = doc.GetElementsByTagName("DataEmissao", "*");
                Node_Competencia = doc.GetElementsByTagName("Competencia", "*");
                Node_Numero = doc.GetElementsByTagName("Numero", "*");
                Node_CodigoVerificacao = doc.GetElementsByTagName("CodigoVerificacao", "*");
                Node_NumeroEntrada = doc.GetElementsByTagName("IdentificacaoRps", "*");

                // Keeps the first child of the last IdentificacaoRps in the reply. With several
                // RPS, only the final one's number is reported; with none, it stays empty.
                foreach (XmlNode Node_NumeroEntradaTemp in Node_NumeroEntrada)
                {
                    NumeroEntradaTemp = Node_NumeroEntradaTemp.ChildNodes.Item(0).InnerText;
                }

                //Variavel de mensagens retornada da prefeitura:
                string mensagemRetorno = "";

                //Criar uma variavel para verificar resultado positivo ou negativo.
                //1 - Erro de Schema ou Erro de Solicitação Consulta
                //2 - Lote em Processamento(Lote não processado), a situação do lote ainda não foi processada.
                //3 - Lote não existe.
                //4 - Lote processado com ou sem sucesso, consulte a lista (do lote (ou como no caso desse plugin na Lista de Mensagens) para saber qual resposta deste Lote



                string situacaoLote = "";

                //Se numero for diferente de empty, deu certo, caso ocorra erro, tag Numero estará vazia;

                //Caso contenha resposta da prefeitura, sucesso || ->Validação, se em branco tratar erro!
                if (Node_Numero != null && Node_Numero.Count > 0)

                {
                    // Success means the reply has any Numero element at all, and [0] is the first
                    // one in document order. The output has fixed Situacao 4, Serie xx, Tipo 1 and
                    // Status 1. Every date field, Competencia included, is filled from DataEmissao
                    // with :00 appended, so a value ending T10:30 becomes T10:30:00.
                    retorno = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                   "<Situacao>4</Situacao>" +
                                   "<ListaNfse>" +
                                   "<CompNfse>" +
                                   "<Nfse>" +
                                   "<InfNfse>" +
                                   "<Numero>" + //Número da NAI
                                   Node_Numero[0].InnerText + "</Numero>" +
                                   "<CodigoVerificacao>" + Node_CodigoVerificacao[0].InnerText + "</CodigoVerificacao>" +
                                   "<DataEmissao>" + Node_Data[0].InnerText + ":00" + "</DataEmissao>" +
                                   "<DeclaracaoPrestacaoServico>" +
                                   "<InfDeclaracaoPrestacaoServico>" +
                                   "<Rps>" +
                                   "<IdentificacaoRps>" +
                                   "<Numero>" + NumeroEntradaTemp + "</Numero>" +
                                   "<Serie>xx</Serie>" +
                                   "<Tipo>1</Tipo>" +
                                   "</IdentificacaoRps>" +
                                   "<DataEmissao>" + Node_Data[0].InnerText + ":00" + "</DataEmissao>" +
                                   "<Status>1</Status>" +
                                   "</Rps>" +
                                   "<Competencia>" + Node_Data[0].InnerText + ":00" + "</Competencia>" +
                                   "</InfDeclaracaoPrestacaoServico>" +
                                   "</DeclaracaoPrestacaoServico>" +
                                   "</InfNfse>" +
                                   "</Nfse>" +
                                   "</CompNfse>" +
                                   "</ListaNfse>" +
                                   "</ConsultarLoteRpsResposta>";
                }
                else
                {
                    if (Node_Numero == null || Node_Numero.Count == 0)
                    {
                        // A reply with no MensagemRetorno still gets an E999 placeholder first,
                        // and any Codigo entries found are appended after it.
                        Node_MensagemRetorno = doc.GetElementsByTagName("MensagemRetorno", "*");
                        if (Node_MensagemRetorno.Count == 0)
                        {
                            mensagemRetorno = "<MensagemRetorno>" +
                                  "<Codigo>E999</Codigo>" +
                                  "<Mensagem>Resposta da Prefeitura retornada vazia</Mensagem>" +
                                  "<Correcao>Verefique se os campos enviados estão com o número corretos de caracteres a ser enviados!</Correcao>" +
                                  "</MensagemRetorno>";
                        }
                        //Pega os nódulos das tag>s de erro.
                        XmlNodeList Node_Codigo = doc.GetElementsByTagName("Codigo", "*");
                        // Codigo, Mensagem and Correcao are paired by index across the whole
                        // reply. If the Mensagem or Correcao list is shorter than Codigo, a null
                        // item results and the catch returns Situacao 1 instead.
                        XmlNodeList Node_Mensg = doc.GetElementsByTagName("Mensagem", "*");
                        XmlNodeList Node_Corrc = doc.GetElementsByTagName("Correcao", "*");

                        for (int x = 0; x < Node_Codigo.Count; x++)
                        {
                            mensagemRetorno = mensagemRetorno + "<MensagemRetorno>" +
                                      "<Codigo>" + Node_Codigo[x].InnerText + "</Codigo>" +
                                      "<Mensagem>" + Node_Mensg[x].InnerText + "</Mensagem>" +
                                      "<Correcao>" + Node_Corrc[x].InnerText + "</Correcao>" +
                                      "</MensagemRetorno>";
                            // Situacao becomes 3 once at least one Codigo is copied. With no
                            // Codigo it stays an empty string, and the Situacao element is written
                            // blank.
                            situacaoLote = "3";
                            Log.WriteLine("RESP " + mensagemRetorno);
                        }
                    }
                    else
                    {
                        mensagemRetorno = "<MensagemRetorno>" +
                                  "<Codigo>E999</Codigo>" +
                                  "<Mensagem>Lote ainda não processado.</Mensagem>" +
                                  "<Correcao>Realize a Consulta do Lote mais tarde!</Correcao>" +
                                  "</MensagemRetorno>";
                        situacaoLote = "2";
                    }

                    // Error replies carry Situacao and the message list but no ListaNfse.
                    retorno = "<ConsultarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                              "<Situacao>" + situacaoLote + "</Situacao>" +
                                              "<ListaMensagemRetorno>" + mensagemRetorno + "</ListaMensagemRetorno>" +
                                              "</ConsultarLoteRpsResposta>";

                }
            }
            catch (Exception e)
            {
                // Covers malformed XML and missing nodes alike. The exception text is written only
                // to the log, not into the reply.
                Log.WriteLine("Nota com erro 2: catch " + e.Message);
                retorno = "<ConsultarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                              "<Situacao>1</Situacao>" +
                              "<ListaMensagemRetorno>" +
                              "<MensagemRetorno>" +
                              "<Codigo>E99</Codigo>" +
                              "<Mensagem>Erro de exceção no plugin_dbseller_dorvanix</Mensagem>" +
                              "<Correcao>Verficiar Log do integrador para identificar erro.</Correcao>" +
                              "</MensagemRetorno>" +
                              "</ListaMensagemRetorno>" +
                              "</ConsultarLoteRpsResposta>";
            }

            return retorno;
        }




        //Método responsável por converter a resposta da prefeitura para o componente, conforme a documentação.
        public string ConverteConsultarNfseRpsResposta(string respPref, nfsetipos.BeltaroConsultarNfseRpsEnvio envio)
        {
            // Has the same shape as ConverteConsultarLoteRpsResposta but for a single RPS. There
            // is no Situacao element, Serie is fixed to 1, and error entries carry Codigo and
            // Mensagem without Correcao.
            string retorno = "";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList Node_MensagemRetorno = null;
                XmlNodeList Node_Competencia = null;
                XmlNodeList Node_Data = null;
                XmlNodeList Node_Numero = null;
                XmlNodeList Node_CodigoVerificacao = null;
                XmlNodeList Node_OptanteSimplesNacional = null;
                XmlNodeList Node_Serie = null;
                XmlNodeList Node_NumeroEntrada = null;
                string NumeroEntradaTemp = "";

                doc.LoadXml(respPref);
                Node_Data = doc.GetElementsByTagName("DataEmissao", "*");
                Node_Competencia = doc.GetElementsByTagName("DataEmissao", "*");
                Node_Numero = doc.GetElementsByTagName("Numero", "*");
                Node_Serie = doc.GetElementsByTagName("Serie", "*");
                Node_CodigoVerificacao = doc.GetElementsByTagName("CodigoVerificacao", "*");
                Node_OptanteSimplesNacional = doc.GetElementsByTagName("OptanteSimplesNacional", "*");
                Node_NumeroEntrada = doc.GetElementsByTagName("IdentificacaoRps", "*");

                // As in the lot conversion, the RPS number reported is the first child of the last
                // IdentificacaoRps found.
                foreach (XmlNode Node_NumeroEntradaTemp in Node_NumeroEntrada)
                {
                    NumeroEntradaTemp = Node_NumeroEntradaTemp.ChildNodes.Item(0).InnerText;
                }


                //Variavel de mensagens retornada da prefeitura:
                string mensagemRetorno = "";

                //Variavel de retorno que será apresentado:
                if (Node_Numero != null && Node_Numero.Count > 0)

                {
                    // Success is decided by the presence of any Numero element. The first one in
                    // document order becomes the NFS-e number, and DataEmissao with :00 appended
                    // fills all three date fields.
                    retorno = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                   "<CompNfse>" +
                                   "<Nfse>" +
                                   "<InfNfse>" +
                                   "<Numero>" + //Número da NAI
                                   Node_Numero[0].InnerText + "</Numero>" +
                                   "<CodigoVerificacao>" + Node_CodigoVerificacao[0].InnerText + "</CodigoVerificacao>" +
                                   "<DataEmissao>" + Node_Data[0].InnerText + ":00" + "</DataEmissao>" +
                                   "<DeclaracaoPrestacaoServico>" +
                                   "<InfDeclaracaoPrestacaoServico>" +
                                   "<Rps>" +
                                   "<IdentificacaoRps>" +
                                   "<Numero>" + NumeroEntradaTemp + "</Numero>" +
                                   "<Serie>1</Serie>" +
                                   "<Tipo>1</Tipo>" +
                                   "</IdentificacaoRps>" +
                                   "<DataEmissao>" + Node_Data[0].InnerText + ":00" + "</DataEmissao>" +
                                   "<Status>1</Status>" +
                                   "</Rps>" +
                                   "<Competencia>" + Node_Data[0].InnerText + ":00" + "</Competencia>" +
                                    "</InfDeclaracaoPrestacaoServico>" +
                                   "</DeclaracaoPrestacaoServico>" +
                                   "</InfNfse>" +
                                   "</Nfse>" +
                                   "</CompNfse>" +
                                   "</ConsultarNfseRpsResposta>";


                }
                else
                {
                    if (Node_Numero == null || Node_Numero.Count == 0)
                    {
                        // The check for an empty reply looks for MensagemRetornoLote, not
                        // MensagemRetorno. When it is absent, the E999 placeholder is added ahead
                        // of any Codigo entries.
                        Node_MensagemRetorno = doc.GetElementsByTagName("MensagemRetornoLote", "*");
                        if (Node_MensagemRetorno.Count == 0)
                        {
                            mensagemRetorno = "<MensagemRetorno>" +
                                  "<Codigo>E999</Codigo>" +
                                  "<Mensagem>Resposta da Prefeitura retornada vazia</Mensagem>" +
                                  "<Correcao>Verefique se os campos enviados estão com o número corretos de caracteres a ser enviados!</Correcao>" +
                                  "</MensagemRetorno>";
                        }
                        //Pega os nódulos das tag>s de erro.
                        XmlNodeList Node_Codigo = doc.GetElementsByTagName("Codigo", "*");
                        // Codigo and Mensagem are paired by index. A Mensagem list shorter than
                        // Codigo gives a null item, and the catch answer is returned instead.
                        XmlNodeList Node_Mensg = doc.GetElementsByTagName("Mensagem", "*");

                        for (int x = 0; x < Node_Codigo.Count; x++)
                        {
                            mensagemRetorno = mensagemRetorno + "<MensagemRetorno>" +
                                      "<Codigo>" + Node_Codigo[x].InnerText + "</Codigo>" +
                                      "<Mensagem>" + Node_Mensg[x].InnerText + "</Mensagem>" +
                                      "</MensagemRetorno>";
                            Log.WriteLine("RESP " + mensagemRetorno);
                        }
                    }
                    else
                    {
                        mensagemRetorno = "<MensagemRetorno>" +
                                  "<Codigo>E999</Codigo>" +
                                  "<Mensagem>Lote ainda não processado.</Mensagem>" +
                                  "<Correcao>Realize a Consulta do Lote mais tarde!</Correcao>" +
                                  "</MensagemRetorno>";
                    }

                    retorno = "<ConsultarNfseRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                              "<ListaMensagemRetorno>" + mensagemRetorno + "</ListaMensagemRetorno>" +
                                              "</ConsultarNfseRpsResposta>";

                }
            }
            catch (Exception e)
            {
                Log.WriteLine("Nota com erro 2: catch " + e.Message);
                retorno = "<ConsultarNfseRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                              "<ListaMensagemRetorno>" +
                              "<MensagemRetorno>" +
                              "<Codigo>E99</Codigo>" +
                              "<Mensagem>Erro de exceção no plugin_dbseller_dorvanix</Mensagem>" +
                              "<Correcao>Verficiar Log do integrador para identificar erro.</Correcao>" +
                              "</MensagemRetorno>" +
                              "</ListaMensagemRetorno>" +
                              "</ConsultarNfseRpsResposta>";
            }

            return retorno;
        }

        //Método de conversão da resposta do cancelamento de NFSE
        public string ConverteCancelarNfseResposta(string orig, nfsetipos.BeltaroCancelarNfseEnvio envio)
        {
            // Parses a cancellation reply. A non-empty DataHoraCancelamento counts as success, and
            // the answer is then a confirmation that MontaRetCancelamento builds from the request
            // rather than from the reply.
            string retorno = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList Node_DataCancelamento = null;
                XmlNodeList Node_NumeroNotaFiscal = null;

                doc.LoadXml(orig);
                Node_NumeroNotaFiscal = doc.GetElementsByTagName("Numero", "*");
                Node_DataCancelamento = doc.GetElementsByTagName("DataHoraCancelamento", "*");

                // If the reply has no DataHoraCancelamento, the null item makes InnerText throw
                // and the catch answers. The else branch is reached only when the element exists
                // but is empty.
                string situacao = Node_DataCancelamento[0].InnerText;

                if (situacao != null && !situacao.Equals(""))
                {
                    retorno = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                              "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                              MontaRetCancelamento(orig, envio) +
                              "</CancelarNfseResposta>";

                }
                else
                {

                    //Caso a tag de protocolo não exista, é realizada a consulta de descrição do erroe enviado na tag <MensagemRetorno> na resposta   
                    XmlNodeList Node_ListaMensagemRetorno = doc.GetElementsByTagName("MensagemRetorno", "*");
                    string msgcancelarnfse = "";

                    // Each MensagemRetorno is read by position, with child 0 as Codigo and child 1
                    // as Mensagem. No Correcao is emitted.
                    foreach (XmlNode Node_MsgRetorno in Node_ListaMensagemRetorno)
                    {
                        msgcancelarnfse = msgcancelarnfse + "<MensagemRetorno>" +
                                    "<Codigo>" + Node_MsgRetorno.ChildNodes.Item(0).InnerText + "</Codigo>" +
                                    "<Mensagem>" + Node_MsgRetorno.ChildNodes.Item(1).InnerText + "</Mensagem>" +
                                    "</MensagemRetorno>";
                    }
                    retorno = "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                    "<ListaMensagemRetorno>" +
                    msgcancelarnfse +
                    "</ListaMensagemRetorno>" +
                    "</CancelarNfseResposta>";
                }
            }
            catch
            {
                Log.WriteLine("Nota com erro 2: catch");
                // Exception details are not kept, and the reply is a fixed E99 entry.
                retorno = "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                         "<ListaMensagemRetorno>" +
                         "<MensagemRetorno>" +
                         "<Codigo>E99</Codigo>" +
                         "<Mensagem>Erro de exceção no plugin_thema2</Mensagem>" +
                         "<Correcao>Verficiar Log do integrador para identificar erro.</Correcao>" +
                         "</MensagemRetorno>" +
                         "</ListaMensagemRetorno>" +
                         "</CancelarNfseResposta>";
            }
            return retorno;
        }


        /// <summary>
        /// Copies the provider identification and the RPS Numero, Serie and Tipo.
        /// BeltaroConsultarNfseRps serializes this object and then wraps it in ConsultarNfsePorRps
        /// by string edits.
        /// </summary>
        public ConsultarNfseRpsEnvio ConverteConsultarNfseRpsEnvio(nfsetipos.ConsultarNfseRpsEnvio orig)
        {
            ConsultarNfseRpsEnvio xml = new ConsultarNfseRpsEnvio();

            xml.Prestador = new tcIdentificacaoPrestador();

            xml.Prestador.Cnpj = orig.Prestador.CpfCnpj.Item;
            xml.Prestador.InscricaoMunicipal = orig.Prestador.InscricaoMunicipal;

            xml.IdentificacaoRps = new tcIdentificacaoRps();

            xml.IdentificacaoRps.Numero = orig.IdentificacaoRps.Numero;
            xml.IdentificacaoRps.Serie = orig.IdentificacaoRps.Serie;
            xml.IdentificacaoRps.Tipo = orig.IdentificacaoRps.Tipo;

            return xml;
        }



        /// <summary>
        /// Flattens CpfCnpj.Item into Cnpj, and converts CodigoCancelamento to text with ToString
        /// for the service's string field.
        /// </summary>
        public CancelarNfseEnvio ConverteCancelarNfseEnvio(nfsetipos.CancelarNfseEnvio orig)
        {
            CancelarNfseEnvio xml = new CancelarNfseEnvio();

            xml.Pedido = new tcPedidoCancelamento();
            xml.Pedido.InfPedidoCancelamento = new tcInfPedidoCancelamento();

            xml.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new tcIdentificacaoNfse();
            xml.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Cnpj = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            xml.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;
            xml.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            xml.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = orig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;

            xml.Pedido.InfPedidoCancelamento.CodigoCancelamento = orig.Pedido.InfPedidoCancelamento.CodigoCancelamento.ToString();

            

            return xml;
        }




        /// <summary>
        /// Builds the RetCancelamento block from the request and the local clock alone. The number,
        /// Cnpj, InscricaoMunicipal and CodigoMunicipio come from envio, CodigoCancelamento is
        /// always 2, and DataHora is the current time rather than a time reported by the service.
        /// </summary>
        public string MontaRetCancelamento(string respPrefeitura, nfsetipos.BeltaroCancelarNfseEnvio envio)
        {

            string numero = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            string cnpj = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            // Local time formatted as year-month-day, a literal T, then hours:minutes:seconds,
            // with no time-zone offset.
            string dataHoraAtual = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

            string resp = "<RetCancelamento>" +
                          "<NfseCancelamento versao=\"2.01\">" +
                          "<Confirmacao>" +
                          "<Pedido>" +
                          "<InfPedidoCancelamento>" +
                          "<IdentificacaoNfse>" +
                          "<Numero>" + numero + "</Numero>" +
                          "<CpfCnpj>" +
                          "<Cnpj>" + cnpj + "</Cnpj>" +
                          "</CpfCnpj>" +
                          "<InscricaoMunicipal>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal + "</InscricaoMunicipal>" +
                          "<CodigoMunicipio>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio +"</CodigoMunicipio>" +
                          "</IdentificacaoNfse>" +
                          "<CodigoCancelamento>" + 2 + "</CodigoCancelamento>" +
                          "</InfPedidoCancelamento>" +
                          "</Pedido>" +
                          "<DataHora>" + dataHoraAtual + "</DataHora>" +
                          "</Confirmacao>" +
                          "</NfseCancelamento>" +
                          "</RetCancelamento>";
            return resp;
        }




        #endregion







    }
}
