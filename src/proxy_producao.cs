namespace proxy_producao {
    
    
    //Mesmo serviço da homologação; o plugin informa a URL de produção
    public class DBSellerService : proxy_dbseller_dorvanix.DBSellerService {
    }
}
