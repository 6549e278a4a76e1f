using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml;
using nfsecomum;
using servico_dbseller;
using Xunit;
using static Testes.PluginTestes;

namespace Testes
{
    //Cada teste tem o seu stand-in do web service, numa porta livre de 127.0.0.1
    public class ServicoTestes : IDisposable
    {
        private readonly IPluginSolucao plugin = new plugins.plugin_dbseller_dorvanix();
        private readonly X509Certificate2 certificado = new X509Certificate2(Caminho("certificado.pfx"), "1234");
        private readonly ServicoDBSeller servico;
        private readonly string url;

        public ServicoTestes()
        {
            // Port 0 makes the OS pick a free port. The TcpListener is stopped right away so that
            // HttpListener can bind the same port.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            servico = new ServicoDBSeller(porta);
            // Atende blocks in GetContext, so it runs on a background thread that won't keep the
            // test process alive. Para closes the listener, GetContext then throws, and Atende
            // returns.
            new Thread(servico.Atende) { IsBackground = true }.Start();
            url = "http://127.0.0.1:" + porta + "/";
        }

        public void Dispose()
        {
            servico.Para();
        }

        /// <summary>
        /// A null certificate is allowed here so that a test can send an unsigned lot.
        /// </summary>
        private XmlDocument EnviaLote(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, X509Certificate2 certificado)
        {
            string resposta = "";
            plugin.BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);
            return Xml(resposta);
        }

