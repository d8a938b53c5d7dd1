/*
 * Holds a SOAP client for a report web service and three event-argument classes for asynchronous
 * call results. The Service client takes its URL from the application setting when it is
 * constructed. PrintReports sends its fourteen strings in order as one document-style SOAP request
 * and returns nothing. Each CompletedEventArgs class keeps the call's raw result array; reading
 * Result first rethrows any error or cancellation, then casts the first element to a DataSet.
 */
namespace ServiceEngine.PNG3WebService {
    using System.ComponentModel;
    using System.Data;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client of the report web service (Service.asmx) at the setting ServiceEngine_PNG3WebService_Service.
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class Service : SoapHttpClientProtocol {

        /// <summary>
        /// The URL is read once per instance, so changing the setting later does not affect a
        /// client that already exists.
        /// </summary>
        public Service() {
            this.Url = global::ServiceEngine.Properties.Settings.Default.ServiceEngine_PNG3WebService_Service;
        }

        /// <summary>Prints a report, or exports it to PDF and mails it ("ExportPDF~from~to~host" in sOptions).</summary>
        [SoapDocumentMethod("http://tempuri.org/PrintReports", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public void PrintReports(string sReport, string sParam1, string sParam2, string sParam3, string sParam4, string sParam5, string sParam6,
            string sParam7, string sParam8, string sParam9, string sOptions, string sExtra1, string sExtra2, string sExtra3) {
            // Invoke blocks until the reply arrives; a SOAP fault comes back as a SoapException.
            this.Invoke("PrintReports", new object[] { sReport, sParam1, sParam2, sParam3, sParam4, sParam5, sParam6, sParam7, sParam8, sParam9, sOptions, sExtra1, sExtra2, sExtra3 });
        }
    }

    public partial class GetConnectionInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetConnectionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public DataSet Result {
            get {
                // Throws a TargetInvocationException wrapping the call's error, or an
                // InvalidOperationException when the call was cancelled, before the results are
                // touched.
                this.RaiseExceptionIfNecessary();
                return ((DataSet)(this.results[0]));
            }
        }
    }

    public partial class GetModemConnInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetModemConnInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public DataSet Result {
            get {
                // Same guard as GetConnectionInfoCompletedEventArgs.Result: an error or
                // cancellation throws instead of returning.
                this.RaiseExceptionIfNecessary();
                return ((DataSet)(this.results[0]));
            }
        }
    }

    public partial class GetSiteIDsCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetSiteIDsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public DataSet Result {
            get {
                // Same guard again, so a failed GetSiteIDs call never yields a DataSet.
                this.RaiseExceptionIfNecessary();
                return ((DataSet)(this.results[0]));
            }
        }
    }
}
