namespace Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class PNG3Resource {
        
        /// <summary>
        ///   Looks up a localized string similar to Use to limit the transactions that are used for the %Remaining portion of a product type. If alarm is deselected, the product shows Last only.
        /// </summary>
        public static string Hose7 {
            get {
                return ResourceManager.GetString("Hose7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use to limit the transactions that are used for the %Remaining portion of a product type. If alarm is deselected, the product shows Last only..
        /// </summary>
        public static string Hose71 {
            get {
                return ResourceManager.GetString("Hose71", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the number of data points used in the linear regression. If alarm is deselected, the product shows Last.
        /// </summary>
        public static string Hose8 {
            get {
                return ResourceManager.GetString("Hose8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the number of data points used in the linear regression. If alarm is deselected, the product shows Last..
        /// </summary>
        public static string Hose81 {
            get {
                return ResourceManager.GetString("Hose81", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use to select whether to have an alarm or not. This only disables the alarm.  The product will still display Last, %Remaining and Remaining.
        /// </summary>
        public static string Hose9 {
            get {
                return ResourceManager.GetString("Hose9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose Mapping.
        /// </summary>
        public static string HoseMapping {
            get {
                return ResourceManager.GetString("HoseMapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose Mapping:.
        /// </summary>
        public static string HoseMapping1 {
            get {
                return ResourceManager.GetString("HoseMapping1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose Value.
        /// </summary>
        public static string HoseValue {
            get {
                return ResourceManager.GetString("HoseValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hose Value:.
        /// </summary>
        public static string HoseValue1 {
            get {
                return ResourceManager.GetString("HoseValue1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hourly Parameter.
        /// </summary>
        public static string HourlyParameter {
            get {
                return ResourceManager.GetString("HourlyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hourly Parameter:.
        /// </summary>
        public static string HourlyParameter1 {
            get {
                return ResourceManager.GetString("HourlyParameter1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours Range:.
        /// </summary>
        public static string HourRange {
            get {
                return ResourceManager.GetString("HourRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours Range:.
        /// </summary>
        public static string HourRange1 {
            get {
                return ResourceManager.GetString("HourRange1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours.
        /// </summary>
        public static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours:.
        /// </summary>
        public static string Hours1 {
            get {
                return ResourceManager.GetString("Hours1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No data for hours of %0:00-%0:59 in the last 24 hours.
        /// </summary>
        public static string HoursWarning {
            get {
                return ResourceManager.GetString("HoursWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import:.
        /// </summary>
        public static string Import1 {
            get {
                return ResourceManager.GetString("Import1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Cards from CSV.
        /// </summary>
        public static string ImportCards {
            get {
                return ResourceManager.GetString("ImportCards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Cards from CSV:.
        /// </summary>
        public static string ImportCards1 {
            get {
                return ResourceManager.GetString("ImportCards1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Card Status.
        /// </summary>
        public static string ImportCardStatus {
            get {
                return ResourceManager.GetString("ImportCardStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Card Status:.
        /// </summary>
        public static string ImportCardStatus1 {
            get {
                return ResourceManager.GetString("ImportCardStatus1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import File Status.
        /// </summary>
        public static string ImportFileStatus {
            get {
                return ResourceManager.GetString("ImportFileStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import File Status:.
        /// </summary>
        public static string ImportFileStatus1 {
            get {
                return ResourceManager.GetString("ImportFileStatus1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Log.
        /// </summary>
        public static string ImportLog {
            get {
                return ResourceManager.GetString("ImportLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Log:.
        /// </summary>
        public static string ImportLog1 {
            get {
                return ResourceManager.GetString("ImportLog1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MFA file import was successful.
        /// </summary>
        public static string ImportMFAFileSuccessfully {
            get {
                return ResourceManager.GetString("ImportMFAFileSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Want to Import Polled Data on Failed events.
        /// </summary>
        public static string ImportPolledDataonFailedEvent {
            get {
                return ResourceManager.GetString("ImportPolledDataonFailedEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Want to Import Polled Data on Failed events:.
        /// </summary>
        public static string ImportPolledDataonFailedEvent1 {
            get {
                return ResourceManager.GetString("ImportPolledDataonFailedEvent1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Poll file.
        /// </summary>
        public static string ImportPollFile {
            get {
                return ResourceManager.GetString("ImportPollFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Poll file:.
        /// </summary>
        public static string ImportPollFile1 {
            get {
                return ResourceManager.GetString("ImportPollFile1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Summary.
        /// </summary>
        public static string ImportSummary {
            get {
                return ResourceManager.GetString("ImportSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Summary:.
        /// </summary>
        public static string ImportSummary1 {
            get {
                return ResourceManager.GetString("ImportSummary1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import TChek File.
        /// </summary>
        public static string ImportTChekFile {
            get {
                return ResourceManager.GetString("ImportTChekFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import TChek File:.
        /// </summary>
        public static string ImportTChekFile1 {
            get {
                return ResourceManager.GetString("ImportTChekFile1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import TChek File Status.
        /// </summary>
        public static string ImportTChekFileStatus {
            get {
                return ResourceManager.GetString("ImportTChekFileStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import TChek File Status:.
        /// </summary>
        public static string ImportTChekFileStatus1 {
            get {
                return ResourceManager.GetString("ImportTChekFileStatus1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TChek file import was successful.
        /// </summary>
        public static string ImportTChekFileSuccessfully {
            get {
                return ResourceManager.GetString("ImportTChekFileSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TChek file import was successful:.
        /// </summary>
        public static string ImportTChekFileSuccessfully1 {
            get {
                return ResourceManager.GetString("ImportTChekFileSuccessfully1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transaction file was imported successfully.
        /// </summary>
        public static string ImportTRNSuccess {
            get {
                return ResourceManager.GetString("ImportTRNSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transaction file was imported successfully:.
        /// </summary>
        public static string ImportTRNSuccess1 {
            get {
                return ResourceManager.GetString("ImportTRNSuccess1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Type.
        /// </summary>
        public static string ImportType {
            get {
                return ResourceManager.GetString("ImportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Type:.
        /// </summary>
        public static string ImportType1 {
            get {
                return ResourceManager.GetString("ImportType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactive.
        /// </summary>
        public static string Inactive {
            get {
                return ResourceManager.GetString("Inactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactive:.
        /// </summary>
        public static string Inactive1 {
            get {
                return ResourceManager.GetString("Inactive1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactivity.
        /// </summary>
        public static string Inactivity {
            get {
                return ResourceManager.GetString("Inactivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactivity:.
        /// </summary>
        public static string Inactivity1 {
            get {
                return ResourceManager.GetString("Inactivity1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactivity Timeout in Minutes.
        /// </summary>
        public static string InactivityTimeoutinMinutes {
            get {
                return ResourceManager.GetString("InactivityTimeoutinMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactivity Timeout in Minutes:.
        /// </summary>
        public static string InactivityTimeoutinMinutes1 {
            get {
                return ResourceManager.GetString("InactivityTimeoutinMinutes1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Exported to Fleet.
        /// </summary>
        public static string IncludeExportedtoFleet {
            get {
                return ResourceManager.GetString("IncludeExportedtoFleet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Exported to Fleet:.
        /// </summary>
        public static string IncludeExportedtoFleet1 {
            get {
                return ResourceManager.GetString("IncludeExportedtoFleet1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Manually Entered Transactions.
        /// </summary>
        public static string IncludeManuallyEnteredTransaction {
            get {
                return ResourceManager.GetString("IncludeManuallyEnteredTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Manually Entered Transactions:.
        /// </summary>
        public static string IncludeManuallyEnteredTransaction1 {
            get {
                return ResourceManager.GetString("IncludeManuallyEnteredTransaction1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Network Transactions.
        /// </summary>
        public static string IncludeNetworkTransaction {
            get {
                return ResourceManager.GetString("IncludeNetworkTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Network Transactions:.
        /// </summary>
        public static string IncludeNetworkTransaction1 {
            get {
                return ResourceManager.GetString("IncludeNetworkTransaction1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete.
        /// </summary>
        public static string INCOMPLETE {
            get {
                return ResourceManager.GetString("INCOMPLETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete:.
        /// </summary>
        public static string INCOMPLETE1 {
            get {
                return ResourceManager.GetString("INCOMPLETE1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete Trans.
        /// </summary>
        public static string IncompleteTrans {
            get {
                return ResourceManager.GetString("IncompleteTrans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete Trans:.
        /// </summary>
        public static string IncompleteTrans1 {
            get {
                return ResourceManager.GetString("IncompleteTrans1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete Transaction.
        /// </summary>
        public static string IncompleteTransaction {
            get {
                return ResourceManager.GetString("IncompleteTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete Transaction:.
        /// </summary>
        public static string IncompleteTransaction1 {
            get {
                return ResourceManager.GetString("IncompleteTransaction1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete Transaction for Delete.
        /// </summary>
        public static string IncompleteTransactionForDelete {
            get {
                return ResourceManager.GetString("IncompleteTransactionForDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete Transaction for Delete:.
        /// </summary>
        public static string IncompleteTransactionForDelete1 {
            get {
                return ResourceManager.GetString("IncompleteTransactionForDelete1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indicate Time for Format.
        /// </summary>
        public static string IndicateTimeFormat {
            get {
                return ResourceManager.GetString("IndicateTimeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indicate Time for Format:.
        /// </summary>
        public static string IndicateTimeFormat1 {
            get {
                return ResourceManager.GetString("IndicateTimeFormat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initial Date.
        /// </summary>
        public static string InitialDate {
            get {
                return ResourceManager.GetString("InitialDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initial Date:.
        /// </summary>
        public static string InitialDate1 {
            get {
                return ResourceManager.GetString("InitialDate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval.
        /// </summary>
        public static string Interval {
            get {
                return ResourceManager.GetString("Interval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval:.
        /// </summary>
        public static string Interval1 {
            get {
                return ResourceManager.GetString("Interval1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid.
        /// </summary>
        public static string Invalid {
            get {
                return ResourceManager.GetString("Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid:.
        /// </summary>
        public static string Invalid1 {
            get {
                return ResourceManager.GetString("Invalid1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Checksum.
        /// </summary>
        public static string InvalidChecksum {
            get {
                return ResourceManager.GetString("InvalidChecksum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Checksum:.
        /// </summary>
        public static string InvalidChecksum1 {
            get {
                return ResourceManager.GetString("InvalidChecksum1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Header.
        /// </summary>
        public static string InvalidHeader {
            get {
                return ResourceManager.GetString("InvalidHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Header:.
        /// </summary>
        public static string InvalidHeader1 {
            get {
                return ResourceManager.GetString("InvalidHeader1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Old Password.
        /// </summary>
        public static string InvalidOldPassword {
            get {
                return ResourceManager.GetString("InvalidOldPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Old Password:.
        /// </summary>
        public static string InvalidOldPassword1 {
            get {
                return ResourceManager.GetString("InvalidOldPassword1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid SiteId.
        /// </summary>
        public static string InvalidSiteId {
            get {
                return ResourceManager.GetString("InvalidSiteId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid SiteId:.
        /// </summary>
        public static string InvalidSiteId1 {
            get {
                return ResourceManager.GetString("InvalidSiteId1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory.
        /// </summary>
        public static string Inventory {
            get {
                return ResourceManager.GetString("Inventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory:.
        /// </summary>
        public static string Inventory1 {
            get {
                return ResourceManager.GetString("Inventory1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Date.
        /// </summary>
        public static string InventoryDate {
            get {
                return ResourceManager.GetString("InventoryDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Date:.
        /// </summary>
        public static string InventoryDate1 {
            get {
                return ResourceManager.GetString("InventoryDate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Gross.
        /// </summary>
        public static string InventoryGross {
            get {
                return ResourceManager.GetString("InventoryGross", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Gross:.
        /// </summary>
        public static string InventoryGross1 {
            get {
                return ResourceManager.GetString("InventoryGross1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Net.
        /// </summary>
        public static string InventoryNet {
            get {
                return ResourceManager.GetString("InventoryNet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Net:.
        /// </summary>
        public static string InventoryNet1 {
            get {
                return ResourceManager.GetString("InventoryNet1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Time.
        /// </summary>
        public static string InventoryTime {
            get {
                return ResourceManager.GetString("InventoryTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory Time:.
        /// </summary>
        public static string InventoryTime1 {
            get {
                return ResourceManager.GetString("InventoryTime1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP Address.
        /// </summary>
        public static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP Address:.
        /// </summary>
        public static string IPAddress1 {
            get {
                return ResourceManager.GetString("IPAddress1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Alert.
        /// </summary>
        public static string IsEmailAlert {
            get {
                return ResourceManager.GetString("IsEmailAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Read or Write Chipkey.
        /// </summary>
        public static string IsRorWChipkey {
            get {
                return ResourceManager.GetString("IsRorWChipkey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Read or Write Chipkey:.
        /// </summary>
        public static string IsRorWChipkey1 {
            get {
                return ResourceManager.GetString("IsRorWChipkey1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Site Admin.
        /// </summary>
        public static string IsSiteAdmin {
            get {
                return ResourceManager.GetString("IsSiteAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Site Admin:.
        /// </summary>
        public static string IsSiteAdmin1 {
            get {
                return ResourceManager.GetString("IsSiteAdmin1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I want last.
        /// </summary>
        public static string Iwantlast {
            get {
                return ResourceManager.GetString("Iwantlast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I want last:.
        /// </summary>
        public static string Iwantlast1 {
            get {
                return ResourceManager.GetString("Iwantlast1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jan.
        /// </summary>
        public static string Jan {
            get {
                return ResourceManager.GetString("Jan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jan:.
        /// </summary>
        public static string Jan1 {
            get {
                return ResourceManager.GetString("Jan1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to January.
        /// </summary>
        public static string January {
            get {
                return ResourceManager.GetString("January", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to January:.
        /// </summary>
        public static string January1 {
            get {
                return ResourceManager.GetString("January1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jul.
        /// </summary>
        public static string Jul {
            get {
                return ResourceManager.GetString("Jul", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jul:.
        /// </summary>
        public static string Jul1 {
            get {
                return ResourceManager.GetString("Jul1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jun.
        /// </summary>
        public static string Jun {
            get {
                return ResourceManager.GetString("Jun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jun:.
        /// </summary>
        public static string Jun1 {
            get {
                return ResourceManager.GetString("Jun1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Just the reports for today.
        /// </summary>
        public static string Justthereportsfortoday {
            get {
                return ResourceManager.GetString("Justthereportsfortoday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Just the reports for today:.
        /// </summary>
        public static string Justthereportsfortoday1 {
            get {
                return ResourceManager.GetString("Justthereportsfortoday1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to K.
        /// </summary>
        public static string K {
            get {
                return ResourceManager.GetString("K", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to K:.
        /// </summary>
        public static string K1 {
            get {
                return ResourceManager.GetString("K1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to K3000 FSC.
        /// </summary>
        public static string K3000FSC {
            get {
                return ResourceManager.GetString("K3000FSC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to K3000 FSC:.
        /// </summary>
        public static string K3000FSC1 {
            get {
                return ResourceManager.GetString("K3000FSC1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use this to enable permission to reset Fleet cards on a device.
        /// </summary>
        public static string K3000M4Fleet {
            get {
                return ResourceManager.GetString("K3000M4Fleet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use this to enable permission to reset Fleet cards on a device:.
        /// </summary>
        public static string K3000M4Fleet1 {
            get {
                return ResourceManager.GetString("K3000M4Fleet1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to K800 Card.
        /// </summary>
        public static string K800Card {
            get {
                return ResourceManager.GetString("K800Card", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to K800 Card:.
        /// </summary>
        public static string K800Card1 {
            get {
                return ResourceManager.GetString("K800Card1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to K800 Cards used in K2500 or System 2 Controllers.
        /// </summary>
        public static string K800CardsusedinK2500orSystem2Controllers {
            get {
                return ResourceManager.GetString("K800CardsusedinK2500orSystem2Controllers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to K800 Cards used in K2500 or System 2 Controllers:.
        /// </summary>
        public static string K800CardsusedinK2500orSystem2Controllers1 {
            get {
                return ResourceManager.GetString("K800CardsusedinK2500orSystem2Controllers1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page Size:.
        /// </summary>
        public static string LablePageSize {
            get {
                return ResourceManager.GetString("LablePageSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page Size:.
        /// </summary>
        public static string LablePageSize1 {
            get {
                return ResourceManager.GetString("LablePageSize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session Time:.
        /// </summary>
        public static string LableSessionTime {
            get {
                return ResourceManager.GetString("LableSessionTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session Time:.
        /// </summary>
        public static string LableSessionTime1 {
            get {
                return ResourceManager.GetString("LableSessionTime1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language:.
        /// </summary>
        public static string Language1 {
            get {
                return ResourceManager.GetString("Language1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last.
        /// </summary>
        public static string Last {
            get {
                return ResourceManager.GetString("Last", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last:.
        /// </summary>
        public static string Last1 {
            get {
                return ResourceManager.GetString("Last1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last x Days.
        /// </summary>
        public static string LastDays {
            get {
                return ResourceManager.GetString("LastDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last x Days:.
        /// </summary>
        public static string LastDays1 {
            get {
                return ResourceManager.GetString("LastDays1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Delivery.
        /// </summary>
        public static string LastDelivery {
            get {
                return ResourceManager.GetString("LastDelivery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Delivery:.
        /// </summary>
        public static string LastDelivery1 {
            get {
                return ResourceManager.GetString("LastDelivery1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name.
        /// </summary>
        public static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name:.
        /// </summary>
        public static string LastName1 {
            get {
                return ResourceManager.GetString("LastName1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Passed Test.
        /// </summary>
        public static string LastPassedTest {
            get {
                return ResourceManager.GetString("LastPassedTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Passed Test:.
        /// </summary>
        public static string LastPassedTest1 {
            get {
                return ResourceManager.GetString("LastPassedTest1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Ran Leak Test.
        /// </summary>
        public static string LastRanLeakTest {
            get {
                return ResourceManager.GetString("LastRanLeakTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Ran Leak Test:.
        /// </summary>
        public static string LastRanLeakTest1 {
            get {
                return ResourceManager.GetString("LastRanLeakTest1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Ran Test.
        /// </summary>
        public static string LastRanTest {
            get {
                return ResourceManager.GetString("LastRanTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Ran Test:.
        /// </summary>
        public static string LastRanTest1 {
            get {
                return ResourceManager.GetString("LastRanTest1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Used.
        /// </summary>
        public static string LastUsed {
            get {
                return ResourceManager.GetString("LastUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Used:.
        /// </summary>
        public static string LastUsed1 {
            get {
                return ResourceManager.GetString("LastUsed1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leak Sensors.
        /// </summary>
        public static string LeakSensors {
            get {
                return ResourceManager.GetString("LeakSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leak Sensors:.
        /// </summary>
        public static string LeakSensors1 {
            get {
                return ResourceManager.GetString("LeakSensors1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leak Sensor Status.
        /// </summary>
        public static string LeakSensorStatus {
            get {
                return ResourceManager.GetString("LeakSensorStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leak Sensor Status:.
        /// </summary>
        public static string LeakSensorStatus1 {
            get {
                return ResourceManager.GetString("LeakSensorStatus1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leak Test History.
        /// </summary>
        public static string LeakTestHistory {
            get {
                return ResourceManager.GetString("LeakTestHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leak Test History:.
        /// </summary>
        public static string LeakTestHistory1 {
            get {
                return ResourceManager.GetString("LeakTestHistory1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave entry fields as default. From 0=&gt;9, == for Account to select all records in the table.
        /// </summary>
        public static string LeaveentryfieldsasdefaulFrom09ozforAccounttoselectallrecordsinthetable {
            get {
                return ResourceManager.GetString("LeaveentryfieldsasdefaulFrom09ozforAccounttoselectallrecordsinthetable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leave entry fields as default. From 0=&gt;9, == for Account to select all records in the table.
        /// </summary>
        public static string LeaveentryfieldsasdefaulFrom09ozforAccounttoselectallrecordsinthetable1 {
            get {
                return ResourceManager.GetString("LeaveentryfieldsasdefaulFrom09ozforAccounttoselectallrecordsinthetable1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length:.
        /// </summary>
        public static string Length1 {
            get {
                return ResourceManager.GetString("Length1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Let me pick the day.
        /// </summary>
        public static string Letmepicktheday {
            get {
                return ResourceManager.GetString("Letmepicktheday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Let me pick the day:.
        /// </summary>
        public static string Letmepicktheday1 {
            get {
                return ResourceManager.GetString("Letmepicktheday1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limits for Odometer.
        /// </summary>
        public static string LimitsforOdometer {
            get {
                return ResourceManager.GetString("LimitsforOdometer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limits for Odometer:.
        /// </summary>
        public static string LimitsforOdometer1 {
            get {
                return ResourceManager.GetString("LimitsforOdometer1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line Leak Detection.
        /// </summary>
        public static string LineLeakDetection {
            get {
                return ResourceManager.GetString("LineLeakDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line Leak Detection:.
        /// </summary>
        public static string LineLeakDetection1 {
            get {
                return ResourceManager.GetString("LineLeakDetection1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linked to another record.
        /// </summary>
        public static string Linkedtoanother {
            get {
                return ResourceManager.GetString("Linkedtoanother", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linked to another record:.
        /// </summary>
        public static string Linkedtoanother1 {
            get {
                return ResourceManager.GetString("Linkedtoanother1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link to Event.
        /// </summary>
        public static string LinktoEvent {
            get {
                return ResourceManager.GetString("LinktoEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link to Event:.
        /// </summary>
        public static string LinktoEvent1 {
            get {
                return ResourceManager.GetString("LinktoEvent1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link To Previous.
        /// </summary>
        public static string LinkToPrevious {
            get {
                return ResourceManager.GetString("LinkToPrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link To Previous:.
        /// </summary>
        public static string LinkToPrevious1 {
            get {
                return ResourceManager.GetString("LinkToPrevious1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Liters.
        /// </summary>
        public static string LM {
            get {
                return ResourceManager.GetString("LM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Liters:.
        /// </summary>
        public static string LM1 {
            get {
                return ResourceManager.GetString("LM1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log all PC to FSC communications.
        /// </summary>
        public static string LogallPCtoFSCcommunications {
            get {
                return ResourceManager.GetString("LogallPCtoFSCcommunications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log all PC to FSC communications:.
        /// </summary>
        public static string LogallPCtoFSCcommunications1 {
            get {
                return ResourceManager.GetString("LogallPCtoFSCcommunications1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log File Date.
        /// </summary>
        public static string LogFileDate {
            get {
                return ResourceManager.GetString("LogFileDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log File Date:.
        /// </summary>
        public static string LogFileDate1 {
            get {
                return ResourceManager.GetString("LogFileDate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login or Access Method.
        /// </summary>
        public static string LoginorAccessMethod {
            get {
                return ResourceManager.GetString("LoginorAccessMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login or Access Method:.
        /// </summary>
        public static string LoginorAccessMethod1 {
            get {
                return ResourceManager.GetString("LoginorAccessMethod1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        public static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout:.
        /// </summary>
        public static string Logout1 {
            get {
                return ResourceManager.GetString("Logout1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please click on Logout button to end your session now or else session will remain in effect.
        /// </summary>
        public static string LogoutClickMessage {
            get {
                return ResourceManager.GetString("LogoutClickMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please click on Logout button to end your session now or else session will remain in effect:.
        /// </summary>
        public static string LogoutClickMessage1 {
            get {
                return ResourceManager.GetString("LogoutClickMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your session has timed out.  Click on Logout button to return to the login screen.
        /// </summary>
        public static string LogoutMessage {
            get {
                return ResourceManager.GetString("LogoutMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your session has timed out.  Click on Logout button to return to the login screen:.
        /// </summary>
        public static string LogoutMessage1 {
            get {
                return ResourceManager.GetString("LogoutMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower Odometer.
        /// </summary>
        public static string LowerOdometer {
            get {
                return ResourceManager.GetString("LowerOdometer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower Odometer:.
        /// </summary>
        public static string LowerOdometer1 {
            get {
                return ResourceManager.GetString("LowerOdometer1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LPG.
        /// </summary>
        public static string LPG {
            get {
                return ResourceManager.GetString("LPG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LPG:.
        /// </summary>
        public static string LPG1 {
            get {
                return ResourceManager.GetString("LPG1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lube Oil 1.
        /// </summary>
        public static string LubeOil1 {
            get {
                return ResourceManager.GetString("LubeOil1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lube Oil 1:.
        /// </summary>
        public static string LubeOil11 {
            get {
                return ResourceManager.GetString("LubeOil11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lube Oil 2.
        /// </summary>
        public static string LubeOil2 {
            get {
                return ResourceManager.GetString("LubeOil2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lube Oil 2:.
        /// </summary>
        public static string LubeOil21 {
            get {
                return ResourceManager.GetString("LubeOil21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Alert.
        /// </summary>
        public static string Mail {
            get {
                return ResourceManager.GetString("Mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Alert:.
        /// </summary>
        public static string Mail1 {
            get {
                return ResourceManager.GetString("Mail1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email could not be sent.
        /// </summary>
        public static string MailError {
            get {
                return ResourceManager.GetString("MailError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email could not be sent:.
        /// </summary>
        public static string MailError1 {
            get {
                return ResourceManager.GetString("MailError1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main Contact.
        /// </summary>
        public static string MainContact {
            get {
                return ResourceManager.GetString("MainContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main Contact:.
        /// </summary>
        public static string MainContact1 {
            get {
                return ResourceManager.GetString("MainContact1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manager.
        /// </summary>
        public static string Manager {
            get {
                return ResourceManager.GetString("Manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manager:.
        /// </summary>
        public static string Manager1 {
            get {
                return ResourceManager.GetString("Manager1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Master.
        /// </summary>
        public static string ManifoldMaster {
            get {
                return ResourceManager.GetString("ManifoldMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Master:.
        /// </summary>
        public static string ManifoldMaster1 {
            get {
                return ResourceManager.GetString("ManifoldMaster1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Master or Primary.
        /// </summary>
        public static string ManifoldMasterorPrimary {
            get {
                return ResourceManager.GetString("ManifoldMasterorPrimary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Master or Primary:.
        /// </summary>
        public static string ManifoldMasterorPrimary1 {
            get {
                return ResourceManager.GetString("ManifoldMasterorPrimary1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Master or Secondary.
        /// </summary>
        public static string ManifoldMasterorSecondary {
            get {
                return ResourceManager.GetString("ManifoldMasterorSecondary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Master or Secondary:.
        /// </summary>
        public static string ManifoldMasterorSecondary1 {
            get {
                return ResourceManager.GetString("ManifoldMasterorSecondary1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Master Tank ID.
        /// </summary>
        public static string ManifoldMasterTankID {
            get {
                return ResourceManager.GetString("ManifoldMasterTankID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Master Tank ID:.
        /// </summary>
        public static string ManifoldMasterTankID1 {
            get {
                return ResourceManager.GetString("ManifoldMasterTankID1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Slave.
        /// </summary>
        public static string ManifoldSlave {
            get {
                return ResourceManager.GetString("ManifoldSlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manifold Slave:.
        /// </summary>
        public static string ManifoldSlave1 {
            get {
                return ResourceManager.GetString("ManifoldSlave1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manually Entered.
        /// </summary>
        public static string ManuallyEntered {
            get {
                return ResourceManager.GetString("ManuallyEntered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manually Entered:.
        /// </summary>
        public static string ManuallyEntered1 {
            get {
                return ResourceManager.GetString("ManuallyEntered1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mar.
        /// </summary>
        public static string Mar {
            get {
                return ResourceManager.GetString("Mar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mar:.
        /// </summary>
        public static string Mar1 {
            get {
                return ResourceManager.GetString("Mar1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark.
        /// </summary>
        public static string Mark {
            get {
                return ResourceManager.GetString("Mark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mark:.
        /// </summary>
        public static string Mark1 {
            get {
                return ResourceManager.GetString("Mark1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Marked fuel.
        /// </summary>
        public static string Markedfuel {
            get {
                return ResourceManager.GetString("Markedfuel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Marked fuel:.
        /// </summary>
        public static string Markedfuel1 {
            get {
                return ResourceManager.GetString("Markedfuel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Master Pumps.
        /// </summary>
        public static string MasterPumps {
            get {
                return ResourceManager.GetString("MasterPumps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Master Pumps:.
        /// </summary>
        public static string MasterPumps1 {
            get {
                return ResourceManager.GetString("MasterPumps1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Master Tank Id.
        /// </summary>
        public static string MasterTankId {
            get {
                return ResourceManager.GetString("MasterTankId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Master Tank Id:.
        /// </summary>
        public static string MasterTankId1 {
            get {
                return ResourceManager.GetString("MasterTankId1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Master Tanks.
        /// </summary>
        public static string MasterTanks {
            get {
                return ResourceManager.GetString("MasterTanks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Master Tanks:.
        /// </summary>
        public static string MasterTanks1 {
            get {
                return ResourceManager.GetString("MasterTanks1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match.
        /// </summary>
        public static string Match {
            get {
                return ResourceManager.GetString("Match", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match:.
        /// </summary>
        public static string Match1 {
            get {
                return ResourceManager.GetString("Match1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Matching.
        /// </summary>
        public static string Matching {
            get {
                return ResourceManager.GetString("Matching", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Matching:.
        /// </summary>
        public static string Matching1 {
            get {
                return ResourceManager.GetString("Matching1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Response length.
        /// </summary>
        public static string MaximumResponselength {
            get {
                return ResourceManager.GetString("MaximumResponselength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Response length:.
        /// </summary>
        public static string MaximumResponselength1 {
            get {
                return ResourceManager.GetString("MaximumResponselength1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to May.
        /// </summary>
        public static string May {
            get {
                return ResourceManager.GetString("May", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to May:.
        /// </summary>
        public static string May1 {
            get {
                return ResourceManager.GetString("May1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memo.
        /// </summary>
        public static string Memo {
            get {
                return ResourceManager.GetString("Memo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memo:.
        /// </summary>
        public static string Memo1 {
            get {
                return ResourceManager.GetString("Memo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cards.
        /// </summary>
        public static string MenuCards {
            get {
                return ResourceManager.GetString("MenuCards", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cards:.
        /// </summary>
        public static string MenuCards1 {
            get {
                return ResourceManager.GetString("MenuCards1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sites.
        /// </summary>
        public static string MenuSites {
            get {
                return ResourceManager.GetString("MenuSites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sites:.
        /// </summary>
        public static string MenuSites1 {
            get {
                return ResourceManager.GetString("MenuSites1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merchant ID already exists for another account.  A unique ID must be used.  Please select a different ID.
        /// </summary>
        public static string MerchantIDExist {
            get {
                return ResourceManager.GetString("MerchantIDExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merchant ID already exists for another account.  A unique ID must be used.  Please select a different ID:.
        /// </summary>
        public static string MerchantIDExist1 {
            get {
                return ResourceManager.GetString("MerchantIDExist1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merchant ID does not exist.  Please select an existing account or enter a new ID.
        /// </summary>
        public static string MerchantIdNotExit {
            get {
                return ResourceManager.GetString("MerchantIdNotExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merchant ID does not exist.  Please select an existing account or enter a new ID:.
        /// </summary>
        public static string MerchantIdNotExit1 {
            get {
                return ResourceManager.GetString("MerchantIdNotExit1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message from FSC.
        /// </summary>
        public static string MessageFromFsc {
            get {
                return ResourceManager.GetString("MessageFromFsc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message from FSC:.
        /// </summary>
        public static string MessageFromFsc1 {
            get {
                return ResourceManager.GetString("MessageFromFsc1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message Prompts.
        /// </summary>
        public static string MessagePrompts {
            get {
                return ResourceManager.GetString("MessagePrompts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message Prompts:.
        /// </summary>
        public static string MessagePrompts1 {
            get {
                return ResourceManager.GetString("MessagePrompts1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Method to Force.
        /// </summary>
        public static string MethodToForce {
            get {
                return ResourceManager.GetString("MethodToForce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Method to Force:.
        /// </summary>
        public static string MethodToForce1 {
            get {
                return ResourceManager.GetString("MethodToForce1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Military Format.
        /// </summary>
        public static string MilitaryFormat {
            get {
                return ResourceManager.GetString("MilitaryFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Military Format:.
        /// </summary>
        public static string MilitaryFormat1 {
            get {
                return ResourceManager.GetString("MilitaryFormat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum number of characters for Passwords.
        /// </summary>
        public static string MinimumnumberofcharactersforPasswords {
            get {
                return ResourceManager.GetString("MinimumnumberofcharactersforPasswords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum number of characters for Passwords:.
        /// </summary>
        public static string MinimumnumberofcharactersforPasswords1 {
            get {
                return ResourceManager.GetString("MinimumnumberofcharactersforPasswords1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min Password Length.
        /// </summary>
        public static string MinPassword {
            get {
                return ResourceManager.GetString("MinPassword", resourceCulture);
            }
        }
    }
}
