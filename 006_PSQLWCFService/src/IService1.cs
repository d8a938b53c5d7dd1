/*
 * Declares the WCF operations the service exposes: an echo, a data-contract round trip, the site
 * list, per-site connection details returned as DataSets, and a registry value lookup.
 */
using System.Web;
using System.ServiceModel;
using System.Data;

namespace PSQLWCFService
{
    [ServiceContract]
    public interface IService1
    {
        
        [OperationContract]
        string GetData(int value);

        [OperationContract]
        DataSet GetSiteIDs();

        [OperationContract]
        DataSet GetConnectionInfo(string sSiteId);

        [OperationContract]
        DataSet GetModemConnInfo(string sSiteId);

        [OperationContract]
        string ReadKeyValue(string sKeyName);

        [OperationContract]
        CompositeType GetDataUsingDataContract(CompositeType composite);
        
    }
}