        private XmlDocument EnviaLote()
        {
            return EnviaLote(Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps.xml"), certificado);
        }

        [Theory]
        [InlineData("p")]
        [InlineData("h")]
        public void LoteAssinadoRecebeProtocolo(string ambiente)
        {
            nfsetipos.BeltaroEnviarLoteRpsEnvio envio = Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps.xml");
            envio.Ambiente = ambiente;

            XmlDocument resposta = EnviaLote(envio, certificado);

            Assert.Equal("EnviarLoteRpsResposta", resposta.DocumentElement.Name);
            // This checks process-wide state: after the call, the SSL3 flag must not be set in
            // ServicePointManager.SecurityProtocol.
            Assert.Equal((SecurityProtocolType)0, ServicePointManager.SecurityProtocol & SecurityProtocolType.Ssl3);
            Assert.Equal("1", Texto(resposta, "NumeroLote"));
            Assert.Equal("1", Texto(resposta, "Protocolo"));
        }

        [Fact]
        public void LoteSemAssinaturaOuComRpsRepetidoERecusado()
        {
            nfsetipos.BeltaroEnviarLoteRpsEnvio envio = Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps.xml");

            XmlDocument resposta = EnviaLote(envio, null);
            Assert.Equal("E02", Texto(resposta, "Codigo"));
            Assert.Empty(resposta.GetElementsByTagName("Protocolo", "*"));

            EnviaLote();
            resposta = EnviaLote();
            Assert.Equal("E03", Texto(resposta, "Codigo"));
            Assert.Equal("RPS já informado", Texto(resposta, "Mensagem"));
        }

        [Fact]
        public void LoteRecebidoLevaOsValoresConvertidos()
        {
            nfsetipos.BeltaroEnviarLoteRpsEnvio envio = Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps.xml");
            //Imunidade: NaturezaOperacao 4; o segundo RPS é prestado em outro município
            envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Servico.ExigibilidadeISS = 5;

            string protocolo = Texto(EnviaLote(envio, certificado), "Protocolo");
            // Lotes keeps the document the service parsed after unwrapping the SOAP body, so the
            // converted values can be read as the plugin sent them.
            XmlNodeList rps = servico.Lotes[protocolo].GetElementsByTagName("InfRps", "*");

            Assert.Equal("4", Texto(rps[0], "NaturezaOperacao"));
            Assert.Equal("2", Texto(rps[1], "NaturezaOperacao"));
            //1000 - 100 de deduções - 50 de desconto incondicionado
            Assert.Equal(850m, Valor(rps[0], "BaseCalculo"));
            Assert.Equal("1", Texto(rps[0], "IssRetido"));
            // 42.50 is 5% of the 850 base above.
            Assert.Equal(42.50m, Valor(rps[0], "ValorIssRetido"));
            //500 - 55 de INSS, sem ISS informado
            Assert.Equal(445m, Valor(rps[1], "ValorLiquidoNfse"));
        }

        private static decimal Valor(XmlNode rps, string tag)
        {
            // InvariantCulture makes a value such as "850.00" parse the same way on any machine
            // culture.
            return decimal.Parse(Texto(rps, tag), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ConsultaLoteDevolveNfseOuLoteInexistente()
        {
            nfsetipos.BeltaroConsultarLoteRpsEnvio envio = Le<nfsetipos.BeltaroConsultarLoteRpsEnvio>("ConsultarLoteRps.xml");
            envio.ConsultarLoteRpsEnvio.Protocolo = Texto(EnviaLote(), "Protocolo");
            string resposta = "";

            plugin.BeltaroConsultarLoteRps(envio, url, certificado, ref resposta);
            XmlDocument doc = Xml(resposta);
            Assert.Equal((SecurityProtocolType)0, ServicePointManager.SecurityProtocol & SecurityProtocolType.Ssl3);
            Assert.Equal("4", Texto(doc, "Situacao"));
            Assert.Equal("1", Texto(doc.GetElementsByTagName("InfNfse", "*")[0], "Numero"));

            envio.ConsultarLoteRpsEnvio.Protocolo = "99";
            plugin.BeltaroConsultarLoteRps(envio, url, certificado, ref resposta);
            doc = Xml(resposta);
            Assert.Equal("3", Texto(doc, "Situacao"));
            Assert.Equal("Lote não encontrado", Texto(doc, "Mensagem"));
        }

        [Fact]
        public void ConsultaNfsePorRpsDevolveCompNfseOuMensagem()
        {
            EnviaLote();
            nfsetipos.BeltaroConsultarNfseRpsEnvio envio = Le<nfsetipos.BeltaroConsultarNfseRpsEnvio>("ConsultarNfseRps.xml");
            string resposta = "";

            plugin.BeltaroConsultarNfseRps(envio, url, certificado, ref resposta);
            XmlDocument doc = Xml(resposta);
            Assert.Equal((SecurityProtocolType)0, ServicePointManager.SecurityProtocol & SecurityProtocolType.Ssl3);
            Assert.Equal("2", Texto(doc.GetElementsByTagName("InfNfse", "*")[0], "Numero"));

            envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = "99";
            plugin.BeltaroConsultarNfseRps(envio, url, certificado, ref resposta);
            doc = Xml(resposta);
            Assert.Empty(doc.GetElementsByTagName("CompNfse", "*"));
            Assert.Equal("RPS não encontrado", Texto(doc.GetElementsByTagName("ListaMensagemRetorno", "*")[0], "Mensagem"));
        }

        [Fact]
        public void CancelaNfseUmaSoVez()
        {
            EnviaLote();
            nfsetipos.BeltaroCancelarNfseEnvio envio = Le<nfsetipos.BeltaroCancelarNfseEnvio>("CancelarNfse.xml");
            string resposta = "";

            plugin.BeltaroCancelarNfse(envio, url, certificado, ref resposta);
            Assert.Equal((SecurityProtocolType)0, ServicePointManager.SecurityProtocol & SecurityProtocolType.Ssl3);
            XmlNode ret = Xml(resposta).GetElementsByTagName("RetCancelamento", "*")[0];
            // NFS-e "1" exists because the lot was sent at the start of this test.
            Assert.Equal("1", Texto(ret, "Numero"));
            Assert.NotEqual("", Texto(ret, "DataHora"));

            plugin.BeltaroCancelarNfse(envio, url, certificado, ref resposta);
            XmlDocument doc = Xml(resposta);
            Assert.Equal("CancelarNfseResposta", doc.DocumentElement.LocalName);
            Assert.Equal("http://www.abrasf.org.br/nfse.xsd", doc.DocumentElement.NamespaceURI);
            Assert.Equal("NFS-e já cancelada", Texto(doc.GetElementsByTagName("ListaMensagemRetorno", "*")[0], "Mensagem"));
        }
    }
}
