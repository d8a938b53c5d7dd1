#pragma warning disable 1591

namespace Resources {
    
    
    public partial class PNG3Resource {
        
        public static string CardTypes {
            get {
                return ResourceManager.GetString("CardTypes", resourceCulture);
            }
        }
        
        public static string CardUpdateandBackup {
            get {
                return ResourceManager.GetString("CardUpdateandBackup", resourceCulture);
            }
        }
        
        public static string CardUpdateandBackup1 {
            get {
                return ResourceManager.GetString("CardUpdateandBackup1", resourceCulture);
            }
        }
        
        public static string CardUpdateBackup {
            get {
                return ResourceManager.GetString("CardUpdateBackup", resourceCulture);
            }
        }
        
        public static string CardUpdateBackup1 {
            get {
                return ResourceManager.GetString("CardUpdateBackup1", resourceCulture);
            }
        }
        
        public static string CardUpdateContinueMsg {
            get {
                return ResourceManager.GetString("CardUpdateContinueMsg", resourceCulture);
            }
        }
        
        public static string CardUpdateContinueMsg1 {
            get {
                return ResourceManager.GetString("CardUpdateContinueMsg1", resourceCulture);
            }
        }
        
        public static string CardUpdateMsg {
            get {
                return ResourceManager.GetString("CardUpdateMsg", resourceCulture);
            }
        }
        
        public static string CardUpdateMsg1 {
            get {
                return ResourceManager.GetString("CardUpdateMsg1", resourceCulture);
            }
        }
        
        public static string CardUpdateRequest {
            get {
                return ResourceManager.GetString("CardUpdateRequest", resourceCulture);
            }
        }
        
        public static string CardUpdateRequest1 {
            get {
                return ResourceManager.GetString("CardUpdateRequest1", resourceCulture);
            }
        }
        
        public static string CardUpdateResend {
            get {
                return ResourceManager.GetString("CardUpdateResend", resourceCulture);
            }
        }
        
        public static string CardUpdateResend1 {
            get {
                return ResourceManager.GetString("CardUpdateResend1", resourceCulture);
            }
        }
        
        public static string CardUpdateStatus {
            get {
                return ResourceManager.GetString("CardUpdateStatus", resourceCulture);
            }
        }
        
        public static string CardUpdateStatus1 {
            get {
                return ResourceManager.GetString("CardUpdateStatus1", resourceCulture);
            }
        }
        
        public static string CardUser1 {
            get {
                return ResourceManager.GetString("CardUser1", resourceCulture);
            }
        }
        
        public static string CardUser11 {
            get {
                return ResourceManager.GetString("CardUser11", resourceCulture);
            }
        }
        
        public static string CardUser2 {
            get {
                return ResourceManager.GetString("CardUser2", resourceCulture);
            }
        }
        
        public static string CardUser21 {
            get {
                return ResourceManager.GetString("CardUser21", resourceCulture);
            }
        }
        
        public static string CardUtilities {
            get {
                return ResourceManager.GetString("CardUtilities", resourceCulture);
            }
        }
        
        public static string CardUtilities1 {
            get {
                return ResourceManager.GetString("CardUtilities1", resourceCulture);
            }
        }
        
        public static string CardUtilitiesRequest {
            get {
                return ResourceManager.GetString("CardUtilitiesRequest", resourceCulture);
            }
        }
        
        public static string CardUtilitiesRequest1 {
            get {
                return ResourceManager.GetString("CardUtilitiesRequest1", resourceCulture);
            }
        }
        
        public static string CardUtilitySiteId {
            get {
                return ResourceManager.GetString("CardUtilitySiteId", resourceCulture);
            }
        }
        
        public static string CardUtilitySiteId1 {
            get {
                return ResourceManager.GetString("CardUtilitySiteId1", resourceCulture);
            }
        }
        
        public static string CardWindowLabels {
            get {
                return ResourceManager.GetString("CardWindowLabels", resourceCulture);
            }
        }
        
        public static string CardWindowLabels1 {
            get {
                return ResourceManager.GetString("CardWindowLabels1", resourceCulture);
            }
        }
        
