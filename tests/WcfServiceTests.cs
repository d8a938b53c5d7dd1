/*
 * Calls the WCF service over basic HTTP on a local port, through a channel built from the
 * IService1 contract. It checks the site, connection and modem data against rows the constructor
 * seeds, and also checks the service's registry read and template operations. Site 6 has System 0
 * and site 42 does not exist, to show what the service leaves out.
 */
using System.Data;
using System.ServiceModel;
using PSQLWCFService;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>PSQLWCFService, called as a client calls it, on the host that setup.sh starts.</summary>
    public class WcfServiceTests
    {
        /// <summary>
        /// 1 &lt;&lt; 24 allows replies of up to 16,777,216 bytes, well above the binding's default
        /// of 65,536, since DataSet replies can be large.
        /// </summary>
        readonly IService1 service = new ChannelFactory<IService1>(new BasicHttpBinding { MaxReceivedMessageSize = 1 << 24 },
            "http://127.0.0.1:8081/PSQLWCFService/Service1.svc").CreateChannel();

        public WcfServiceTests()
        {
            Db.Exec("DELETE FROM Site;" +
                    "INSERT INTO Site (SiteId, ShortName, System) VALUES (5, 'Depot', 1), (6, 'Old', 0);" +
                    "INSERT INTO SiteConnectInfo (SiteId, Baud, Parity, Length, StopBits, Port, comport, DefaultConn, phoneport, ipaddress, LoginName, PassWord1) " +
                    "VALUES (5, '9600', 'None', '8', '1', '7001', 'COM2', '1', '0', '127.0.0.1/7001', 'fsc', 'secret');" +
                    "INSERT INTO SiteGauge VALUES (5, '3')");
        }

        [Fact]
        public void SiteList()
        {
            DataTable sites = service.GetSiteIDs().Tables[0];
            // Site 6, with System 0, is left out, and site 5 comes back padded as "005 Depot".
            Assert.Equal(1, sites.Rows.Count);
            Assert.Equal("005 Depot", sites.Rows[0]["ShortName"]);
        }

        [Fact]
        public void ConnectionAndModemInfo()
        {
            DataRow conn = service.GetConnectionInfo("5").Tables[0].Rows[0];
            Assert.Equal("127.0.0.1/7001", conn["ipaddress"]);
            Assert.Equal("3", conn["ConnectMethod"]);
            DataRow modem = service.GetModemConnInfo("5").Tables[0].Rows[0];
            Assert.Equal("9600", modem["Baud"]);
            Assert.Equal(1, modem["System"]);
            // An unknown site gives an empty table rather than a fault.
            Assert.Equal(0, service.GetConnectionInfo("42").Tables[0].Rows.Count);
            Assert.Equal(0, service.GetModemConnInfo("42").Tables[0].Rows.Count);
        }

        [Fact]
        public void RegistryValueAndTemplateOperations()
        {
            Assert.Equal("/tmp/PhoenixSQL", service.ReadKeyValue("AP Path"));
            // GetData formats the number into text, and the composite call appends "Suffix" when
            // BoolValue is true.
            Assert.Equal("You entered: 3", service.GetData(3));
            Assert.Equal("aSuffix", service.GetDataUsingDataContract(new CompositeType { BoolValue = true, StringValue = "a" }).StringValue);
        }
    }
}
