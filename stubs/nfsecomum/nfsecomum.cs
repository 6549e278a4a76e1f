// Stand-in da biblioteca nfsecomum do integrador NFS-e (que não se pode obter aqui):
// só os membros que o plugin chama, para que ele compile e rode.
namespace nfsecomum
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;
    using System.Xml;

    //Interface que o integrador usa para chamar o plugin de cada prefeitura
    public interface IPluginSolucao
    {
        void Versao(ref string versao);
        void RetornaURLs(ref string producao, ref string homologacao);
        void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta);
        void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
    }

    //Log do integrador: escreve na saída de erro
    public static class Log
    {
        public static void WriteLine(string linha)
        {
            Console.Error.WriteLine(linha);
        }
    }

    public static class Rotinas
    {
        //Resposta ABRASF para uma operação que a prefeitura não oferece
        public static string OperacaoNaoImplementada(string operacao)
        {
            return "<ListaMensagemRetorno xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                   "<MensagemRetorno>" +
                   "<Codigo>E999</Codigo>" +
                   "<Mensagem>Operação " + operacao + " não implementada para este município</Mensagem>" +
                   "</MensagemRetorno>" +
                   "</ListaMensagemRetorno>";
        }
    }

    public static class AssinadorXml
    {
        //Assina cada elemento "tag" (referência "#" + seu atributo "atributoId") com assinatura XML-DSig envelopada;
        //a Signature vai no pai do elemento, ou no ancestral "tagPai" quando informado
        public static void AssinaXML(X509Certificate2 certificado, string tag, string atributoId, string tagPai, ref XmlDocument doc)
        {
            List<XmlElement> elementos = doc.GetElementsByTagName(tag).OfType<XmlElement>().ToList();
            foreach (XmlElement elemento in elementos)
            {
                SignedXml assinatura = new SignedXml(doc);
                assinatura.SigningKey = certificado.PrivateKey;

                Reference referencia = new Reference("#" + elemento.GetAttribute(atributoId));
                referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                referencia.AddTransform(new XmlDsigC14NTransform());
                assinatura.AddReference(referencia);

                KeyInfo keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificado));
                assinatura.KeyInfo = keyInfo;
                assinatura.ComputeSignature();

                XmlNode pai = elemento.ParentNode;
                while (tagPai != null && pai.Name != tagPai)
                    pai = pai.ParentNode;
                pai.AppendChild(doc.ImportNode(assinatura.GetXml(), true));
            }
        }
    }
}
