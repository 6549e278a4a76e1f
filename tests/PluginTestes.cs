/*
 * Shared helpers and plugin tests that need no running service. The helpers load the example
 * request files with the same XmlSerializer setup the integrator uses, parse reply strings and
 * find elements by local name, and ServicoTestes imports them with using static. The tests cover
 * operations the plugin reports as not implemented, the conversion of a cancellation reply, and an
 * XmlSerializer round trip of the NFS-e query reply type.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using nfsecomum;
using Xunit;

namespace Testes
{
    public class PluginTestes
    {
        //Arquivo do exemplo (example/), copiado para a pasta dos testes
        internal static string Caminho(string arquivo)
        {
            // Resolved against the test assembly's base directory, not the current directory, so
            // the example files must be copied into the build output.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arquivo);
        }

        //Lê um arquivo de requisição do exemplo como o integrador o lê
        internal static T Le<T>(string arquivo)
        {
            using (FileStream f = File.OpenRead(Caminho(arquivo)))
                return (T)new XmlSerializer(typeof(T), "http://www.abrasf.org.br/nfse.xsd").Deserialize(f);
        }

        internal static XmlDocument Xml(string resposta)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(resposta);
            return doc;
        }

        //Texto do primeiro elemento "tag" dentro do nó, em qualquer namespace
        internal static string Texto(XmlNode no, string tag)
        {
            // local-name() ignores prefixes and namespaces, and ".//" searches only below the
            // given node, taking the first match in document order. When nothing matches,
            // SelectSingleNode returns null and reading InnerText throws, so the test fails with
            // an exception rather than an assertion message.
            return no.SelectSingleNode(".//*[local-name()='" + tag + "']").InnerText;
        }

        [Fact]
        public void OperacoesQueAPrefeituraNaoOfereceRespondemNaoImplementada()
        {
            IPluginSolucao plugin = new plugins.plugin_dbseller_dorvanix();
            string resposta = "";

            plugin.BeltaroEnviarLoteRpsSincrono(Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps.xml"), "http://127.0.0.1:9/", null, 3, 1000, ref resposta);
            Assert.Contains("EnviarLoteRpsSincrono não implementada", Texto(Xml(resposta), "Mensagem"));

            plugin.BeltaroConsultarNfse(Le<nfsetipos.BeltaroConsultarNfseEnvio>("ConsultarNfse.xml"), "http://127.0.0.1:9/", null, ref resposta);
            // The same ref string is overwritten. The expected message names ConsultarNfseFaixa,
            // not the ConsultarNfse operation that was called.
            Assert.Contains("ConsultarNfseFaixa não implementada", Texto(Xml(resposta), "Mensagem"));
        }

        [Fact]
        public void ConverteRespostaDeCancelamentoPelaDataHoraCancelamento()
        {
            // The concrete type is needed because ConverteCancelarNfseResposta is not part of
            // IPluginSolucao.
            plugins.plugin_dbseller_dorvanix plugin = new plugins.plugin_dbseller_dorvanix();
            nfsetipos.BeltaroCancelarNfseEnvio envio = Le<nfsetipos.BeltaroCancelarNfseEnvio>("CancelarNfse.xml");

            XmlDocument resposta = Xml(plugin.ConverteCancelarNfseResposta(
                "<CancelarNfseResposta><Numero>1</Numero><DataHoraCancelamento>2026-12-10T10:00:00</DataHoraCancelamento></CancelarNfseResposta>", envio));
            XmlNode ret = resposta.GetElementsByTagName("RetCancelamento", "*")[0];
            Assert.Equal("CancelarNfseResposta", resposta.DocumentElement.Name);
            Assert.Equal("1", Texto(ret, "Numero"));
            // The input reply has no Cnpj, so this value is expected to come from the request read
            // from CancelarNfse.xml.
            Assert.Equal("11222333000181", Texto(ret, "Cnpj"));

            // Without a DataHoraCancelamento element, the same call is expected to give error code
            // E99 and no RetCancelamento.
            resposta = Xml(plugin.ConverteCancelarNfseResposta("<CancelarNfseResposta><Numero>1</Numero></CancelarNfseResposta>", envio));
            Assert.Equal("E99", Texto(resposta, "Codigo"));
            Assert.Empty(resposta.GetElementsByTagName("RetCancelamento", "*"));
        }

        [Fact]
        public void ListaNfseDaRespostaGuardaTodasAsNfse()
        {
            string xml = "<ConsultarNfseResposta xmlns=\"http:/www.abrasf.org.br/nfse.xsd\"><ListaNfse>" +
                "<CompNfse><Nfse><InfNfse><Numero>1</Numero></InfNfse></Nfse></CompNfse>" +
                "<CompNfse><Nfse><InfNfse><Numero>2</Numero></InfNfse></Nfse></CompNfse></ListaNfse></ConsultarNfseResposta>";
            XmlSerializer serializador = new XmlSerializer(typeof(nfse_dorvanix.ConsultarNfseResposta));
            StringWriter lida = new StringWriter();
            // Deserializing and then serializing again checks that the type keeps every CompNfse
            // in the list, so both entries must come back out.
            serializador.Serialize(lida, serializador.Deserialize(new StringReader(xml)));

            Assert.Equal(2, Xml(lida.ToString()).GetElementsByTagName("CompNfse", "*").Count);
        }
    }
}
