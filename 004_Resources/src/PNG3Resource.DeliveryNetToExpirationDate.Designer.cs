namespace Resources {
    using System;
    
    
    public partial class PNG3Resource {
        
        public static string DeliveryNet {
            get {
                return ResourceManager.GetString("DeliveryNet", resourceCulture);
            }
        }
        
        public static string DeliveryNet1 {
            get {
                return ResourceManager.GetString("DeliveryNet1", resourceCulture);
            }
        }
        
        public static string DeliverySummary {
            get {
                return ResourceManager.GetString("DeliverySummary", resourceCulture);
            }
        }
        
        public static string DeliverySummary1 {
            get {
                return ResourceManager.GetString("DeliverySummary1", resourceCulture);
            }
        }
        
        public static string DeliveryTime {
            get {
                return ResourceManager.GetString("DeliveryTime", resourceCulture);
            }
        }
        
        public static string DeliveryTime1 {
            get {
                return ResourceManager.GetString("DeliveryTime1", resourceCulture);
            }
        }
        
        public static string DeliveryWater {
            get {
                return ResourceManager.GetString("DeliveryWater", resourceCulture);
            }
        }
        
        public static string DeliveryWater1 {
            get {
                return ResourceManager.GetString("DeliveryWater1", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Description1 {
            get {
                return ResourceManager.GetString("Description1", resourceCulture);
            }
        }
        
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        public static string DeviceType1 {
            get {
                return ResourceManager.GetString("DeviceType1", resourceCulture);
            }
        }
        
        public static string DialUp {
            get {
                return ResourceManager.GetString("DialUp", resourceCulture);
            }
        }
        
        public static string DialUp1 {
            get {
                return ResourceManager.GetString("DialUp1", resourceCulture);
            }
        }
        
        public static string DIESEL {
            get {
                return ResourceManager.GetString("DIESEL", resourceCulture);
            }
        }
        
        public static string Diesel1 {
            get {
                return ResourceManager.GetString("Diesel1", resourceCulture);
            }
        }
        
        public static string Diesel11 {
            get {
                return ResourceManager.GetString("Diesel11", resourceCulture);
            }
        }
        
        public static string Diesel2 {
            get {
                return ResourceManager.GetString("Diesel2", resourceCulture);
            }
        }
        
        public static string Diesel21 {
            get {
                return ResourceManager.GetString("Diesel21", resourceCulture);
            }
        }
        
        public static string DIESEL3 {
            get {
                return ResourceManager.GetString("DIESEL3", resourceCulture);
            }
        }
        
        public static string DirectConnect {
            get {
                return ResourceManager.GetString("DirectConnect", resourceCulture);
            }
        }
        
        public static string DirectConnect1 {
            get {
                return ResourceManager.GetString("DirectConnect1", resourceCulture);
            }
        }
        
        public static string DisableCardUpdates {
            get {
                return ResourceManager.GetString("DisableCardUpdates", resourceCulture);
            }
        }
        
        public static string DisableCardUpdates1 {
            get {
                return ResourceManager.GetString("DisableCardUpdates1", resourceCulture);
            }
        }
        
        public static string Disconnect {
            get {
                return ResourceManager.GetString("Disconnect", resourceCulture);
            }
        }
        
        public static string Disconnect1 {
            get {
                return ResourceManager.GetString("Disconnect1", resourceCulture);
            }
        }
        
        public static string Distributor {
            get {
                return ResourceManager.GetString("Distributor", resourceCulture);
            }
        }
        
        public static string Distributor1 {
            get {
                return ResourceManager.GetString("Distributor1", resourceCulture);
            }
        }
        
        public static string Distributors {
            get {
                return ResourceManager.GetString("Distributors", resourceCulture);
            }
        }
        
        public static string Distributors1 {
            get {
                return ResourceManager.GetString("Distributors1", resourceCulture);
            }
        }
        
        public static string Dontuseinreconcile {
            get {
                return ResourceManager.GetString("Dontuseinreconcile", resourceCulture);
            }
        }
        
        public static string Dontuseinreconcile1 {
            get {
                return ResourceManager.GetString("Dontuseinreconcile1", resourceCulture);
            }
        }
        
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        public static string Download1 {
            get {
                return ResourceManager.GetString("Download1", resourceCulture);
            }
        }
        
        public static string Driver {
            get {
                return ResourceManager.GetString("Driver", resourceCulture);
            }
        }
        
        public static string Driver_Single_Card {
            get {
                return ResourceManager.GetString("Driver/Single Card", resourceCulture);
            }
        }
        
        public static string Driver1 {
            get {
                return ResourceManager.GetString("Driver1", resourceCulture);
            }
        }
        
        public static string DriverName {
            get {
                return ResourceManager.GetString("DriverName", resourceCulture);
            }
        }
        
        public static string DriverName1 {
            get {
                return ResourceManager.GetString("DriverName1", resourceCulture);
            }
        }
        
        public static string DriverorNetwork {
            get {
                return ResourceManager.GetString("DriverorNetwork", resourceCulture);
            }
        }
        
        public static string DriverorNetwork1 {
            get {
                return ResourceManager.GetString("DriverorNetwork1", resourceCulture);
            }
        }
        
        public static string DuplicateATGTransaction {
            get {
                return ResourceManager.GetString("DuplicateATGTransaction", resourceCulture);
            }
        }
        
        public static string DuplicateATGTransaction1 {
            get {
                return ResourceManager.GetString("DuplicateATGTransaction1", resourceCulture);
            }
        }
        
        public static string DuplicateTransaction {
            get {
                return ResourceManager.GetString("DuplicateTransaction", resourceCulture);
            }
        }
        
        public static string DuplicateTransaction1 {
            get {
                return ResourceManager.GetString("DuplicateTransaction1", resourceCulture);
            }
        }
        
        public static string DuplicateTransactionsRestore {
            get {
                return ResourceManager.GetString("DuplicateTransactionsRestore", resourceCulture);
            }
        }
        
        public static string DuplicateTransactionsRestore1 {
            get {
                return ResourceManager.GetString("DuplicateTransactionsRestore1", resourceCulture);
            }
        }
        
        public static string Duringimportdata {
            get {
                return ResourceManager.GetString("Duringimportdata", resourceCulture);
            }
        }
        
        public static string Duringimportdata1 {
            get {
                return ResourceManager.GetString("Duringimportdata1", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string Edit1 {
            get {
                return ResourceManager.GetString("Edit1", resourceCulture);
            }
        }
        
        public static string EditAccountConfig {
            get {
                return ResourceManager.GetString("EditAccountConfig", resourceCulture);
            }
        }
        
        public static string EditAccountConfig1 {
            get {
                return ResourceManager.GetString("EditAccountConfig1", resourceCulture);
            }
        }
        
        public static string EditAddressBookUser {
            get {
                return ResourceManager.GetString("EditAddressBookUser", resourceCulture);
            }
        }
        
        public static string EditAddressBookUser1 {
            get {
                return ResourceManager.GetString("EditAddressBookUser1", resourceCulture);
            }
        }
        
        public static string EditATGData {
            get {
                return ResourceManager.GetString("EditATGData", resourceCulture);
            }
        }
        
        public static string EditATGData1 {
            get {
                return ResourceManager.GetString("EditATGData1", resourceCulture);
            }
        }
        
        public static string EditATGScheduler {
            get {
                return ResourceManager.GetString("EditATGScheduler", resourceCulture);
            }
        }
        
        public static string EditATGScheduler1 {
            get {
                return ResourceManager.GetString("EditATGScheduler1", resourceCulture);
            }
        }
        
        public static string EditFSCScheduler {
            get {
                return ResourceManager.GetString("EditFSCScheduler", resourceCulture);
            }
        }
        
        public static string EditFSCScheduler1 {
            get {
                return ResourceManager.GetString("EditFSCScheduler1", resourceCulture);
            }
        }
        
        public static string EditFuelProviderConfig {
            get {
                return ResourceManager.GetString("EditFuelProviderConfig", resourceCulture);
            }
        }
        
        public static string EditFuelProviderConfig1 {
            get {
                return ResourceManager.GetString("EditFuelProviderConfig1", resourceCulture);
            }
        }
        
        public static string EditGroupConfiguration {
            get {
                return ResourceManager.GetString("EditGroupConfiguration", resourceCulture);
            }
        }
        
        public static string EditGroupConfiguration1 {
            get {
                return ResourceManager.GetString("EditGroupConfiguration1", resourceCulture);
            }
        }
        
        public static string EditPermission {
            get {
                return ResourceManager.GetString("EditPermission", resourceCulture);
            }
        }
        
        public static string EditPermission1 {
            get {
                return ResourceManager.GetString("EditPermission1", resourceCulture);
            }
        }
        
        public static string EditPump {
            get {
                return ResourceManager.GetString("EditPump", resourceCulture);
            }
        }
        
        public static string EditPump1 {
            get {
                return ResourceManager.GetString("EditPump1", resourceCulture);
            }
        }
        
        public static string EditSite {
            get {
                return ResourceManager.GetString("EditSite", resourceCulture);
            }
        }
        
        public static string EditSite1 {
            get {
                return ResourceManager.GetString("EditSite1", resourceCulture);
            }
        }
        
        public static string EditSiteZone {
            get {
                return ResourceManager.GetString("EditSiteZone", resourceCulture);
            }
        }
        
        public static string EditSiteZone1 {
            get {
                return ResourceManager.GetString("EditSiteZone1", resourceCulture);
            }
        }
        
        public static string EditTank {
            get {
                return ResourceManager.GetString("EditTank", resourceCulture);
            }
        }
        
        public static string EditTank1 {
            get {
                return ResourceManager.GetString("EditTank1", resourceCulture);
            }
        }
        
        public static string EditTransaction {
            get {
                return ResourceManager.GetString("EditTransaction", resourceCulture);
            }
        }
        
        public static string EditTransaction1 {
            get {
                return ResourceManager.GetString("EditTransaction1", resourceCulture);
            }
        }
        
        public static string EditUserInfo {
            get {
                return ResourceManager.GetString("EditUserInfo", resourceCulture);
            }
        }
        
        public static string EditUserInfo1 {
            get {
                return ResourceManager.GetString("EditUserInfo1", resourceCulture);
            }
        }
        
        public static string EF {
            get {
                return ResourceManager.GetString("EF", resourceCulture);
            }
        }
        
        public static string EF1 {
            get {
                return ResourceManager.GetString("EF1", resourceCulture);
            }
        }
        
        public static string Eight {
            get {
                return ResourceManager.GetString("Eight", resourceCulture);
            }
        }
        
        public static string Eight1 {
            get {
                return ResourceManager.GetString("Eight1", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string Email1 {
            get {
                return ResourceManager.GetString("Email1", resourceCulture);
            }
        }
        
        public static string EmailAddress {
            get {
                return ResourceManager.GetString("EmailAddress", resourceCulture);
            }
        }
        
        public static string EmailAddress1 {
            get {
                return ResourceManager.GetString("EmailAddress1", resourceCulture);
            }
        }
        
        public static string EmailExists {
            get {
                return ResourceManager.GetString("EmailExists", resourceCulture);
            }
        }
        
        public static string EmailLogFile {
            get {
                return ResourceManager.GetString("EmailLogFile", resourceCulture);
            }
        }
        
        public static string EmailLogFile1 {
            get {
                return ResourceManager.GetString("EmailLogFile1", resourceCulture);
            }
        }
        
        public static string EmailNotConfigured {
            get {
                return ResourceManager.GetString("EmailNotConfigured", resourceCulture);
            }
        }
        
        public static string EmailNotConfigured1 {
            get {
                return ResourceManager.GetString("EmailNotConfigured1", resourceCulture);
            }
        }
        
        public static string EmailReport {
            get {
                return ResourceManager.GetString("EmailReport", resourceCulture);
            }
        }
        
        public static string EmpID {
            get {
                return ResourceManager.GetString("EmpID", resourceCulture);
            }
        }
        
        public static string EmpID1 {
            get {
                return ResourceManager.GetString("EmpID1", resourceCulture);
            }
        }
        
        public static string EmployeeID {
            get {
                return ResourceManager.GetString("EmployeeID", resourceCulture);
            }
        }
        
        public static string EmployeeID1 {
            get {
                return ResourceManager.GetString("EmployeeID1", resourceCulture);
            }
        }
        
        public static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        public static string Enable1 {
            get {
                return ResourceManager.GetString("Enable1", resourceCulture);
            }
        }
        
        public static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        public static string Enabled1 {
            get {
                return ResourceManager.GetString("Enabled1", resourceCulture);
            }
        }
        
        public static string EndDate {
            get {
                return ResourceManager.GetString("EndDate", resourceCulture);
            }
        }
        
        public static string EndDate1 {
            get {
                return ResourceManager.GetString("EndDate1", resourceCulture);
            }
        }
        
        public static string EndTime {
            get {
                return ResourceManager.GetString("EndTime", resourceCulture);
            }
        }
        
        public static string EndTime1 {
            get {
                return ResourceManager.GetString("EndTime1", resourceCulture);
            }
        }
        
        public static string EnterATGPort {
            get {
                return ResourceManager.GetString("EnterATGPort", resourceCulture);
            }
        }
        
        public static string EnterATGPort1 {
            get {
                return ResourceManager.GetString("EnterATGPort1", resourceCulture);
            }
        }
        
        public static string EnterContent {
            get {
                return ResourceManager.GetString("EnterContent", resourceCulture);
            }
        }
        
        public static string EnterContent1 {
            get {
                return ResourceManager.GetString("EnterContent1", resourceCulture);
            }
        }
        
        public static string EnterDate {
            get {
                return ResourceManager.GetString("EnterDate", resourceCulture);
            }
        }
        
        public static string EnterDate1 {
            get {
                return ResourceManager.GetString("EnterDate1", resourceCulture);
            }
        }
        
        public static string EnterEndingAccountNumber {
            get {
                return ResourceManager.GetString("EnterEndingAccountNumber", resourceCulture);
            }
        }
        
        public static string EnterEndingAccountNumber1 {
            get {
                return ResourceManager.GetString("EnterEndingAccountNumber1", resourceCulture);
            }
        }
        
        public static string EnterEndingCardNumber {
            get {
                return ResourceManager.GetString("EnterEndingCardNumber", resourceCulture);
            }
        }
        
        public static string EnterEndingCardNumber1 {
            get {
                return ResourceManager.GetString("EnterEndingCardNumber1", resourceCulture);
            }
        }
        
        public static string EnterEndingProductId {
            get {
                return ResourceManager.GetString("EnterEndingProductId", resourceCulture);
            }
        }
        
        public static string EnterEndingProductId1 {
            get {
                return ResourceManager.GetString("EnterEndingProductId1", resourceCulture);
            }
        }
        
        public static string EnterEndingSiteId {
            get {
                return ResourceManager.GetString("EnterEndingSiteId", resourceCulture);
            }
        }
        
        public static string EnterEndingSiteId1 {
            get {
                return ResourceManager.GetString("EnterEndingSiteId1", resourceCulture);
            }
        }
        
        public static string EnterFscIP {
            get {
                return ResourceManager.GetString("EnterFscIP", resourceCulture);
            }
        }
        
        public static string EnterFscIP1 {
            get {
                return ResourceManager.GetString("EnterFscIP1", resourceCulture);
            }
        }
        
        public static string EnterFscModem {
            get {
                return ResourceManager.GetString("EnterFscModem", resourceCulture);
            }
        }
        
        public static string EnterFscModem1 {
            get {
                return ResourceManager.GetString("EnterFscModem1", resourceCulture);
            }
        }
        
        public static string EnterFscPhone {
            get {
                return ResourceManager.GetString("EnterFscPhone", resourceCulture);
            }
        }
        
        public static string EnterFscPhone1 {
            get {
                return ResourceManager.GetString("EnterFscPhone1", resourceCulture);
            }
        }
        
        public static string EnterHose {
            get {
                return ResourceManager.GetString("EnterHose", resourceCulture);
            }
        }
        
        public static string EnterHose1 {
            get {
                return ResourceManager.GetString("EnterHose1", resourceCulture);
            }
        }
        
        public static string EnterMonth {
            get {
                return ResourceManager.GetString("EnterMonth", resourceCulture);
            }
        }
        
        public static string EnterMonth1 {
            get {
                return ResourceManager.GetString("EnterMonth1", resourceCulture);
            }
        }
        
        public static string EnterName {
            get {
                return ResourceManager.GetString("EnterName", resourceCulture);
            }
        }
        
        public static string EnterName1 {
            get {
                return ResourceManager.GetString("EnterName1", resourceCulture);
            }
        }
        
        public static string EnterPortNum {
            get {
                return ResourceManager.GetString("EnterPortNum", resourceCulture);
            }
        }
        
        public static string EnterPortNum1 {
            get {
                return ResourceManager.GetString("EnterPortNum1", resourceCulture);
            }
        }
        
        public static string EnterPrice {
            get {
                return ResourceManager.GetString("EnterPrice", resourceCulture);
            }
        }
        
        public static string EnterPrice1 {
            get {
                return ResourceManager.GetString("EnterPrice1", resourceCulture);
            }
        }
        
        public static string EnterProdId {
            get {
                return ResourceManager.GetString("EnterProdId", resourceCulture);
            }
        }
        
        public static string EnterProdId1 {
            get {
                return ResourceManager.GetString("EnterProdId1", resourceCulture);
            }
        }
        
        public static string EnterPump {
            get {
                return ResourceManager.GetString("EnterPump", resourceCulture);
            }
        }
        
        public static string EnterPump1 {
            get {
                return ResourceManager.GetString("EnterPump1", resourceCulture);
            }
        }
        
        public static string EnterQuantity {
            get {
                return ResourceManager.GetString("EnterQuantity", resourceCulture);
            }
        }
        
        public static string EnterQuantity1 {
            get {
                return ResourceManager.GetString("EnterQuantity1", resourceCulture);
            }
        }
        
        public static string EnterRptName {
            get {
                return ResourceManager.GetString("EnterRptName", resourceCulture);
            }
        }
        
        public static string EnterRptName1 {
            get {
                return ResourceManager.GetString("EnterRptName1", resourceCulture);
            }
        }
        
        public static string EnterSiteId {
            get {
                return ResourceManager.GetString("EnterSiteId", resourceCulture);
            }
        }
        
        public static string EnterSiteId1 {
            get {
                return ResourceManager.GetString("EnterSiteId1", resourceCulture);
            }
        }
        
        public static string EnterStartingAccountNumber {
            get {
                return ResourceManager.GetString("EnterStartingAccountNumber", resourceCulture);
            }
        }
        
        public static string EnterStartingAccountNumber1 {
            get {
                return ResourceManager.GetString("EnterStartingAccountNumber1", resourceCulture);
            }
        }
        
        public static string EnterStartingCardNumber {
            get {
                return ResourceManager.GetString("EnterStartingCardNumber", resourceCulture);
            }
        }
        
        public static string EnterStartingCardNumber1 {
            get {
                return ResourceManager.GetString("EnterStartingCardNumber1", resourceCulture);
            }
        }
        
        public static string EnterStartingProductId {
            get {
                return ResourceManager.GetString("EnterStartingProductId", resourceCulture);
            }
        }
        
        public static string EnterStartingProductId1 {
            get {
                return ResourceManager.GetString("EnterStartingProductId1", resourceCulture);
            }
        }
        
        public static string EnterStartingSiteId {
            get {
                return ResourceManager.GetString("EnterStartingSiteId", resourceCulture);
            }
        }
        
        public static string EnterStartingSiteId1 {
            get {
                return ResourceManager.GetString("EnterStartingSiteId1", resourceCulture);
            }
        }
        
        public static string EnterSubject {
            get {
                return ResourceManager.GetString("EnterSubject", resourceCulture);
            }
        }
        
        public static string EnterSubject1 {
            get {
                return ResourceManager.GetString("EnterSubject1", resourceCulture);
            }
        }
        
        public static string EnterTime {
            get {
                return ResourceManager.GetString("EnterTime", resourceCulture);
            }
        }
        
        public static string EnterTime1 {
            get {
                return ResourceManager.GetString("EnterTime1", resourceCulture);
            }
        }
        
        public static string EnterUser {
            get {
                return ResourceManager.GetString("EnterUser", resourceCulture);
            }
        }
        
        public static string EnterUser1 {
            get {
                return ResourceManager.GetString("EnterUser1", resourceCulture);
            }
        }
        
        public static string EnterYear {
            get {
                return ResourceManager.GetString("EnterYear", resourceCulture);
            }
        }
        
        public static string EnterYear1 {
            get {
                return ResourceManager.GetString("EnterYear1", resourceCulture);
            }
        }
        
        public static string EnterZoneName {
            get {
                return ResourceManager.GetString("EnterZoneName", resourceCulture);
            }
        }
        
        public static string EnterZoneName1 {
            get {
                return ResourceManager.GetString("EnterZoneName1", resourceCulture);
            }
        }
        
        public static string EntrATGIp {
            get {
                return ResourceManager.GetString("EntrATGIp", resourceCulture);
            }
        }
        
        public static string EntrATGIp1 {
            get {
                return ResourceManager.GetString("EntrATGIp1", resourceCulture);
            }
        }
        
        public static string EntrContactName {
            get {
                return ResourceManager.GetString("EntrContactName", resourceCulture);
            }
        }
        
        public static string EntrContactName1 {
            get {
                return ResourceManager.GetString("EntrContactName1", resourceCulture);
            }
        }
        
        public static string EntrDeliveryValue {
            get {
                return ResourceManager.GetString("EntrDeliveryValue", resourceCulture);
            }
        }
        
        public static string EntrDeliveryValue1 {
            get {
                return ResourceManager.GetString("EntrDeliveryValue1", resourceCulture);
            }
        }
        
        public static string EntrEventName {
            get {
                return ResourceManager.GetString("EntrEventName", resourceCulture);
            }
        }
        
        public static string EntrEventName1 {
            get {
                return ResourceManager.GetString("EntrEventName1", resourceCulture);
            }
        }
        
        public static string EntrFieldName {
            get {
                return ResourceManager.GetString("EntrFieldName", resourceCulture);
            }
        }
        
        public static string EntrFieldName1 {
            get {
                return ResourceManager.GetString("EntrFieldName1", resourceCulture);
            }
        }
        
        public static string EntrShortName {
            get {
                return ResourceManager.GetString("EntrShortName", resourceCulture);
            }
        }
        
        public static string EntrShortName1 {
            get {
                return ResourceManager.GetString("EntrShortName1", resourceCulture);
            }
        }
        
        public static string EntrTransNum {
            get {
                return ResourceManager.GetString("EntrTransNum", resourceCulture);
            }
        }
        
        public static string EntrTransNum1 {
            get {
                return ResourceManager.GetString("EntrTransNum1", resourceCulture);
            }
        }
        
        public static string EntrValueDay {
            get {
                return ResourceManager.GetString("EntrValueDay", resourceCulture);
            }
        }
        
        public static string EntrValueDay1 {
            get {
                return ResourceManager.GetString("EntrValueDay1", resourceCulture);
            }
        }
        
        public static string Entry1 {
            get {
                return ResourceManager.GetString("Entry1", resourceCulture);
            }
        }
        
        public static string Entry11 {
            get {
                return ResourceManager.GetString("Entry11", resourceCulture);
            }
        }
        
        public static string Entry1Value {
            get {
                return ResourceManager.GetString("Entry1Value", resourceCulture);
            }
        }
        
        public static string Entry1Value1 {
            get {
                return ResourceManager.GetString("Entry1Value1", resourceCulture);
            }
        }
        
        public static string Entry2 {
            get {
                return ResourceManager.GetString("Entry2", resourceCulture);
            }
        }
        
        public static string Entry21 {
            get {
                return ResourceManager.GetString("Entry21", resourceCulture);
            }
        }
        
        public static string Entry2Value {
            get {
                return ResourceManager.GetString("Entry2Value", resourceCulture);
            }
        }
        
        public static string Entry2Value1 {
            get {
                return ResourceManager.GetString("Entry2Value1", resourceCulture);
            }
        }
        
        public static string Entry3 {
            get {
                return ResourceManager.GetString("Entry3", resourceCulture);
            }
        }
        
        public static string Entry31 {
            get {
                return ResourceManager.GetString("Entry31", resourceCulture);
            }
        }
        
        public static string Entry3Value {
            get {
                return ResourceManager.GetString("Entry3Value", resourceCulture);
            }
        }
        
        public static string Entry3Value1 {
            get {
                return ResourceManager.GetString("Entry3Value1", resourceCulture);
            }
        }
        
        public static string EntryDoesNotMeetDefinedRanges {
            get {
                return ResourceManager.GetString("EntryDoesNotMeetDefinedRanges", resourceCulture);
            }
        }
        
        public static string EntryDoesNotMeetDefinedRanges1 {
            get {
                return ResourceManager.GetString("EntryDoesNotMeetDefinedRanges1", resourceCulture);
            }
        }
        
        public static string EntryValue {
            get {
                return ResourceManager.GetString("EntryValue", resourceCulture);
            }
        }
        
        public static string EntryValue1 {
            get {
                return ResourceManager.GetString("EntryValue1", resourceCulture);
            }
        }
        
        public static string Erase {
            get {
                return ResourceManager.GetString("Erase", resourceCulture);
            }
        }
        
        public static string Erase1 {
            get {
                return ResourceManager.GetString("Erase1", resourceCulture);
            }
        }
        
        public static string ErrorDetail {
            get {
                return ResourceManager.GetString("ErrorDetail", resourceCulture);
            }
        }
        
        public static string ErrorDetail1 {
            get {
                return ResourceManager.GetString("ErrorDetail1", resourceCulture);
            }
        }
        
        public static string ErrorDetails {
            get {
                return ResourceManager.GetString("ErrorDetails", resourceCulture);
            }
        }
        
        public static string ErrorDetails1 {
            get {
                return ResourceManager.GetString("ErrorDetails1", resourceCulture);
            }
        }
        
        public static string ErrorLog {
            get {
                return ResourceManager.GetString("ErrorLog", resourceCulture);
            }
        }
        
        public static string ErrorLog1 {
            get {
                return ResourceManager.GetString("ErrorLog1", resourceCulture);
            }
        }
        
        public static string ErrorNumber {
            get {
                return ResourceManager.GetString("ErrorNumber", resourceCulture);
            }
        }
        
        public static string ErrorNumber1 {
            get {
                return ResourceManager.GetString("ErrorNumber1", resourceCulture);
            }
        }
        
        public static string EstimatedMPG {
            get {
                return ResourceManager.GetString("EstimatedMPG", resourceCulture);
            }
        }
        
        public static string EstimatedMPG1 {
            get {
                return ResourceManager.GetString("EstimatedMPG1", resourceCulture);
            }
        }
        
        public static string Even {
            get {
                return ResourceManager.GetString("Even", resourceCulture);
            }
        }
        
        public static string Even1 {
            get {
                return ResourceManager.GetString("Even1", resourceCulture);
            }
        }
        
        public static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        
        public static string Event1 {
            get {
                return ResourceManager.GetString("Event1", resourceCulture);
            }
        }
        
        public static string EventExecutionMsg {
            get {
                return ResourceManager.GetString("EventExecutionMsg", resourceCulture);
            }
        }
        
        public static string EventExecutionMsg1 {
            get {
                return ResourceManager.GetString("EventExecutionMsg1", resourceCulture);
            }
        }
        
        public static string EventLinkMsg {
            get {
                return ResourceManager.GetString("EventLinkMsg", resourceCulture);
            }
        }
        
        public static string EventLinkMsg1 {
            get {
                return ResourceManager.GetString("EventLinkMsg1", resourceCulture);
            }
        }
        
        public static string EventName {
            get {
                return ResourceManager.GetString("EventName", resourceCulture);
            }
        }
        
        public static string EventName1 {
            get {
                return ResourceManager.GetString("EventName1", resourceCulture);
            }
        }
        
        public static string EventSelection {
            get {
                return ResourceManager.GetString("EventSelection", resourceCulture);
            }
        }
        
        public static string EventSelection1 {
            get {
                return ResourceManager.GetString("EventSelection1", resourceCulture);
            }
        }
        
        public static string EventStatus {
            get {
                return ResourceManager.GetString("EventStatus", resourceCulture);
            }
        }
        
        public static string EventStatus1 {
            get {
                return ResourceManager.GetString("EventStatus1", resourceCulture);
            }
        }
        
        public static string Every {
            get {
                return ResourceManager.GetString("Every", resourceCulture);
            }
        }
        
        public static string Every1 {
            get {
                return ResourceManager.GetString("Every1", resourceCulture);
            }
        }
        
        public static string EveryDay {
            get {
                return ResourceManager.GetString("EveryDay", resourceCulture);
            }
        }
        
        public static string EveryDay1 {
            get {
                return ResourceManager.GetString("EveryDay1", resourceCulture);
            }
        }
        
        public static string EveryHour {
            get {
                return ResourceManager.GetString("EveryHour", resourceCulture);
            }
        }
        
        public static string EveryHour1 {
            get {
                return ResourceManager.GetString("EveryHour1", resourceCulture);
            }
        }
        
        public static string EveryValue {
            get {
                return ResourceManager.GetString("EveryValue", resourceCulture);
            }
        }
        
        public static string EveryValue1 {
            get {
                return ResourceManager.GetString("EveryValue1", resourceCulture);
            }
        }
        
        public static string EveryWeek {
            get {
                return ResourceManager.GetString("EveryWeek", resourceCulture);
            }
        }
        
        public static string EveryWeek1 {
            get {
                return ResourceManager.GetString("EveryWeek1", resourceCulture);
            }
        }
        
        public static string EveryWeekDay {
            get {
                return ResourceManager.GetString("EveryWeekDay", resourceCulture);
            }
        }
        
        public static string EveryWeekDay1 {
            get {
                return ResourceManager.GetString("EveryWeekDay1", resourceCulture);
            }
        }
        
        public static string EXCEL {
            get {
                return ResourceManager.GetString("EXCEL", resourceCulture);
            }
        }
        
        public static string EXCEL1 {
            get {
                return ResourceManager.GetString("EXCEL1", resourceCulture);
            }
        }
        
        public static string ExecuteatRegularIntervals {
            get {
                return ResourceManager.GetString("ExecuteatRegularIntervals", resourceCulture);
            }
        }
        
        public static string ExecuteatRegularIntervals1 {
            get {
                return ResourceManager.GetString("ExecuteatRegularIntervals1", resourceCulture);
            }
        }
        
        public static string ExecuteOnce {
            get {
                return ResourceManager.GetString("ExecuteOnce", resourceCulture);
            }
        }
        
        public static string ExecuteOnce1 {
            get {
                return ResourceManager.GetString("ExecuteOnce1", resourceCulture);
            }
        }
        
        public static string Executeonlyaftersuccessfulcompletion {
            get {
                return ResourceManager.GetString("Executeonlyaftersuccessfulcompletion", resourceCulture);
            }
        }
        
        public static string Executeonlyaftersuccessfulcompletion1 {
            get {
                return ResourceManager.GetString("Executeonlyaftersuccessfulcompletion1", resourceCulture);
            }
        }
        
        public static string ExistingPump {
            get {
                return ResourceManager.GetString("ExistingPump", resourceCulture);
            }
        }
        
        public static string ExistingPump1 {
            get {
                return ResourceManager.GetString("ExistingPump1", resourceCulture);
            }
        }
        
        public static string ExistSite {
            get {
                return ResourceManager.GetString("ExistSite", resourceCulture);
            }
        }
        
        public static string ExistSite1 {
            get {
                return ResourceManager.GetString("ExistSite1", resourceCulture);
            }
        }
        
        public static string ExpandOpenDate {
            get {
                return ResourceManager.GetString("ExpandOpenDate", resourceCulture);
            }
        }
        
        public static string ExpandOpenDate1 {
            get {
                return ResourceManager.GetString("ExpandOpenDate1", resourceCulture);
            }
        }
        
        public static string ExpDate {
            get {
                return ResourceManager.GetString("ExpDate", resourceCulture);
            }
        }
        
        public static string ExpDate1 {
            get {
                return ResourceManager.GetString("ExpDate1", resourceCulture);
            }
        }
        
        public static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        public static string ExpirationDate1 {
            get {
                return ResourceManager.GetString("ExpirationDate1", resourceCulture);
            }
        }
    }
}
