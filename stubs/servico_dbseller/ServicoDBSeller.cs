// Stand-in do web service SOAP de NFS-e DBSeller da prefeitura de Dorvanix (que não se pode obter aqui).
// Escuta em 127.0.0.1 na porta informada, atende RecepcionarLoteRps, ConsultarLoteRps, ConsultarNfsePorRps
// e CancelarNfse como os proxies do plugin os enviam, e guarda lotes e NFS-e em memória.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace servico_dbseller
{
    public class ServicoDBSeller
    {
        private class Nfse
        {
            public string Numero, CodigoVerificacao, Protocolo, Cnpj, RpsNumero, RpsSerie, RpsTipo;
            public DateTime DataEmissao;
            public bool Cancelada;
        }

        private readonly HttpListener ouvinte = new HttpListener();
        private readonly List<Nfse> notas = new List<Nfse>();
        private int protocolos, numeros;

        //Lotes recebidos, pelo protocolo
        public readonly Dictionary<string, XmlDocument> Lotes = new Dictionary<string, XmlDocument>();

        public static void Main(string[] args)
        {
            ServicoDBSeller servico = new ServicoDBSeller(int.Parse(args[0]));
            Console.WriteLine("Web service DBSeller (stand-in) em http://127.0.0.1:" + args[0] + "/");
            servico.Atende();
        }

        public ServicoDBSeller(int porta)
        {
            ouvinte.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            ouvinte.Start();
        }

        public void Para()
        {
            ouvinte.Close();
        }

        //Atende as requisições SOAP até o serviço ser parado
        public void Atende()
        {
            while (ouvinte.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = ouvinte.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                XmlDocument envelope = new XmlDocument();
                envelope.Load(contexto.Request.InputStream);
                XmlNode operacao = envelope.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
                string nome = operacao.LocalName;

                string soap = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                              "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                              "<" + nome + "Response xmlns=\"urn:DBSeller\"><" + nome + "Result>" +
                              SecurityElement.Escape(Responde(nome, operacao.InnerText)) +
                              "</" + nome + "Result></" + nome + "Response>" +
                              "</soap:Body></soap:Envelope>";

                byte[] b = Encoding.UTF8.GetBytes(soap);
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                contexto.Response.OutputStream.Write(b, 0, b.Length);
                contexto.Response.Close();
            }
        }

        private string Responde(string operacao, string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(xml);
            switch (operacao)
            {
                case "RecepcionarLoteRps":
                    return RecepcionaLote(doc);
                case "ConsultarLoteRps":
                    return ConsultaLote(doc);
                case "ConsultarNfsePorRps":
                    return ConsultaNfsePorRps(doc);
                default:
                    return CancelaNfse(doc);
            }
        }

        private string RecepcionaLote(XmlDocument lote)
        {
            //Confere cada assinatura e guarda os Ids que ela cobre
            HashSet<string> assinados = new HashSet<string>();
            foreach (XmlElement assinatura in lote.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl))
            {
                SignedXml verificador = new SignedXml(lote);
                verificador.LoadXml(assinatura);
                if (!verificador.CheckSignature())
                    return Resposta("EnviarLoteRpsResposta", Erro("E01", "Assinatura inválida", "Assine o lote e cada RPS com o certificado da empresa"));
                foreach (Reference referencia in verificador.SignedInfo.References)
                    assinados.Add(referencia.Uri.TrimStart('#'));
            }

            XmlElement loteRps = (XmlElement)lote.GetElementsByTagName("LoteRps", "*")[0];
            List<XmlElement> listaRps = lote.GetElementsByTagName("InfRps", "*").OfType<XmlElement>().ToList();
            if (!assinados.Contains(loteRps.GetAttribute("id")) || listaRps.Any(rps => !assinados.Contains(rps.GetAttribute("id"))))
                return Resposta("EnviarLoteRpsResposta", Erro("E02", "Lote ou RPS sem assinatura", "Assine o lote e cada RPS com o certificado da empresa"));

            if (listaRps.Any(rps => Busca(rps["Prestador"]["Cnpj"].InnerText, rps["IdentificacaoRps"]) != null))
                return Resposta("EnviarLoteRpsResposta", Erro("E03", "RPS já informado", "Envie cada RPS uma só vez"));

            string protocolo = (++protocolos).ToString();
            Lotes[protocolo] = lote;
            foreach (XmlElement rps in listaRps)
            {
                notas.Add(new Nfse
                {
                    Numero = (++numeros).ToString(),
                    CodigoVerificacao = Guid.NewGuid().ToString("N").Substring(0, 9).ToUpper(),
                    Protocolo = protocolo,
                    Cnpj = rps["Prestador"]["Cnpj"].InnerText,
                    RpsNumero = rps["IdentificacaoRps"]["Numero"].InnerText,
                    RpsSerie = rps["IdentificacaoRps"]["Serie"].InnerText,
                    RpsTipo = rps["IdentificacaoRps"]["Tipo"].InnerText,
                    DataEmissao = DateTime.Now
                });
            }

            return Resposta("EnviarLoteRpsResposta",
                            E("NumeroLote", loteRps["NumeroLote"].InnerText) +
                            E("DataRecebimento", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")) +
                            E("Protocolo", protocolo));
        }

        private string ConsultaLote(XmlDocument consulta)
        {
            string protocolo = Texto(consulta, "Protocolo");
            string cnpj = Texto(consulta, "Cnpj");
            List<Nfse> doLote = notas.Where(n => n.Protocolo == protocolo && n.Cnpj == cnpj).ToList();
            if (doLote.Count == 0)
                return Resposta("ConsultarLoteRpsResposta", Erro("E04", "Lote não encontrado", "Confira o protocolo e o CNPJ do prestador"));

            return Resposta("ConsultarLoteRpsResposta", E("ListaNfse", string.Concat(doLote.Select(CompNfse))));
        }

        private string ConsultaNfsePorRps(XmlDocument consulta)
        {
            Nfse nota = Busca(Texto(consulta, "Cnpj"), (XmlElement)consulta.GetElementsByTagName("IdentificacaoRps", "*")[0]);
            if (nota == null)
                return Resposta("ConsultarNfseRpsResposta",
                                E("ListaMensagemRetornoLote", E("MensagemRetornoLote", E("Codigo", "E05") + E("Mensagem", "RPS não encontrado"))));

            return Resposta("ConsultarNfseRpsResposta", CompNfse(nota));
        }

        private string CancelaNfse(XmlDocument pedido)
        {
            string numero = Texto(pedido, "Numero");
            string cnpj = Texto(pedido, "Cnpj");
            Nfse nota = notas.FirstOrDefault(n => n.Numero == numero && n.Cnpj == cnpj);
            if (nota == null)
                return Resposta("CancelarNfseResposta", Erro("E06", "NFS-e não encontrada", "Confira o número da NFS-e e o CNPJ do prestador"));
            if (nota.Cancelada)
                return Resposta("CancelarNfseResposta", Erro("E07", "NFS-e já cancelada", "Nenhuma"));

            nota.Cancelada = true;
            return Resposta("CancelarNfseResposta",
                            E("Sucesso", "true") +
                            E("DataHora", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")) +
                            E("Numero", numero) +
                            E("Cnpj", cnpj) +
                            E("InscricaoMunicipal", Texto(pedido, "InscricaoMunicipal")) +
                            E("CodigoMunicipio", Texto(pedido, "CodigoMunicipio")) +
                            E("CodigoCancelamento", Texto(pedido, "CodigoCancelamento")));
        }

        //NFS-e emitida para o RPS (IdentificacaoRps) do prestador, ou null
        private Nfse Busca(string cnpj, XmlElement identificacaoRps)
        {
            return notas.FirstOrDefault(n => n.Cnpj == cnpj &&
                                             n.RpsNumero == identificacaoRps["Numero"].InnerText &&
                                             n.RpsSerie == identificacaoRps["Serie"].InnerText &&
                                             n.RpsTipo == identificacaoRps["Tipo"].InnerText);
        }

        private static string CompNfse(Nfse nota)
        {
            return E("CompNfse", E("Nfse", E("InfNfse",
                     E("Numero", nota.Numero) +
                     E("CodigoVerificacao", nota.CodigoVerificacao) +
                     E("DataEmissao", nota.DataEmissao.ToString("yyyy-MM-ddTHH:mm")) +
                     E("IdentificacaoRps", E("Numero", nota.RpsNumero) + E("Serie", nota.RpsSerie) + E("Tipo", nota.RpsTipo)))));
        }

        private static string Texto(XmlDocument doc, string tag)
        {
            return doc.GetElementsByTagName(tag, "*")[0].InnerText;
        }

        private static string Erro(string codigo, string mensagem, string correcao)
        {
            return E("ListaMensagemRetorno", E("MensagemRetorno", E("Codigo", codigo) + E("Mensagem", mensagem) + E("Correcao", correcao)));
        }

        private static string E(string tag, string conteudo)
        {
            return "<ii:" + tag + ">" + conteudo + "</ii:" + tag + ">";
        }

        private static string Resposta(string raiz, string conteudo)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                   "<ii:" + raiz + " xmlns:ii=\"urn:DBSeller\">" + conteudo + "</ii:" + raiz + ">";
        }
    }
}
