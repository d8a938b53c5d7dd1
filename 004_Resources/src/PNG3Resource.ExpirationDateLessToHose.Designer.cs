namespace Resources {
    
    public partial class PNG3Resource {
        
        /// <summary>
        ///   Looks up a localized string similar to Expiration Date is less than Current Date.
        /// </summary>
        public static string ExpirationDateLess {
            get {
                return ResourceManager.GetString("ExpirationDateLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Export1 {
            get {
                return ResourceManager.GetString("Export1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export All.
        /// </summary>
        public static string ExportAll {
            get {
                return ResourceManager.GetString("ExportAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export All.
        /// </summary>
        public static string ExportAll1 {
            get {
                return ResourceManager.GetString("ExportAll1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export data.
        /// </summary>
        public static string ExportData {
            get {
                return ResourceManager.GetString("ExportData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export data.
        /// </summary>
        public static string ExportData1 {
            get {
                return ResourceManager.GetString("ExportData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exported to Fleet Director.
        /// </summary>
        public static string ExportedtoFleet {
            get {
                return ResourceManager.GetString("ExportedtoFleet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exported to Fleet Director.
        /// </summary>
        public static string ExportedtoFleet1 {
            get {
                return ResourceManager.GetString("ExportedtoFleet1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export File Type to:.
        /// </summary>
        public static string ExportFileType {
            get {
                return ResourceManager.GetString("ExportFileType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export File Type to:.
        /// </summary>
        public static string ExportFileType1 {
            get {
                return ResourceManager.GetString("ExportFileType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Status.
        /// </summary>
        public static string ExportStatus {
            get {
                return ResourceManager.GetString("ExportStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Status.
        /// </summary>
        public static string ExportStatus1 {
            get {
                return ResourceManager.GetString("ExportStatus1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASII (CSV).
        /// </summary>
        public static string ExtASIICSV {
            get {
                return ResourceManager.GetString("ExtASIICSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASII (CSV).
        /// </summary>
        public static string ExtASIICSV1 {
            get {
                return ResourceManager.GetString("ExtASIICSV1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASII (CSV) Format 2 Export.
        /// </summary>
        public static string ExtASIICSVFormat2 {
            get {
                return ResourceManager.GetString("ExtASIICSVFormat2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASII (CSV) Format 2 Export.
        /// </summary>
        public static string ExtASIICSVFormat21 {
            get {
                return ResourceManager.GetString("ExtASIICSVFormat21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASII (SDF).
        /// </summary>
        public static string ExtASIISDF {
            get {
                return ResourceManager.GetString("ExtASIISDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASII (SDF).
        /// </summary>
        public static string ExtASIISDF1 {
            get {
                return ResourceManager.GetString("ExtASIISDF1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASII (SDF) Format 2 Export.
        /// </summary>
        public static string ExtASIISDFFormat2 {
            get {
                return ResourceManager.GetString("ExtASIISDFFormat2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASII (SDF) Format 2 Export.
        /// </summary>
        public static string ExtASIISDFFormat21 {
            get {
                return ResourceManager.GetString("ExtASIISDFFormat21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failier Alert.
        /// </summary>
        public static string FailierAlert {
            get {
                return ResourceManager.GetString("FailierAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failier Alert.
        /// </summary>
        public static string FailierAlert1 {
            get {
                return ResourceManager.GetString("FailierAlert1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failier to create user account in Encore !.
        /// </summary>
        public static string FailierToCreateUsert {
            get {
                return ResourceManager.GetString("FailierToCreateUsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failier to create user account in Encore !.
        /// </summary>
        public static string FailierToCreateUsert1 {
            get {
                return ResourceManager.GetString("FailierToCreateUsert1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fax.
        /// </summary>
        public static string FAX {
            get {
                return ResourceManager.GetString("FAX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fax.
        /// </summary>
        public static string FAX1 {
            get {
                return ResourceManager.GetString("FAX1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format.
        /// </summary>
        public static string FaxFormat {
            get {
                return ResourceManager.GetString("FaxFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format.
        /// </summary>
        public static string FaxFormat1 {
            get {
                return ResourceManager.GetString("FaxFormat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fax Number.
        /// </summary>
        public static string FaxNumber {
            get {
                return ResourceManager.GetString("FaxNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fax Number.
        /// </summary>
        public static string FaxNumber1 {
            get {
                return ResourceManager.GetString("FaxNumber1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feb.
        /// </summary>
        public static string Feb {
            get {
                return ResourceManager.GetString("Feb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feb.
        /// </summary>
        public static string Feb1 {
            get {
                return ResourceManager.GetString("Feb1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File does not exist.
        /// </summary>
        public static string FileDoesNotExist {
            get {
                return ResourceManager.GetString("FileDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File does not exist.
        /// </summary>
        public static string FileDoesNotExist1 {
            get {
                return ResourceManager.GetString("FileDoesNotExist1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Format.
        /// </summary>
        public static string FileFormat {
            get {
                return ResourceManager.GetString("FileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter.
        /// </summary>
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter.
        /// </summary>
        public static string Filter1 {
            get {
                return ResourceManager.GetString("Filter1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter Criteria.
        /// </summary>
        public static string FilterCriteria {
            get {
                return ResourceManager.GetString("FilterCriteria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter Criteria.
        /// </summary>
        public static string FilterCriteria1 {
            get {
                return ResourceManager.GetString("FilterCriteria1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter Options.
        /// </summary>
        public static string FilterOptions {
            get {
                return ResourceManager.GetString("FilterOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter Options.
        /// </summary>
        public static string FilterOptions1 {
            get {
                return ResourceManager.GetString("FilterOptions1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find What.
        /// </summary>
        public static string FindWhat {
            get {
                return ResourceManager.GetString("FindWhat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find What.
        /// </summary>
        public static string FindWhat1 {
            get {
                return ResourceManager.GetString("FindWhat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First.
        /// </summary>
        public static string First {
            get {
                return ResourceManager.GetString("First", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First.
        /// </summary>
        public static string First1 {
            get {
                return ResourceManager.GetString("First1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Name.
        /// </summary>
        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Name.
        /// </summary>
        public static string FirstName1 {
            get {
                return ResourceManager.GetString("FirstName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Five.
        /// </summary>
        public static string Five {
            get {
                return ResourceManager.GetString("Five", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Five.
        /// </summary>
        public static string Five1 {
            get {
                return ResourceManager.GetString("Five1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Float value.
        /// </summary>
        public static string Floatvalue {
            get {
                return ResourceManager.GetString("Floatvalue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Float value.
        /// </summary>
        public static string Floatvalue1 {
            get {
                return ResourceManager.GetString("Floatvalue1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Four.
        /// </summary>
        public static string Four {
            get {
                return ResourceManager.GetString("Four", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Four.
        /// </summary>
        public static string Four1 {
            get {
                return ResourceManager.GetString("Four1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency.
        /// </summary>
        public static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency.
        /// </summary>
        public static string Frequency1 {
            get {
                return ResourceManager.GetString("Frequency1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        public static string From1 {
            get {
                return ResourceManager.GetString("From1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From Date.
        /// </summary>
        public static string FromDate {
            get {
                return ResourceManager.GetString("FromDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From Date.
        /// </summary>
        public static string FromDate1 {
            get {
                return ResourceManager.GetString("FromDate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC.
        /// </summary>
        public static string FSC {
            get {
                return ResourceManager.GetString("FSC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC.
        /// </summary>
        public static string FSC1 {
            get {
                return ResourceManager.GetString("FSC1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Account.
        /// </summary>
        public static string FSCAccount {
            get {
                return ResourceManager.GetString("FSCAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Account.
        /// </summary>
        public static string FSCAccount1 {
            get {
                return ResourceManager.GetString("FSCAccount1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Setup.
        /// </summary>
        public static string FSCComSetup {
            get {
                return ResourceManager.GetString("FSCComSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Setup.
        /// </summary>
        public static string FSCComSetup1 {
            get {
                return ResourceManager.GetString("FSCComSetup1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Configuration.
        /// </summary>
        public static string FSCConfiguration {
            get {
                return ResourceManager.GetString("FSCConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Configuration.
        /// </summary>
        public static string FSCConfiguration1 {
            get {
                return ResourceManager.GetString("FSCConfiguration1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Contact.
        /// </summary>
        public static string FSCContact {
            get {
                return ResourceManager.GetString("FSCContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Contact.
        /// </summary>
        public static string FSCContact1 {
            get {
                return ResourceManager.GetString("FSCContact1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC  IP Adds.
        /// </summary>
        public static string FSCIpAdds {
            get {
                return ResourceManager.GetString("FSCIpAdds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC  IP Adds.
        /// </summary>
        public static string FSCIpAdds1 {
            get {
                return ResourceManager.GetString("FSCIpAdds1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Miscellaneous.
        /// </summary>
        public static string FSCMiscellaneous {
            get {
                return ResourceManager.GetString("FSCMiscellaneous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Miscellaneous.
        /// </summary>
        public static string FSCMiscellaneous1 {
            get {
                return ResourceManager.GetString("FSCMiscellaneous1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Passthrough Port.
        /// </summary>
        public static string FSCPassthroughPort {
            get {
                return ResourceManager.GetString("FSCPassthroughPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Passthrough Port.
        /// </summary>
        public static string FSCPassthroughPort1 {
            get {
                return ResourceManager.GetString("FSCPassthroughPort1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manager.
        /// </summary>
        public static string FSCPwd1 {
            get {
                return ResourceManager.GetString("FSCPwd1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manager.
        /// </summary>
        public static string FSCPwd11 {
            get {
                return ResourceManager.GetString("FSCPwd11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supervisor.
        /// </summary>
        public static string FSCPwd2 {
            get {
                return ResourceManager.GetString("FSCPwd2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supervisor.
        /// </summary>
        public static string FSCPwd21 {
            get {
                return ResourceManager.GetString("FSCPwd21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operator.
        /// </summary>
        public static string FSCPwd3 {
            get {
                return ResourceManager.GetString("FSCPwd3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operator.
        /// </summary>
        public static string FSCPwd31 {
            get {
                return ResourceManager.GetString("FSCPwd31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Scheduler.
        /// </summary>
        public static string FSCScheduler {
            get {
                return ResourceManager.GetString("FSCScheduler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Scheduler.
        /// </summary>
        public static string FSCScheduler1 {
            get {
                return ResourceManager.GetString("FSCScheduler1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Scheduler Configuration.
        /// </summary>
        public static string FSCSchedulerConfiguration {
            get {
                return ResourceManager.GetString("FSCSchedulerConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Scheduler Configuration.
        /// </summary>
        public static string FSCSchedulerConfiguration1 {
            get {
                return ResourceManager.GetString("FSCSchedulerConfiguration1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Scheduler Status.
        /// </summary>
        public static string FSCSchedulerStatus {
            get {
                return ResourceManager.GetString("FSCSchedulerStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Scheduler Status.
        /// </summary>
        public static string FSCSchedulerStatus1 {
            get {
                return ResourceManager.GetString("FSCSchedulerStatus1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Short Name.
        /// </summary>
        public static string FSCShortName {
            get {
                return ResourceManager.GetString("FSCShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Short Name.
        /// </summary>
        public static string FSCShortName1 {
            get {
                return ResourceManager.GetString("FSCShortName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Site Short Name.
        /// </summary>
        public static string FSCSiteShortName {
            get {
                return ResourceManager.GetString("FSCSiteShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Site Short Name.
        /// </summary>
        public static string FSCSiteShortName1 {
            get {
                return ResourceManager.GetString("FSCSiteShortName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Transactions.
        /// </summary>
        public static string FSCTransactions {
            get {
                return ResourceManager.GetString("FSCTransactions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Transactions.
        /// </summary>
        public static string FSCTransactions1 {
            get {
                return ResourceManager.GetString("FSCTransactions1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Type.
        /// </summary>
        public static string FscType {
            get {
                return ResourceManager.GetString("FscType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FSC Type.
        /// </summary>
        public static string FscType1 {
            get {
                return ResourceManager.GetString("FscType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        public static string FuelingMethod0 {
            get {
                return ResourceManager.GetString("FuelingMethod0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        public static string FuelingMethod01 {
            get {
                return ResourceManager.GetString("FuelingMethod01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Into Vehicle.
        /// </summary>
        public static string FuelingMethod1 {
            get {
                return ResourceManager.GetString("FuelingMethod1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Into Vehicle.
        /// </summary>
        public static string FuelingMethod11 {
            get {
                return ResourceManager.GetString("FuelingMethod11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of Vehicle.
        /// </summary>
        public static string FuelingMethod2 {
            get {
                return ResourceManager.GetString("FuelingMethod2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of Vehicle.
        /// </summary>
        public static string FuelingMethod21 {
            get {
                return ResourceManager.GetString("FuelingMethod21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Into Container.
        /// </summary>
        public static string FuelingMethod3 {
            get {
                return ResourceManager.GetString("FuelingMethod3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Into Container.
        /// </summary>
        public static string FuelingMethod31 {
            get {
                return ResourceManager.GetString("FuelingMethod31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of Container.
        /// </summary>
        public static string FuelingMethod4 {
            get {
                return ResourceManager.GetString("FuelingMethod4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of Container.
        /// </summary>
        public static string FuelingMethod41 {
            get {
                return ResourceManager.GetString("FuelingMethod41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Order.
        /// </summary>
        public static string FuelOrder {
            get {
                return ResourceManager.GetString("FuelOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Order.
        /// </summary>
        public static string FuelOrder1 {
            get {
                return ResourceManager.GetString("FuelOrder1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel POR ID.
        /// </summary>
        public static string FuelPorvId {
            get {
                return ResourceManager.GetString("FuelPorvId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel POR ID.
        /// </summary>
        public static string FuelPorvId1 {
            get {
                return ResourceManager.GetString("FuelPorvId1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Prov ID.
        /// </summary>
        public static string FuelProvId {
            get {
                return ResourceManager.GetString("FuelProvId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Prov ID.
        /// </summary>
        public static string FuelProvId1 {
            get {
                return ResourceManager.GetString("FuelProvId1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider.
        /// </summary>
        public static string FuelProvider {
            get {
                return ResourceManager.GetString("FuelProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider.
        /// </summary>
        public static string FuelProvider1 {
            get {
                return ResourceManager.GetString("FuelProvider1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Address1.
        /// </summary>
        public static string FuelProviderAddress1 {
            get {
                return ResourceManager.GetString("FuelProviderAddress1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Address1.
        /// </summary>
        public static string FuelProviderAddress11 {
            get {
                return ResourceManager.GetString("FuelProviderAddress11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Address2.
        /// </summary>
        public static string FuelProviderAddress2 {
            get {
                return ResourceManager.GetString("FuelProviderAddress2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Address2.
        /// </summary>
        public static string FuelProviderAddress21 {
            get {
                return ResourceManager.GetString("FuelProviderAddress21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider City.
        /// </summary>
        public static string FuelProviderCity {
            get {
                return ResourceManager.GetString("FuelProviderCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider City.
        /// </summary>
        public static string FuelProviderCity1 {
            get {
                return ResourceManager.GetString("FuelProviderCity1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Configuration.
        /// </summary>
        public static string FuelProviderConfiguration {
            get {
                return ResourceManager.GetString("FuelProviderConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Configuration.
        /// </summary>
        public static string FuelProviderConfiguration1 {
            get {
                return ResourceManager.GetString("FuelProviderConfiguration1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Data.
        /// </summary>
        public static string FuelProviderData {
            get {
                return ResourceManager.GetString("FuelProviderData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Data.
        /// </summary>
        public static string FuelProviderData1 {
            get {
                return ResourceManager.GetString("FuelProviderData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Fuel ProvId.
        /// </summary>
        public static string FuelProviderFuelProvId {
            get {
                return ResourceManager.GetString("FuelProviderFuelProvId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Fuel ProvId.
        /// </summary>
        public static string FuelProviderFuelProvId1 {
            get {
                return ResourceManager.GetString("FuelProviderFuelProvId1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Name.
        /// </summary>
        public static string FuelProviderName {
            get {
                return ResourceManager.GetString("FuelProviderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Name.
        /// </summary>
        public static string FuelProviderName1 {
            get {
                return ResourceManager.GetString("FuelProviderName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Providers Data.
        /// </summary>
        public static string FuelProvidersData {
            get {
                return ResourceManager.GetString("FuelProvidersData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Providers Data.
        /// </summary>
        public static string FuelProvidersData1 {
            get {
                return ResourceManager.GetString("FuelProvidersData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider State.
        /// </summary>
        public static string FuelProviderState {
            get {
                return ResourceManager.GetString("FuelProviderState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider State.
        /// </summary>
        public static string FuelProviderState1 {
            get {
                return ResourceManager.GetString("FuelProviderState1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Zip Code.
        /// </summary>
        public static string FuelProviderZipCode {
            get {
                return ResourceManager.GetString("FuelProviderZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Provider Zip Code.
        /// </summary>
        public static string FuelProviderZipCode1 {
            get {
                return ResourceManager.GetString("FuelProviderZipCode1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Site Controller.
        /// </summary>
        public static string FuelSiteController {
            get {
                return ResourceManager.GetString("FuelSiteController", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Site Controller.
        /// </summary>
        public static string FuelSiteController1 {
            get {
                return ResourceManager.GetString("FuelSiteController1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Site Controllers doesn&apos;t uses account cards.
        /// </summary>
        public static string FuelSiteControllersdoesNOTuseAccountCards {
            get {
                return ResourceManager.GetString("FuelSiteControllersdoesNOTuseAccountCards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Site Controllers doesn&apos;t uses account cards.
        /// </summary>
        public static string FuelSiteControllersdoesNOTuseAccountCards1 {
            get {
                return ResourceManager.GetString("FuelSiteControllersdoesNOTuseAccountCards1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Site Controllers uses Account Cards.
        /// </summary>
        public static string FuelSiteControllersusesAccountCards {
            get {
                return ResourceManager.GetString("FuelSiteControllersusesAccountCards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Site Controllers uses Account Cards.
        /// </summary>
        public static string FuelSiteControllersusesAccountCards1 {
            get {
                return ResourceManager.GetString("FuelSiteControllersusesAccountCards1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Site Controller uses account cards.
        /// </summary>
        public static string FuelSiteControllerusesaccountcards {
            get {
                return ResourceManager.GetString("FuelSiteControllerusesaccountcards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Site Controller uses account cards.
        /// </summary>
        public static string FuelSiteControllerusesaccountcards1 {
            get {
                return ResourceManager.GetString("FuelSiteControllerusesaccountcards1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Suspension Message.
        /// </summary>
        public static string FuelSupensionMsg {
            get {
                return ResourceManager.GetString("FuelSupensionMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Suspension Message.
        /// </summary>
        public static string FuelSupensionMsg1 {
            get {
                return ResourceManager.GetString("FuelSupensionMsg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Supplier.
        /// </summary>
        public static string FuelSupplier {
            get {
                return ResourceManager.GetString("FuelSupplier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Supplier.
        /// </summary>
        public static string FuelSupplier1 {
            get {
                return ResourceManager.GetString("FuelSupplier1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Transaction Warning Message.
        /// </summary>
        public static string FuelTransWarningMsg {
            get {
                return ResourceManager.GetString("FuelTransWarningMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Transaction Warning Message.
        /// </summary>
        public static string FuelTransWarningMsg1 {
            get {
                return ResourceManager.GetString("FuelTransWarningMsg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Zone Id.
        /// </summary>
        public static string FuelZoneId {
            get {
                return ResourceManager.GetString("FuelZoneId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Zone Id.
        /// </summary>
        public static string FuelZoneId1 {
            get {
                return ResourceManager.GetString("FuelZoneId1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Zone Option.
        /// </summary>
        public static string FuelZoneOption {
            get {
                return ResourceManager.GetString("FuelZoneOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Zone Option.
        /// </summary>
        public static string FuelZoneOption1 {
            get {
                return ResourceManager.GetString("FuelZoneOption1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Zone Options.
        /// </summary>
        public static string FuelZones {
            get {
                return ResourceManager.GetString("FuelZones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fuel Zone Options.
        /// </summary>
        public static string FuelZones1 {
            get {
                return ResourceManager.GetString("FuelZones1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to G.
        /// </summary>
        public static string G {
            get {
                return ResourceManager.GetString("G", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to G.
        /// </summary>
        public static string G1 {
            get {
                return ResourceManager.GetString("G1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gasohol.
        /// </summary>
        public static string Gasohol {
            get {
                return ResourceManager.GetString("Gasohol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gasohol.
        /// </summary>
        public static string Gasohol1 {
            get {
                return ResourceManager.GetString("Gasohol1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge has reconcilation enabled.
        /// </summary>
        public static string Gaugehasreconcilationenabled {
            get {
                return ResourceManager.GetString("Gaugehasreconcilationenabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge has reconcilation enabled.
        /// </summary>
        public static string Gaugehasreconcilationenabled1 {
            get {
                return ResourceManager.GetString("Gaugehasreconcilationenabled1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge has reconciliation enabled.
        /// </summary>
        public static string Gaugehasreconciliationenabled {
            get {
                return ResourceManager.GetString("Gaugehasreconciliationenabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge has reconciliation enabled.
        /// </summary>
        public static string Gaugehasreconciliationenabled1 {
            get {
                return ResourceManager.GetString("Gaugehasreconciliationenabled1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge Poll.
        /// </summary>
        public static string GaugePoll {
            get {
                return ResourceManager.GetString("GaugePoll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge Poll.
        /// </summary>
        public static string GaugePoll1 {
            get {
                return ResourceManager.GetString("GaugePoll1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge Type.
        /// </summary>
        public static string GaugeType {
            get {
                return ResourceManager.GetString("GaugeType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge Type.
        /// </summary>
        public static string GaugeType1 {
            get {
                return ResourceManager.GetString("GaugeType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string General1 {
            get {
                return ResourceManager.GetString("General1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Setup.
        /// </summary>
        public static string GeneralSetup {
            get {
                return ResourceManager.GetString("GeneralSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Setup.
        /// </summary>
        public static string GeneralSetup1 {
            get {
                return ResourceManager.GetString("GeneralSetup1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Site Information.
        /// </summary>
        public static string GeneralSiteInformation {
            get {
                return ResourceManager.GetString("GeneralSiteInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Site Information.
        /// </summary>
        public static string GeneralSiteInformation1 {
            get {
                return ResourceManager.GetString("GeneralSiteInformation1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate.
        /// </summary>
        public static string Generate {
            get {
                return ResourceManager.GetString("Generate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate.
        /// </summary>
        public static string Generate1 {
            get {
                return ResourceManager.GetString("Generate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate Report.
        /// </summary>
        public static string GenerateReport {
            get {
                return ResourceManager.GetString("GenerateReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate Report.
        /// </summary>
        public static string GenerateReport1 {
            get {
                return ResourceManager.GetString("GenerateReport1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generator Usage History.
        /// </summary>
        public static string GeneratorUsageHist {
            get {
                return ResourceManager.GetString("GeneratorUsageHist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generator Usage History.
        /// </summary>
        public static string GeneratorUsageHist1 {
            get {
                return ResourceManager.GetString("GeneratorUsageHist1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assign Accounts.
        /// </summary>
        public static string GlobalAcctWarning {
            get {
                return ResourceManager.GetString("GlobalAcctWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assign Accounts.
        /// </summary>
        public static string GlobalAcctWarning1 {
            get {
                return ResourceManager.GetString("GlobalAcctWarning1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Card.
        /// </summary>
        public static string GlobalCard {
            get {
                return ResourceManager.GetString("GlobalCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Card.
        /// </summary>
        public static string GlobalCard1 {
            get {
                return ResourceManager.GetString("GlobalCard1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Card Message.
        /// </summary>
        public static string GlobalCardMessage {
            get {
                return ResourceManager.GetString("GlobalCardMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Card Message.
        /// </summary>
        public static string GlobalCardMessage1 {
            get {
                return ResourceManager.GetString("GlobalCardMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Driver.
        /// </summary>
        public static string GlobalDriver {
            get {
                return ResourceManager.GetString("GlobalDriver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Driver.
        /// </summary>
        public static string GlobalDriver1 {
            get {
                return ResourceManager.GetString("GlobalDriver1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Vehicle.
        /// </summary>
        public static string GlobalVehicle {
            get {
                return ResourceManager.GetString("GlobalVehicle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Vehicle.
        /// </summary>
        public static string GlobalVehicle1 {
            get {
                return ResourceManager.GetString("GlobalVehicle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site Address.
        /// </summary>
        public static string GrideSiteAddress {
            get {
                return ResourceManager.GetString("GrideSiteAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site Address.
        /// </summary>
        public static string GrideSiteAddress1 {
            get {
                return ResourceManager.GetString("GrideSiteAddress1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site City.
        /// </summary>
        public static string GrideSiteCity {
            get {
                return ResourceManager.GetString("GrideSiteCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site City.
        /// </summary>
        public static string GrideSiteCity1 {
            get {
                return ResourceManager.GetString("GrideSiteCity1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site Phone.
        /// </summary>
        public static string GrideSitePhone {
            get {
                return ResourceManager.GetString("GrideSitePhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site Phone.
        /// </summary>
        public static string GrideSitePhone1 {
            get {
                return ResourceManager.GetString("GrideSitePhone1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site State.
        /// </summary>
        public static string GrideSiteState {
            get {
                return ResourceManager.GetString("GrideSiteState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site State.
        /// </summary>
        public static string GrideSiteState1 {
            get {
                return ResourceManager.GetString("GrideSiteState1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site Id.
        /// </summary>
        public static string GridSiteId {
            get {
                return ResourceManager.GetString("GridSiteId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Site Id.
        /// </summary>
        public static string GridSiteId1 {
            get {
                return ResourceManager.GetString("GridSiteId1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gross.
        /// </summary>
        public static string Gross {
            get {
                return ResourceManager.GetString("Gross", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gross.
        /// </summary>
        public static string Gross1 {
            get {
                return ResourceManager.GetString("Gross1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gross Value.
        /// </summary>
        public static string GrossValue {
            get {
                return ResourceManager.GetString("GrossValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gross Value.
        /// </summary>
        public static string GrossValue1 {
            get {
                return ResourceManager.GetString("GrossValue1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Name.
        /// </summary>
        public static string GrouName {
            get {
                return ResourceManager.GetString("GrouName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Name.
        /// </summary>
        public static string GrouName1 {
            get {
                return ResourceManager.GetString("GrouName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group.
        /// </summary>
        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group.
        /// </summary>
        public static string Group1 {
            get {
                return ResourceManager.GetString("Group1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Configuration.
        /// </summary>
        public static string GroupConfiguration {
            get {
                return ResourceManager.GetString("GroupConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Configuration.
        /// </summary>
        public static string GroupConfiguration1 {
            get {
                return ResourceManager.GetString("GroupConfiguration1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Exists.
        /// </summary>
        public static string GroupExists {
            get {
                return ResourceManager.GetString("GroupExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Exists.
        /// </summary>
        public static string GroupExists1 {
            get {
                return ResourceManager.GetString("GroupExists1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Members.
        /// </summary>
        public static string GroupMembers {
            get {
                return ResourceManager.GetString("GroupMembers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Members.
        /// </summary>
        public static string GroupMembers1 {
            get {
                return ResourceManager.GetString("GroupMembers1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Module.
        /// </summary>
        public static string GroupModule {
            get {
                return ResourceManager.GetString("GroupModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Module.
        /// </summary>
        public static string GroupModule1 {
            get {
                return ResourceManager.GetString("GroupModule1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Name.
        /// </summary>
        public static string GroupName {
            get {
                return ResourceManager.GetString("GroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Name.
        /// </summary>
        public static string GroupName1 {
            get {
                return ResourceManager.GetString("GroupName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Names.
        /// </summary>
        public static string GroupNames {
            get {
                return ResourceManager.GetString("GroupNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Names.
        /// </summary>
        public static string GroupNames1 {
            get {
                return ResourceManager.GetString("GroupNames1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Groups.
        /// </summary>
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Groups.
        /// </summary>
        public static string Groups1 {
            get {
                return ResourceManager.GetString("Groups1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Account Permissions.
        /// </summary>
        public static string GrpAcctPermission {
            get {
                return ResourceManager.GetString("GrpAcctPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Account Permissions.
        /// </summary>
        public static string GrpAcctPermission1 {
            get {
                return ResourceManager.GetString("GrpAcctPermission1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Site Permissions.
        /// </summary>
        public static string GrpSitePermission {
            get {
                return ResourceManager.GetString("GrpSitePermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Site Permissions.
        /// </summary>
        public static string GrpSitePermission1 {
            get {
                return ResourceManager.GetString("GrpSitePermission1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hello.
        /// </summary>
        public static string Hello {
            get {
                return ResourceManager.GetString("Hello", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hello.
        /// </summary>
        public static string Hello1 {
            get {
                return ResourceManager.GetString("Hello1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string Help1 {
            get {
                return ResourceManager.GetString("Help1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HIJ.
        /// </summary>
        public static string HIJ {
            get {
                return ResourceManager.GetString("HIJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HIJ.
        /// </summary>
        public static string HIJ1 {
            get {
                return ResourceManager.GetString("HIJ1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hire Date.
        /// </summary>
        public static string HireDate {
            get {
                return ResourceManager.GetString("HireDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hire Date.
        /// </summary>
        public static string HireDate1 {
            get {
                return ResourceManager.GetString("HireDate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History.
        /// </summary>
        public static string History {
            get {
                return ResourceManager.GetString("History", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History.
        /// </summary>
        public static string History1 {
            get {
                return ResourceManager.GetString("History1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        public static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        public static string Home1 {
            get {
                return ResourceManager.GetString("Home1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose.
        /// </summary>
        public static string Hose {
            get {
                return ResourceManager.GetString("Hose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose.
        /// </summary>
        public static string Hose1 {
            get {
                return ResourceManager.GetString("Hose1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose Lock.
        /// </summary>
        public static string Hose11 {
            get {
                return ResourceManager.GetString("Hose11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 2.
        /// </summary>
        public static string Hose2 {
            get {
                return ResourceManager.GetString("Hose2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 2.
        /// </summary>
        public static string Hose21 {
            get {
                return ResourceManager.GetString("Hose21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 3.
        /// </summary>
        public static string Hose3 {
            get {
                return ResourceManager.GetString("Hose3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 3.
        /// </summary>
        public static string Hose31 {
            get {
                return ResourceManager.GetString("Hose31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 4.
        /// </summary>
        public static string Hose4 {
            get {
                return ResourceManager.GetString("Hose4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 4.
        /// </summary>
        public static string Hose41 {
            get {
                return ResourceManager.GetString("Hose41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 5.
        /// </summary>
        public static string Hose5 {
            get {
                return ResourceManager.GetString("Hose5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 5.
        /// </summary>
        public static string Hose51 {
            get {
                return ResourceManager.GetString("Hose51", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 6.
        /// </summary>
        public static string Hose6 {
            get {
                return ResourceManager.GetString("Hose6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose 6.
        /// </summary>
        public static string Hose61 {
            get {
                return ResourceManager.GetString("Hose61", resourceCulture);
            }
        }
    }
}
