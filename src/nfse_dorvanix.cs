/*
 * Maps XML request and reply documents onto plain classes for XmlSerializer. The documents are
 * batch submissions and their replies, batch status replies, issued records with their
 * cancellation and substitution data, and lists of return messages. Classes marked as roots can
 * stand as whole documents, and the rest are nested element types reached from them, such as
 * EnviarLoteRpsEnvio to tcLoteRps to tcRps to tcInfRps. There is no logic here: attributes alone
 * set element names, namespaces, XML data types and which optional elements get written. Callers
 * must set paired members together before serializing: a value field with its Specified flag, or
 * an object Item with its choice enum.
 */
namespace nfse_dorvanix {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Web.Services.Protocols;
    
    
    /// <summary>
    /// Root document whose cancellation entries are written as repeated NfseCancelamento children
    /// directly under the root.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("RetCancelamento", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public class RetCancelamento {
        
        /// <summary>
        /// Because XmlElement is used on the array rather than XmlArray, there is no wrapping list
        /// element. An empty or null array yields a root with no children.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("NfseCancelamento")]
        public tcCancelamentoNfse[] NfseCancelamento;
    }
    
    /// <summary>
    /// Pairs the echoed cancellation request with the moment it took effect.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcConfirmacaoCancelamento {
        
        public tcPedidoCancelamento Pedido;
        
        /// <summary>
        /// With no DataType, this DateTime is written as a full xs:dateTime, with both date and
        /// time.
        /// </summary>
        public System.DateTime DataHoraCancelamento;
        
        /// <summary>
        /// XmlAttribute makes Id an attribute of the element rather than a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    /// <summary>
    /// Content of a cancellation request: which record, and a code given as free text. A null
    /// CodigoCancelamento is simply omitted on output.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcInfPedidoCancelamento {
        
        public tcIdentificacaoNfse IdentificacaoNfse;
        
        public string CodigoCancelamento;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcIdentificacaoNfse {
        
        /// <summary>
        /// Held as a string under the schema's nonNegativeInteger type, so the number is not
        /// limited by any C# integer range.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Numero;
        
        public string Cnpj;
        
        public string InscricaoMunicipal;
        
        /// <summary>
        /// A plain int with no Specified flag, so it is always written, as 0 if never set.
        /// </summary>
        public int CodigoMunicipio;
    }
    
    /// <summary>
    /// Key parameters in the XML Signature namespace. Each byte array is written as base64 text, so
    /// bytes {1, 2, 3} become "AQID". A null array leaves its element out.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
    [System.Xml.Serialization.XmlRootAttribute("DSAKeyValue", Namespace="http://www.w3.org/2000/09/xmldsig#", IsNullable=false)]
    public class DSAKeyValueType {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] P;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Q;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] G;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Y;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] J;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Seed;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] PgenCounter;
    }
    
    /// <summary>
    /// Root grouping one record with its optional cancellation and substitution parts. Any null
    /// member is omitted, and reads back as null when its element is absent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("CompNfse", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public class tcCompNfse {
        
        public tcNfse Nfse;
        
        public tcCancelamentoNfse NfseCancelamento;
        
        public tcSubstituicaoNfse NfseSubstituicao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcNfse {
        
        public tcInfNfse InfNfse;
        
        /// <summary>
        /// Repeated Signature elements placed in the XML Signature namespace, while sibling
        /// elements stay in this type's namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Signature", Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType[] Signature;
        
        /// <summary>
        /// Version attribute typed as xs:token, whose whitespace rules are collapsed spaces with no
        /// leading or trailing blanks.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcInfNfse {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Numero;
        
        public string CodigoVerificacao;
        
        public System.DateTime DataEmissao;
        
        public tcIdentificacaoRps IdentificacaoRps;
        
        /// <summary>
        /// DataType "date" writes only the calendar date, so any time of day in this DateTime is
        /// dropped on output and reads back as midnight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataEmissaoRps;
        
        /// <summary>
        /// XmlSerializer convention: a bool named after a member plus "Specified" decides whether
        /// that member is written, and is set to true on read when the element is present. If
        /// DataEmissaoRps is set but this flag stays false, no DataEmissaoRps element appears.
        /// XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataEmissaoRpsSpecified;
        
        /// <summary>
        /// sbyte codes have no flags, so they are always written; an unset one appears as 0.
        /// </summary>
        public sbyte NaturezaOperacao;
        
        public sbyte RegimeEspecialTributacao;
        
        /// <summary>
        /// Only RegimeEspecialTributacao among these sbyte codes is optional.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegimeEspecialTributacaoSpecified;
        
        public sbyte OptanteSimplesNacional;
        
        public sbyte IncentivadorCultural;
        
        public System.DateTime Competencia;
        
        /// <summary>
        /// Reference to a replaced record. A null value is omitted, because strings need no
        /// Specified flag for that.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NfseSubstituida;
        
        public string OutrasInformacoes;
        
        public tcDadosServico Servico;
        
        public decimal ValorCredito;
        
        /// <summary>
        /// ValorCredito is written only when this is true; a credit of 0 with the flag set still
        /// emits an element holding 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCreditoSpecified;
        
        public tcDadosPrestador PrestadorServico;
        
        public tcDadosTomador TomadorServico;
        
        public tcIdentificacaoIntermediarioServico IntermediarioServico;
        
        public tcIdentificacaoOrgaoGerador OrgaoGerador;
        
        public tcDadosConstrucaoCivil ContrucaoCivil;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    /// <summary>
    /// Identifies a receipt by number, series and type. It is reused in issued records, in
    /// receipts, as a replaced-receipt reference and in batch error messages.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcIdentificacaoRps {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Numero;
        
        public string Serie;
        
        public sbyte Tipo;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcDadosServico {
        
        public tcValores Valores;
        
        public string ItemListaServico;
        
        /// <summary>
        /// An optional int: unless CodigoCnaeSpecified is true, the element is left out even for a
        /// nonzero value.
        /// </summary>
        public int CodigoCnae;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCnaeSpecified;
        
        public string CodigoTributacaoMunicipio;
        
        public string Discriminacao;
        
        /// <summary>
        /// Unlike CodigoCnae, this int has no flag and is always written.
        /// </summary>
        public int CodigoMunicipio;
    }
    
    /// <summary>
    /// Monetary amounts. Only ValorServicos and IssRetido are always written; every other member
    /// needs its Specified flag set. For example, ValorIss = 12.50m with ValorIssSpecified false
    /// produces no ValorIss element at all.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcValores {
        
        public decimal ValorServicos;
        
        public decimal ValorDeducoes;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorDeducoesSpecified;
        
        public decimal ValorPis;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPisSpecified;
        
        public decimal ValorCofins;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCofinsSpecified;
        
        public decimal ValorInss;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorInssSpecified;
        
        public decimal ValorIr;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIrSpecified;
        
        public decimal ValorCsll;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCsllSpecified;
        
        public sbyte IssRetido;
        
        public decimal ValorIss;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIssSpecified;
        
        public decimal ValorIssRetido;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIssRetidoSpecified;
        
        public decimal OutrasRetencoes;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutrasRetencoesSpecified;
        
        public decimal BaseCalculo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseCalculoSpecified;
        
        public decimal Aliquota;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AliquotaSpecified;
        
        public decimal ValorLiquidoNfse;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorLiquidoNfseSpecified;
        
        public decimal DescontoIncondicionado;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescontoIncondicionadoSpecified;
        
        public decimal DescontoCondicionado;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescontoCondicionadoSpecified;
    }
    
    /// <summary>
    /// Provider details for an issued record. tcInfRps refers to the provider only through
    /// tcIdentificacaoPrestador.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcDadosPrestador {
        
        public tcIdentificacaoPrestador IdentificacaoPrestador;
        
        public string RazaoSocial;
        
        public string NomeFantasia;
        
        public tcEndereco Endereco;
        
        public tcContato Contato;
    }
    
    /// <summary>
    /// Shared identification used in tcDadosPrestador and directly as tcInfRps.Prestador.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcIdentificacaoPrestador {
        
        public string Cnpj;
        
        public string InscricaoMunicipal;
    }
    
    /// <summary>
    /// Address type shared by the provider and the other party. CodigoMunicipio and Cep are
    /// optional through their flags.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcEndereco {
        
        public string Endereco;
        
        public string Numero;
        
        public string Complemento;
        
        public string Bairro;
        
        public int CodigoMunicipio;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoMunicipioSpecified;
        
        public string Uf;
        
        /// <summary>
        /// A string with a Specified flag: even a non-null Cep is not written unless CepSpecified
        /// is true. On read the flag becomes true when the element is present.
        /// </summary>
        public string Cep;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CepSpecified;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcContato {
        
        public string Telefone;
        
        public string Email;
    }
    
    /// <summary>
    /// The other party's data, reusing the same address and contact types as the provider.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcDadosTomador {
        
        public tcIdentificacaoTomador IdentificacaoTomador;
        
        public string RazaoSocial;
        
        public tcEndereco Endereco;
        
        public tcContato Contato;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcIdentificacaoTomador {
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
    }
    
    /// <summary>
    /// Holds exactly one of two identifiers, written either as a Cpf element or as a Cnpj element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcCpfCnpj {
        
        /// <summary>
        /// Both choices are strings, so the element type alone cannot tell them apart.
        /// XmlChoiceIdentifier makes the serializer read ItemElementName to pick the element name,
        /// and set it on read. With Item = "123" and ItemElementName = Cnpj, the output is a Cnpj
        /// element holding 123.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Cpf", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Cnpj", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item;
        
        /// <summary>
        /// Must be set alongside Item. Its default is Cpf, the first enum value, so leaving it
        /// unset writes the value as Cpf.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcIdentificacaoIntermediarioServico {
        
        public string RazaoSocial;
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
    }
    
    /// <summary>
    /// Issuing municipality: the code is always written, and a null Uf is omitted.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcIdentificacaoOrgaoGerador {
        
        public int CodigoMunicipio;
        
        public string Uf;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcDadosConstrucaoCivil {
        
        public string CodigoObra;
        
        public string Art;
    }
    
    /// <summary>
    /// Substitution record with its own signatures and version attribute, structured like tcNfse.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcSubstituicaoNfse {
        
        public tcInfSubstituicaoNfse SubstituicaoNfse;
        
        [System.Xml.Serialization.XmlElementAttribute("Signature", Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType[] Signature;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcInfSubstituicaoNfse {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NfseSubstituidora;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    /// <summary>
    /// Root listing return messages as repeated MensagemRetorno children, with no wrapper element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ListaMensagemRetorno", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public class ListaMensagemRetorno {
        
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetorno[] MensagemRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcMensagemRetorno {
        
        public string Codigo;
        
        public string Mensagem;
        
        public string Correcao;
    }
    
    /// <summary>
    /// Uses the same child element name as ListaMensagemRetorno but a different item type, whose
    /// entries also identify the receipt they refer to.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ListaMensagemRetornoLote", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public class ListaMensagemRetornoLote {
        
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetornoLote[] MensagemRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcMensagemRetornoLote {
        
        public tcIdentificacaoRps IdentificacaoRps;
        
        public string Codigo;
        
        public string Mensagem;
    }
    
    /// <summary>
    /// Reply to a batch submission. It carries exactly one of an error list, a receipt time, a
    /// batch number or a protocol.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("EnviarLoteRpsResposta", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public class EnviarLoteRpsResposta {
        
        /// <summary>
        /// Each XmlElement ties an element name to a CLR type. Because NumeroLote and Protocolo are
        /// both strings, ItemElementName decides the name on write. Item's runtime type must match
        /// the chosen name, for example a DateTime for DataRecebimento.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("DataRecebimento", typeof(System.DateTime))]
        [System.Xml.Serialization.XmlElementAttribute("NumeroLote", typeof(string), DataType="nonNegativeInteger")]
        [System.Xml.Serialization.XmlElementAttribute("Protocolo", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item;
        
        /// <summary>
        /// Set on read to show which of the four elements was present. Callers must set it before
        /// writing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType2 ItemElementName;
    }
    
    /// <summary>
    /// Root of a batch submission: the batch followed by a single Signature in the XML Signature
    /// namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("EnviarLoteRpsEnvio", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public class EnviarLoteRpsEnvio {
        
        public tcLoteRps LoteRps;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcLoteRps {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumeroLote;
        
        public string Cnpj;
        
        public string InscricaoMunicipal;
        
        /// <summary>
        /// Written as given. Nothing in these classes keeps it equal to ListaRps.Length, so callers
        /// set both.
        /// </summary>
        public int QuantidadeRps;
        
        /// <summary>
        /// XmlArrayItem produces a ListaRps wrapper element containing one Rps child per array
        /// entry.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Rps", IsNullable=false)]
        public tcRps[] ListaRps;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao;
    }
    
    /// <summary>
    /// Content of one receipt. The optional references RpsSubstituido and IntermediarioServico are
    /// omitted when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcInfRps {
        
        public tcIdentificacaoRps IdentificacaoRps;
        
        public System.DateTime DataEmissao;
        
        public sbyte NaturezaOperacao;
        
        public sbyte RegimeEspecialTributacao;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegimeEspecialTributacaoSpecified;
        
        public sbyte OptanteSimplesNacional;
        
        public sbyte IncentivadorCultural;
        
        /// <summary>
        /// Status, like the other sbyte codes here, is always written.
        /// </summary>
        public sbyte Status;
        
        public tcIdentificacaoRps RpsSubstituido;
        
        public tcDadosServico Servico;
        
        public tcIdentificacaoPrestador Prestador;
        
        public tcDadosTomador Tomador;
        
        public tcIdentificacaoIntermediarioServico IntermediarioServico;
        
        public tcDadosConstrucaoCivil ContrucaoCivil;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    /// <summary>
    /// Reply to a batch status query. It holds either an error list, a batch number or a status
    /// code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ConsultarSituacaoLoteRpsResposta", Namespace="http:/www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public class ConsultarSituacaoLoteRpsResposta {
        
        /// <summary>
        /// There is no choice identifier, so the element is picked from Item's runtime type alone:
        /// a string gives NumeroLote and an sbyte gives Situacao. These types must stay distinct,
        /// and on read the caller tests Item's type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("NumeroLote", typeof(string), DataType="nonNegativeInteger")]
        [System.Xml.Serialization.XmlElementAttribute("Situacao", typeof(sbyte))]
        public object Item;
    }
    
    /// <summary>
    /// Wrapper element around one receipt's content. ListaRps serializes each entry under the name
    /// Rps.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcRps {
        
        public tcInfRps InfRps;
    }
    
    /// <summary>
    /// Wrapper around the cancellation request content, which the confirmation echoes back as
    /// Pedido.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcPedidoCancelamento {
        
        public tcInfPedidoCancelamento InfPedidoCancelamento;
    }
    
    /// <summary>
    /// Wrapper holding the confirmation, used as an array item in RetCancelamento and singly in
    /// tcCompNfse.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd")]
    public class tcCancelamentoNfse {
        
        public tcConfirmacaoCancelamento Confirmacao;
    }
    
    /// <summary>
    /// Declares no members, so only the Signature element itself is mapped; child content of a
    /// Signature that is read is not kept.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
    [System.Xml.Serialization.XmlRootAttribute("Signature", Namespace="http://www.w3.org/2000/09/xmldsig#", IsNullable=false)]
    public class SignatureType {
    }
    
    /// <summary>
    /// IncludeInSchema=false keeps this helper out of the generated schema. It exists only to name
    /// the tcCpfCnpj choice.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd", IncludeInSchema=false)]
    public enum ItemChoiceType1 {
        
        /// <summary>
        /// The member names must match the XmlElement names on tcCpfCnpj.Item exactly, because the
        /// serializer matches them by name.
        /// </summary>
        Cpf,
        
        Cnpj,
    }
    
    /// <summary>
    /// Choice names for EnviarLoteRpsResposta.Item. Each member must be spelled exactly like one of
    /// its XmlElement names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http:/www.abrasf.org.br/nfse.xsd", IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        
        ListaMensagemRetorno,
        
        DataRecebimento,
        
        NumeroLote,
        
        Protocolo,
    }
}
