// Stand-in da biblioteca nfsetipos do integrador NFS-e (que não se pode obter aqui): os tipos ABRASF
// das requisições, só com os membros que o plugin lê, legíveis pelo XmlSerializer.
namespace nfsetipos
{
    using System;
    using System.Xml.Serialization;

    public class BeltaroEnviarLoteRpsEnvio
    {
        public string Ambiente;

        public EnviarLoteRpsEnvio EnviarLoteRpsEnvio;

        public tcComplementoLote ComplementoLote;
    }

    public class tcComplementoLote
    {
        public tcDadosPrestador DadosPrestador;
    }

    public class tcDadosPrestador
    {
        public tcEndereco Endereco;
    }

    public class BeltaroConsultarLoteRpsEnvio
    {
        public string Ambiente;

        public ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio;
    }

    public class BeltaroConsultarNfseRpsEnvio
    {
        public string Ambiente;

        public ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio;
    }

    public class BeltaroConsultarNfseEnvio
    {
    }

    public class BeltaroCancelarNfseEnvio
    {
        public string Ambiente;

        public CancelarNfseEnvio CancelarNfseEnvio;
    }

    public class EnviarLoteRpsEnvio
    {
        public tcLoteRps LoteRps;
    }

    public class tcLoteRps
    {
        public string NumeroLote;

        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;

        public int QuantidadeRps;

        [XmlArrayItem("Rps")]
        public tcDeclaracaoPrestacaoServico[] ListaRps;

        [XmlAttribute]
        public string Id;
    }

    public class tcDeclaracaoPrestacaoServico
    {
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico;
    }

    public class tcInfDeclaracaoPrestacaoServico
    {
        public tcInfRps Rps;

        public tcDadosServico Servico;

        public tcIdentificacaoPrestador Prestador;

        public tcDadosTomador Tomador;

        public sbyte RegimeEspecialTributacao;

        [XmlIgnore]
        public bool RegimeEspecialTributacaoSpecified;

        public sbyte OptanteSimplesNacional;

        public sbyte IncentivoFiscal;
    }

    public class tcInfRps
    {
        public tcIdentificacaoRps IdentificacaoRps;

        [XmlElement(DataType = "date")]
        public DateTime DataEmissao;

        public sbyte Status;

        [XmlAttribute]
        public string Id;
    }

    public class tcIdentificacaoRps
    {
        public string Numero;

        public string Serie;

        public sbyte Tipo;
    }

    public class tcDadosServico
    {
        public tcValoresDeclaracaoServico Valores;

        public sbyte IssRetido;

        public string ItemListaServico;

        public int CodigoCnae;

        [XmlIgnore]
        public bool CodigoCnaeSpecified;

        public string CodigoTributacaoMunicipio;

        public string Discriminacao;

        public int CodigoMunicipio;

        public sbyte ExigibilidadeISS;
    }

    public class tcValoresDeclaracaoServico
    {
        public decimal ValorServicos;

        public decimal ValorDeducoes;

        [XmlIgnore]
        public bool ValorDeducoesSpecified;

        public decimal ValorPis;

        [XmlIgnore]
        public bool ValorPisSpecified;

        public decimal ValorCofins;

        [XmlIgnore]
        public bool ValorCofinsSpecified;

        public decimal ValorInss;

        [XmlIgnore]
        public bool ValorInssSpecified;

        public decimal ValorIr;

        [XmlIgnore]
        public bool ValorIrSpecified;

        public decimal ValorCsll;

        [XmlIgnore]
        public bool ValorCsllSpecified;

        public decimal OutrasRetencoes;

        [XmlIgnore]
        public bool OutrasRetencoesSpecified;

        public decimal ValorIss;

        [XmlIgnore]
        public bool ValorIssSpecified;

        public decimal Aliquota;

        [XmlIgnore]
        public bool AliquotaSpecified;

        public decimal DescontoIncondicionado;

        [XmlIgnore]
        public bool DescontoIncondicionadoSpecified;

        public decimal DescontoCondicionado;

        [XmlIgnore]
        public bool DescontoCondicionadoSpecified;
    }

    public class tcIdentificacaoPrestador
    {
        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;
    }

    public class tcDadosTomador
    {
        public tcIdentificacaoTomador IdentificacaoTomador;

        public string RazaoSocial;

        public tcEndereco Endereco;

        public tcContato Contato;
    }

    public class tcIdentificacaoTomador
    {
        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;
    }

    public class tcEndereco
    {
        public string Endereco;

        public string Numero;

        public string Complemento;

        public string Bairro;

        public int CodigoMunicipio;

        [XmlIgnore]
        public bool CodigoMunicipioSpecified;

        public string Uf;

        public string Cep;
    }

    public class tcContato
    {
        public string Telefone;

        public string Email;
    }

    public class tcCpfCnpj
    {
        [XmlElement("Cpf", typeof(string))]
        [XmlElement("Cnpj", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item;

        [XmlIgnore]
        public ItemChoiceType ItemElementName;
    }

    public enum ItemChoiceType
    {
        Cpf,

        Cnpj,
    }

    public class ConsultarLoteRpsEnvio
    {
        public tcIdentificacaoPrestador Prestador;

        public string Protocolo;
    }

    public class ConsultarNfseRpsEnvio
    {
        public tcIdentificacaoRps IdentificacaoRps;

        public tcIdentificacaoPrestador Prestador;
    }

    public class CancelarNfseEnvio
    {
        public tcPedidoCancelamento Pedido;
    }

    public class tcPedidoCancelamento
    {
        public tcInfPedidoCancelamento InfPedidoCancelamento;
    }

    public class tcInfPedidoCancelamento
    {
        public tcIdentificacaoNfse IdentificacaoNfse;

        public string CodigoCancelamento;
    }

    public class tcIdentificacaoNfse
    {
        public string Numero;

        public tcCpfCnpj CpfCnpj;

        public string InscricaoMunicipal;

        public int CodigoMunicipio;
    }
}