        public static string CastleCSV {
            get {
                return ResourceManager.GetString("CastleCSV", resourceCulture);
            }
        }
        
        public static string CastleCSV1 {
            get {
                return ResourceManager.GetString("CastleCSV1", resourceCulture);
            }
        }
        
        public static string CastleReport {
            get {
                return ResourceManager.GetString("CastleReport", resourceCulture);
            }
        }
        
        public static string CastleReport1 {
            get {
                return ResourceManager.GetString("CastleReport1", resourceCulture);
            }
        }
        
        public static string CastleReportAlertMsg {
            get {
                return ResourceManager.GetString("CastleReportAlertMsg", resourceCulture);
            }
        }
        
        public static string CastleReportAlertMsg1 {
            get {
                return ResourceManager.GetString("CastleReportAlertMsg1", resourceCulture);
            }
        }
        
        public static string CastleXLS {
            get {
                return ResourceManager.GetString("CastleXLS", resourceCulture);
            }
        }
        
        public static string CastleXLS1 {
            get {
                return ResourceManager.GetString("CastleXLS1", resourceCulture);
            }
        }
        
        public static string CD {
            get {
                return ResourceManager.GetString("CD", resourceCulture);
            }
        }
        
        public static string CD1 {
            get {
                return ResourceManager.GetString("CD1", resourceCulture);
            }
        }
        
        public static string Change {
            get {
                return ResourceManager.GetString("Change", resourceCulture);
            }
        }
        
        public static string Change1 {
            get {
                return ResourceManager.GetString("Change1", resourceCulture);
            }
        }
        
        public static string ChangeAll {
            get {
                return ResourceManager.GetString("ChangeAll", resourceCulture);
            }
        }
        
        public static string ChangeAll1 {
            get {
                return ResourceManager.GetString("ChangeAll1", resourceCulture);
            }
        }
        
        public static string ChangeCardTyeMessage {
            get {
                return ResourceManager.GetString("ChangeCardTyeMessage", resourceCulture);
            }
        }
        
        public static string ChangeCardTyeMessage1 {
            get {
                return ResourceManager.GetString("ChangeCardTyeMessage1", resourceCulture);
            }
        }
        
        public static string ChangeCardType {
            get {
                return ResourceManager.GetString("ChangeCardType", resourceCulture);
            }
        }
        
        public static string ChangeCardType1 {
            get {
                return ResourceManager.GetString("ChangeCardType1", resourceCulture);
            }
        }
        
        public static string ChangedOrRecGauge {
            get {
                return ResourceManager.GetString("ChangedOrRecGauge", resourceCulture);
            }
        }
        
        public static string ChangedOrRecGauge1 {
            get {
                return ResourceManager.GetString("ChangedOrRecGauge1", resourceCulture);
            }
        }
        
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        public static string ChangePassword1 {
            get {
                return ResourceManager.GetString("ChangePassword1", resourceCulture);
            }
        }
        
        public static string ChangeTo {
            get {
                return ResourceManager.GetString("ChangeTo", resourceCulture);
            }
        }
        
        public static string ChangeTo1 {
            get {
                return ResourceManager.GetString("ChangeTo1", resourceCulture);
            }
        }
        
        public static string ChangeTypePermission {
            get {
                return ResourceManager.GetString("ChangeTypePermission", resourceCulture);
            }
        }
        
        public static string ChangeTypePermission1 {
            get {
                return ResourceManager.GetString("ChangeTypePermission1", resourceCulture);
            }
        }
        
        public static string characters {
            get {
                return ResourceManager.GetString("characters", resourceCulture);
            }
        }
        
        public static string characters1 {
            get {
                return ResourceManager.GetString("characters1", resourceCulture);
            }
        }
        
        public static string characters250 {
            get {
                return ResourceManager.GetString("characters250", resourceCulture);
            }
        }
        
        public static string characters2501 {
            get {
                return ResourceManager.GetString("characters2501", resourceCulture);
            }
        }
        
        public static string CheckPriceZoneStatus {
            get {
                return ResourceManager.GetString("CheckPriceZoneStatus", resourceCulture);
            }
        }
        
        public static string ChecksumOutofRange {
            get {
                return ResourceManager.GetString("ChecksumOutofRange", resourceCulture);
            }
        }
        
        public static string ChecksumOutofRange1 {
            get {
                return ResourceManager.GetString("ChecksumOutofRange1", resourceCulture);
            }
        }
        
        public static string ChipKey {
            get {
                return ResourceManager.GetString("ChipKey", resourceCulture);
            }
        }
        
        public static string ChipKey1 {
            get {
                return ResourceManager.GetString("ChipKey1", resourceCulture);
            }
        }
        
        public static string ChipkeyCode {
            get {
                return ResourceManager.GetString("ChipkeyCode", resourceCulture);
            }
        }
        
        public static string ChipkeyCode1 {
            get {
                return ResourceManager.GetString("ChipkeyCode1", resourceCulture);
            }
        }
        
        public static string ChipKeyDailyLimit {
            get {
                return ResourceManager.GetString("ChipKeyDailyLimit", resourceCulture);
            }
        }
        
        public static string ChipKeyDailyLimit1 {
            get {
                return ResourceManager.GetString("ChipKeyDailyLimit1", resourceCulture);
            }
        }
        
        public static string ChipkeyIs10Digits {
            get {
                return ResourceManager.GetString("ChipkeyIs10Digits", resourceCulture);
            }
        }
        
        public static string ChipkeyIs10Digits1 {
            get {
                return ResourceManager.GetString("ChipkeyIs10Digits1", resourceCulture);
            }
        }
        
        public static string ChipKeyMethod {
            get {
                return ResourceManager.GetString("ChipKeyMethod", resourceCulture);
            }
        }
        
        public static string ChipKeyMethod1 {
            get {
                return ResourceManager.GetString("ChipKeyMethod1", resourceCulture);
            }
        }
        
        public static string ChipkeyOdometerLowLimits {
            get {
                return ResourceManager.GetString("ChipkeyOdometerLowLimits", resourceCulture);
            }
        }
        
        public static string ChipkeyOdometerLowLimits1 {
            get {
                return ResourceManager.GetString("ChipkeyOdometerLowLimits1", resourceCulture);
            }
        }
        
        public static string ChipkeyOdometerUpperLimits {
            get {
                return ResourceManager.GetString("ChipkeyOdometerUpperLimits", resourceCulture);
            }
        }
        
        public static string ChipkeyOdometerUpperLimits1 {
            get {
                return ResourceManager.GetString("ChipkeyOdometerUpperLimits1", resourceCulture);
            }
        }
        
        public static string ChkTime {
            get {
                return ResourceManager.GetString("ChkTime", resourceCulture);
            }
        }
        
        public static string ChkTime1 {
            get {
                return ResourceManager.GetString("ChkTime1", resourceCulture);
            }
        }
        
        public static string ChooseDATFile {
            get {
                return ResourceManager.GetString("ChooseDATFile", resourceCulture);
            }
        }
        
        public static string ChooseDATFile1 {
            get {
                return ResourceManager.GetString("ChooseDATFile1", resourceCulture);
            }
        }
        
        public static string ChooseTRNFile {
            get {
                return ResourceManager.GetString("ChooseTRNFile", resourceCulture);
            }
        }
        
        public static string ChooseTRNFile1 {
            get {
                return ResourceManager.GetString("ChooseTRNFile1", resourceCulture);
            }
        }
        
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        public static string City1 {
            get {
                return ResourceManager.GetString("City1", resourceCulture);
            }
        }
        
        public static string CityState {
            get {
                return ResourceManager.GetString("CityState", resourceCulture);
            }
        }
        
        public static string CityState1 {
            get {
                return ResourceManager.GetString("CityState1", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string Clear1 {
            get {
                return ResourceManager.GetString("Clear1", resourceCulture);
            }
        }
        
        public static string ClearAlert {
            get {
                return ResourceManager.GetString("ClearAlert", resourceCulture);
            }
        }
        
        public static string ClearAlert1 {
            get {
                return ResourceManager.GetString("ClearAlert1", resourceCulture);
            }
        }
        
        public static string ClearPrices {
            get {
                return ResourceManager.GetString("ClearPrices", resourceCulture);
            }
        }
        
        public static string ClearPrices1 {
            get {
                return ResourceManager.GetString("ClearPrices1", resourceCulture);
            }
        }
        
        public static string ClearTransactionsAfterPoll {
            get {
                return ResourceManager.GetString("ClearTransactionsAfterPoll", resourceCulture);
            }
        }
        
        public static string ClearTransactionsAfterPoll1 {
            get {
                return ResourceManager.GetString("ClearTransactionsAfterPoll1", resourceCulture);
            }
        }
        
        public static string ClickHere {
            get {
                return ResourceManager.GetString("ClickHere", resourceCulture);
            }
        }
        
        public static string ClickHere1 {
            get {
                return ResourceManager.GetString("ClickHere1", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string Close1 {
            get {
                return ResourceManager.GetString("Close1", resourceCulture);
            }
        }
        
        public static string CNG {
            get {
                return ResourceManager.GetString("CNG", resourceCulture);
            }
        }
        
        public static string CNG1 {
            get {
                return ResourceManager.GetString("CNG1", resourceCulture);
            }
        }
        
        public static string CocurrentUser {
            get {
                return ResourceManager.GetString("CocurrentUser", resourceCulture);
            }
        }
        
        public static string CocurrentUser1 {
            get {
                return ResourceManager.GetString("CocurrentUser1", resourceCulture);
            }
        }
        
        public static string COM {
            get {
                return ResourceManager.GetString("COM", resourceCulture);
            }
        }
        
        public static string COM1 {
            get {
                return ResourceManager.GetString("COM1", resourceCulture);
            }
        }
        
        public static string CommunicationPortInformation {
            get {
                return ResourceManager.GetString("CommunicationPortInformation", resourceCulture);
            }
        }
        
        public static string CommunicationPortInformation1 {
            get {
                return ResourceManager.GetString("CommunicationPortInformation1", resourceCulture);
            }
        }
        
        public static string CompanyandOrganization {
            get {
                return ResourceManager.GetString("CompanyandOrganization", resourceCulture);
            }
        }
        
        public static string CompanyandOrganization1 {
            get {
                return ResourceManager.GetString("CompanyandOrganization1", resourceCulture);
            }
        }
        
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        public static string CompanyName1 {
            get {
                return ResourceManager.GetString("CompanyName1", resourceCulture);
            }
        }
        
        public static string COMPLETE {
            get {
                return ResourceManager.GetString("COMPLETE", resourceCulture);
            }
        }
        
        public static string COMPLETE1 {
            get {
                return ResourceManager.GetString("COMPLETE1", resourceCulture);
            }
        }
        
        public static string CompleteForDelete {
            get {
                return ResourceManager.GetString("CompleteForDelete", resourceCulture);
            }
        }
        
        public static string CompleteForDelete1 {
            get {
                return ResourceManager.GetString("CompleteForDelete1", resourceCulture);
            }
        }
        
        public static string COMSettings {
            get {
                return ResourceManager.GetString("COMSettings", resourceCulture);
            }
        }
        
        public static string COMSettings1 {
            get {
                return ResourceManager.GetString("COMSettings1", resourceCulture);
            }
        }
        
        public static string ComSetup {
            get {
                return ResourceManager.GetString("ComSetup", resourceCulture);
            }
        }
        
        public static string ComSetup1 {
            get {
                return ResourceManager.GetString("ComSetup1", resourceCulture);
            }
        }
        
        public static string ConcurrentDeleteMsg {
            get {
                return ResourceManager.GetString("ConcurrentDeleteMsg", resourceCulture);
            }
        }
        
        public static string ConcurrentDeleteMsg1 {
            get {
                return ResourceManager.GetString("ConcurrentDeleteMsg1", resourceCulture);
            }
        }
        
        public static string ConcurrentDeletion {
            get {
                return ResourceManager.GetString("ConcurrentDeletion", resourceCulture);
            }
        }
        
        public static string ConcurrentDeletion1 {
            get {
                return ResourceManager.GetString("ConcurrentDeletion1", resourceCulture);
            }
        }
        
        public static string ConfirmPassword {
            get {
                return ResourceManager.GetString("ConfirmPassword", resourceCulture);
            }
        }
        
        public static string ConfirmPassword1 {
            get {
                return ResourceManager.GetString("ConfirmPassword1", resourceCulture);
            }
        }
        
        public static string ConfirmPwd {
            get {
                return ResourceManager.GetString("ConfirmPwd", resourceCulture);
            }
        }
        
        public static string ConfirmPwd1 {
            get {
                return ResourceManager.GetString("ConfirmPwd1", resourceCulture);
            }
        }
        
        public static string Connect {
            get {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }
        
        public static string Connect1 {
            get {
                return ResourceManager.GetString("Connect1", resourceCulture);
            }
        }
        
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }
        
        public static string Connection1 {
            get {
                return ResourceManager.GetString("Connection1", resourceCulture);
            }
        }
        
        public static string ConnectionMethod {
            get {
                return ResourceManager.GetString("ConnectionMethod", resourceCulture);
            }
        }
        
        public static string ConnectionMethod1 {
            get {
                return ResourceManager.GetString("ConnectionMethod1", resourceCulture);
            }
        }
        
        public static string ConnectMethod {
            get {
                return ResourceManager.GetString("ConnectMethod", resourceCulture);
            }
        }
        
        public static string ConnectMethod1 {
            get {
                return ResourceManager.GetString("ConnectMethod1", resourceCulture);
            }
        }
        
        public static string Contact {
            get {
                return ResourceManager.GetString("Contact", resourceCulture);
            }
        }
        
        public static string Contact1 {
            get {
                return ResourceManager.GetString("Contact1", resourceCulture);
            }
        }
        
        public static string ContactName {
            get {
                return ResourceManager.GetString("ContactName", resourceCulture);
            }
        }
        
        public static string ContactName1 {
            get {
                return ResourceManager.GetString("ContactName1", resourceCulture);
            }
        }
        
        public static string Content {
            get {
                return ResourceManager.GetString("Content", resourceCulture);
            }
        }
        
        public static string Content1 {
            get {
                return ResourceManager.GetString("Content1", resourceCulture);
            }
        }
        
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        public static string Continue1 {
            get {
                return ResourceManager.GetString("Continue1", resourceCulture);
            }
        }
        
        public static string Coolant {
            get {
                return ResourceManager.GetString("Coolant", resourceCulture);
            }
        }
        
        public static string Coolant1 {
            get {
                return ResourceManager.GetString("Coolant1", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string Country1 {
            get {
                return ResourceManager.GetString("Country1", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string Create1 {
            get {
                return ResourceManager.GetString("Create1", resourceCulture);
            }
        }
        
        public static string CreateReportsBasedOnNewInformation {
            get {
                return ResourceManager.GetString("CreateReportsBasedOnNewInformation", resourceCulture);
            }
        }
        
        public static string CreateReportsBasedOnNewInformation1 {
            get {
                return ResourceManager.GetString("CreateReportsBasedOnNewInformation1", resourceCulture);
            }
        }
        
        public static string CreateReportsFromDataBase {
            get {
                return ResourceManager.GetString("CreateReportsFromDataBase", resourceCulture);
            }
        }
        
        public static string CreateReportsFromDataBase1 {
            get {
                return ResourceManager.GetString("CreateReportsFromDataBase1", resourceCulture);
            }
        }
        
        public static string CSV {
            get {
                return ResourceManager.GetString("CSV", resourceCulture);
            }
        }
        
        public static string CSV1 {
            get {
                return ResourceManager.GetString("CSV1", resourceCulture);
            }
        }
        
        public static string CurrentCardType {
            get {
                return ResourceManager.GetString("CurrentCardType", resourceCulture);
            }
        }
        
        public static string CurrentCardType1 {
            get {
                return ResourceManager.GetString("CurrentCardType1", resourceCulture);
            }
        }
        
        public static string CurrentConnectedSite {
            get {
                return ResourceManager.GetString("CurrentConnectedSite", resourceCulture);
            }
        }
        
        public static string CurrentConnectedSite1 {
            get {
                return ResourceManager.GetString("CurrentConnectedSite1", resourceCulture);
            }
        }
        
        public static string CurrentMonth {
            get {
                return ResourceManager.GetString("CurrentMonth", resourceCulture);
            }
        }
        
        public static string CurrentMonth1 {
            get {
                return ResourceManager.GetString("CurrentMonth1", resourceCulture);
            }
        }
        
        public static string CurrentSite {
            get {
                return ResourceManager.GetString("CurrentSite", resourceCulture);
            }
        }
        
        public static string CurrentSite1 {
            get {
                return ResourceManager.GetString("CurrentSite1", resourceCulture);
            }
        }
        
        public static string Currentweek {
            get {
                return ResourceManager.GetString("Currentweek", resourceCulture);
            }
        }
        
        public static string Currentweek1 {
            get {
                return ResourceManager.GetString("Currentweek1", resourceCulture);
            }
        }
        
        public static string CurrentYear {
            get {
                return ResourceManager.GetString("CurrentYear", resourceCulture);
            }
        }
        
        public static string CurrentYear1 {
            get {
                return ResourceManager.GetString("CurrentYear1", resourceCulture);
            }
        }
        
        public static string CustomExport {
            get {
                return ResourceManager.GetString("CustomExport", resourceCulture);
            }
        }
        
        public static string CustomExportAdd {
            get {
                return ResourceManager.GetString("CustomExportAdd", resourceCulture);
            }
        }
        
        public static string CustomExportEdit {
            get {
                return ResourceManager.GetString("CustomExportEdit", resourceCulture);
            }
        }
        
        public static string CustomExportInfo {
            get {
                return ResourceManager.GetString("CustomExportInfo", resourceCulture);
            }
        }
        
        public static string D {
            get {
                return ResourceManager.GetString("D", resourceCulture);
            }
        }
        
        public static string D1 {
            get {
                return ResourceManager.GetString("D1", resourceCulture);
            }
        }
        
        public static string DailyAlloc {
            get {
                return ResourceManager.GetString("DailyAlloc", resourceCulture);
            }
        }
        
        public static string DailyAlloc1 {
            get {
                return ResourceManager.GetString("DailyAlloc1", resourceCulture);
            }
        }
        
        public static string DailyAllocation {
            get {
                return ResourceManager.GetString("DailyAllocation", resourceCulture);
            }
        }
        
        public static string DailyAllocation1 {
            get {
                return ResourceManager.GetString("DailyAllocation1", resourceCulture);
            }
        }
        
        public static string DailyAllocations {
            get {
                return ResourceManager.GetString("DailyAllocations", resourceCulture);
            }
        }
        
        public static string DailyAllocations1 {
            get {
                return ResourceManager.GetString("DailyAllocations1", resourceCulture);
            }
        }
        
        public static string DailyFueling {
            get {
                return ResourceManager.GetString("DailyFueling", resourceCulture);
            }
        }
        
        public static string DailyFueling1 {
            get {
                return ResourceManager.GetString("DailyFueling1", resourceCulture);
            }
        }
        
        public static string DailyParameter {
            get {
                return ResourceManager.GetString("DailyParameter", resourceCulture);
            }
        }
        
        public static string DailyParameter1 {
            get {
                return ResourceManager.GetString("DailyParameter1", resourceCulture);
            }
        }
        
        public static string DataFilteringOptions {
            get {
                return ResourceManager.GetString("DataFilteringOptions", resourceCulture);
            }
        }
        
        public static string DataFilteringOptions1 {
            get {
                return ResourceManager.GetString("DataFilteringOptions1", resourceCulture);
            }
        }
        
        public static string DataLength {
            get {
                return ResourceManager.GetString("DataLength", resourceCulture);
            }
        }
        
        public static string DataLength1 {
            get {
                return ResourceManager.GetString("DataLength1", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string Date1 {
            get {
                return ResourceManager.GetString("Date1", resourceCulture);
            }
        }
        
        public static string DateComparisonMsg {
            get {
                return ResourceManager.GetString("DateComparisonMsg", resourceCulture);
            }
        }
        
        public static string DateComparisonMsg1 {
            get {
                return ResourceManager.GetString("DateComparisonMsg1", resourceCulture);
            }
        }
        
        public static string DateComparisonMsgExp {
            get {
                return ResourceManager.GetString("DateComparisonMsgExp", resourceCulture);
            }
        }
        
        public static string DateforMPG {
            get {
                return ResourceManager.GetString("DateforMPG", resourceCulture);
            }
        }
        
        public static string DateforMPG1 {
            get {
                return ResourceManager.GetString("DateforMPG1", resourceCulture);
            }
        }
        
        public static string DateRange {
            get {
                return ResourceManager.GetString("DateRange", resourceCulture);
            }
        }
        
        public static string DateRange1 {
            get {
                return ResourceManager.GetString("DateRange1", resourceCulture);
            }
        }
        
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        public static string DateTime1 {
            get {
                return ResourceManager.GetString("DateTime1", resourceCulture);
            }
        }
        
        public static string DateValidation {
            get {
                return ResourceManager.GetString("DateValidation", resourceCulture);
            }
        }
        
        public static string DateValidation1 {
            get {
                return ResourceManager.GetString("DateValidation1", resourceCulture);
            }
        }
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string Day1 {
            get {
                return ResourceManager.GetString("Day1", resourceCulture);
            }
        }
        
        public static string days {
            get {
                return ResourceManager.GetString("days", resourceCulture);
            }
        }
        
        public static string days1 {
            get {
                return ResourceManager.GetString("days1", resourceCulture);
            }
        }
        
        public static string Dec {
            get {
                return ResourceManager.GetString("Dec", resourceCulture);
            }
        }
        
        public static string Dec1 {
            get {
                return ResourceManager.GetString("Dec1", resourceCulture);
            }
        }
        
        public static string DecimalNum {
            get {
                return ResourceManager.GetString("DecimalNum", resourceCulture);
            }
        }
        
        public static string DecimalNum1 {
            get {
                return ResourceManager.GetString("DecimalNum1", resourceCulture);
            }
        }
        
        public static string DecimalNum11 {
            get {
                return ResourceManager.GetString("DecimalNum11", resourceCulture);
            }
        }
        
        public static string DecimalNum2 {
            get {
                return ResourceManager.GetString("DecimalNum2", resourceCulture);
            }
        }
        
        public static string DecimalPoint {
            get {
                return ResourceManager.GetString("DecimalPoint", resourceCulture);
            }
        }
        
        public static string DefaultGateway {
            get {
                return ResourceManager.GetString("DefaultGateway", resourceCulture);
            }
        }
        
        public static string DefaultGateway1 {
            get {
                return ResourceManager.GetString("DefaultGateway1", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string Delete1 {
            get {
                return ResourceManager.GetString("Delete1", resourceCulture);
            }
        }
        
        public static string Delete11 {
            get {
                return ResourceManager.GetString("Delete11", resourceCulture);
            }
        }
        
        public static string Delete2 {
            get {
                return ResourceManager.GetString("Delete2", resourceCulture);
            }
        }
        
        public static string DeleteAccounts {
            get {
                return ResourceManager.GetString("DeleteAccounts", resourceCulture);
            }
        }
        
        public static string DeleteAccounts1 {
            get {
                return ResourceManager.GetString("DeleteAccounts1", resourceCulture);
            }
        }
        
        public static string DeleteAcctOptionMsg {
            get {
                return ResourceManager.GetString("DeleteAcctOptionMsg", resourceCulture);
            }
        }
        
        public static string DeleteAcctOptionMsg1 {
            get {
                return ResourceManager.GetString("DeleteAcctOptionMsg1", resourceCulture);
            }
        }
        
        public static string DeleteAct {
            get {
                return ResourceManager.GetString("DeleteAct", resourceCulture);
            }
        }
        
        public static string DeleteAct1 {
            get {
                return ResourceManager.GetString("DeleteAct1", resourceCulture);
            }
        }
        
        public static string DeleteCard {
            get {
                return ResourceManager.GetString("DeleteCard", resourceCulture);
            }
        }
        
        public static string DeleteCard1 {
            get {
                return ResourceManager.GetString("DeleteCard1", resourceCulture);
            }
        }
        
        public static string DeletedAccountExist {
            get {
                return ResourceManager.GetString("DeletedAccountExist", resourceCulture);
            }
        }
        
        public static string DeletedAccountExist1 {
            get {
                return ResourceManager.GetString("DeletedAccountExist1", resourceCulture);
            }
        }
        
        public static string DeletedTransactions {
            get {
                return ResourceManager.GetString("DeletedTransactions", resourceCulture);
            }
        }
        
        public static string DeletedTransactions1 {
            get {
                return ResourceManager.GetString("DeletedTransactions1", resourceCulture);
            }
        }
        
        public static string DeleteGlobalCard {
            get {
                return ResourceManager.GetString("DeleteGlobalCard", resourceCulture);
            }
        }
        
        public static string DeleteGlobalCard1 {
            get {
                return ResourceManager.GetString("DeleteGlobalCard1", resourceCulture);
            }
        }
        
        public static string DeleteownUser {
            get {
                return ResourceManager.GetString("DeleteownUser", resourceCulture);
            }
        }
        
        public static string DeleteownUser1 {
            get {
                return ResourceManager.GetString("DeleteownUser1", resourceCulture);
            }
        }
        
        public static string DeletePermission {
            get {
                return ResourceManager.GetString("DeletePermission", resourceCulture);
            }
        }
        
        public static string DeletePermission1 {
            get {
                return ResourceManager.GetString("DeletePermission1", resourceCulture);
            }
        }
        
        public static string DeleteRec {
            get {
                return ResourceManager.GetString("DeleteRec", resourceCulture);
            }
        }
        
        public static string DeleteRec1 {
            get {
                return ResourceManager.GetString("DeleteRec1", resourceCulture);
            }
        }
        
        public static string DeleteRecord {
            get {
                return ResourceManager.GetString("DeleteRecord", resourceCulture);
            }
        }
        
        public static string DeleteRecord1 {
            get {
                return ResourceManager.GetString("DeleteRecord1", resourceCulture);
            }
        }
        
        public static string Deletetheassociatedcardandaccountrecordsfortheaccount {
            get {
                return ResourceManager.GetString("Deletetheassociatedcardandaccountrecordsfortheaccount", resourceCulture);
            }
        }
        
        public static string Deletetheassociatedcardandaccountrecordsfortheaccount1 {
            get {
                return ResourceManager.GetString("Deletetheassociatedcardandaccountrecordsfortheaccount1", resourceCulture);
            }
        }
        
        public static string DeleteTransactions {
            get {
                return ResourceManager.GetString("DeleteTransactions", resourceCulture);
            }
        }
        
        public static string DeleteTransactions1 {
            get {
                return ResourceManager.GetString("DeleteTransactions1", resourceCulture);
            }
        }
        
        public static string DeleteWarning {
            get {
                return ResourceManager.GetString("DeleteWarning", resourceCulture);
            }
        }
        
        public static string Delivered {
            get {
                return ResourceManager.GetString("Delivered", resourceCulture);
            }
        }
        
        public static string Delivered1 {
            get {
                return ResourceManager.GetString("Delivered1", resourceCulture);
            }
        }
        
        public static string Delivery {
            get {
                return ResourceManager.GetString("Delivery", resourceCulture);
            }
        }
        
        public static string Delivery1 {
            get {
                return ResourceManager.GetString("Delivery1", resourceCulture);
            }
        }
        
        public static string DeliveryDate {
            get {
                return ResourceManager.GetString("DeliveryDate", resourceCulture);
            }
        }
        
        public static string DeliveryDate1 {
            get {
                return ResourceManager.GetString("DeliveryDate1", resourceCulture);
            }
        }
    }
}
