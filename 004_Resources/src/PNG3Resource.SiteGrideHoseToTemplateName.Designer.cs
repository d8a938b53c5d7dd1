namespace Resources {
    public partial class PNG3Resource {
        
        public static string SiteGrideHose8 {
            get {
                return ResourceManager.GetString("SiteGrideHose8", resourceCulture);
            }
        }
        
        public static string SiteGrideHose81 {
            get {
                return ResourceManager.GetString("SiteGrideHose81", resourceCulture);
            }
        }
        
        public static string SiteGridePumpId {
            get {
                return ResourceManager.GetString("SiteGridePumpId", resourceCulture);
            }
        }
        
        public static string SiteGridePumpId1 {
            get {
                return ResourceManager.GetString("SiteGridePumpId1", resourceCulture);
            }
        }
        
        public static string SiteId {
            get {
                return ResourceManager.GetString("SiteId", resourceCulture);
            }
        }
        
        public static string SiteId1 {
            get {
                return ResourceManager.GetString("SiteId1", resourceCulture);
            }
        }
        
        public static string SiteID999 {
            get {
                return ResourceManager.GetString("SiteID999", resourceCulture);
            }
        }
        
        public static string SiteID9991 {
            get {
                return ResourceManager.GetString("SiteID9991", resourceCulture);
            }
        }
        
        public static string SiteIdExists {
            get {
                return ResourceManager.GetString("SiteIdExists", resourceCulture);
            }
        }
        
        public static string SiteIdExists1 {
            get {
                return ResourceManager.GetString("SiteIdExists1", resourceCulture);
            }
        }
        
        public static string SiteIdforCard {
            get {
                return ResourceManager.GetString("SiteIdforCard", resourceCulture);
            }
        }
        
        public static string SiteIdforCard1 {
            get {
                return ResourceManager.GetString("SiteIdforCard1", resourceCulture);
            }
        }
        
        public static string SiteIDforTank {
            get {
                return ResourceManager.GetString("SiteIDforTank", resourceCulture);
            }
        }
        
        public static string SiteIDforTank1 {
            get {
                return ResourceManager.GetString("SiteIDforTank1", resourceCulture);
            }
        }
        
        public static string SiteIDNotFound {
            get {
                return ResourceManager.GetString("SiteIDNotFound", resourceCulture);
            }
        }
        
        public static string SiteIDNotFound1 {
            get {
                return ResourceManager.GetString("SiteIDNotFound1", resourceCulture);
            }
        }
        
        public static string SiteIdShouldNumeric {
            get {
                return ResourceManager.GetString("SiteIdShouldNumeric", resourceCulture);
            }
        }
        
        public static string SiteIdShouldNumeric1 {
            get {
                return ResourceManager.GetString("SiteIdShouldNumeric1", resourceCulture);
            }
        }
        
        public static string SiteIdValue {
            get {
                return ResourceManager.GetString("SiteIdValue", resourceCulture);
            }
        }
        
        public static string SiteIdValue1 {
            get {
                return ResourceManager.GetString("SiteIdValue1", resourceCulture);
            }
        }
        
        public static string SiteInfo {
            get {
                return ResourceManager.GetString("SiteInfo", resourceCulture);
            }
        }
        
        public static string SiteInfo1 {
            get {
                return ResourceManager.GetString("SiteInfo1", resourceCulture);
            }
        }
        
        public static string SiteInforMation {
            get {
                return ResourceManager.GetString("SiteInforMation", resourceCulture);
            }
        }
        
        public static string SiteInforMation1 {
            get {
                return ResourceManager.GetString("SiteInforMation1", resourceCulture);
            }
        }
        
        public static string SiteManager {
            get {
                return ResourceManager.GetString("SiteManager", resourceCulture);
            }
        }
        
        public static string SiteManager1 {
            get {
                return ResourceManager.GetString("SiteManager1", resourceCulture);
            }
        }
        
        public static string SiteName {
            get {
                return ResourceManager.GetString("SiteName", resourceCulture);
            }
        }
        
        public static string SiteName1 {
            get {
                return ResourceManager.GetString("SiteName1", resourceCulture);
            }
        }
        
        public static string SiteNameValue {
            get {
                return ResourceManager.GetString("SiteNameValue", resourceCulture);
            }
        }
        
        public static string SiteNameValue1 {
            get {
                return ResourceManager.GetString("SiteNameValue1", resourceCulture);
            }
        }
        
        public static string SitePasswords {
            get {
                return ResourceManager.GetString("SitePasswords", resourceCulture);
            }
        }
        
        public static string SitePasswords1 {
            get {
                return ResourceManager.GetString("SitePasswords1", resourceCulture);
            }
        }
        
        public static string SitePhone {
            get {
                return ResourceManager.GetString("SitePhone", resourceCulture);
            }
        }
        
        public static string SitePhone1 {
            get {
                return ResourceManager.GetString("SitePhone1", resourceCulture);
            }
        }
        
        public static string SitePollManually {
            get {
                return ResourceManager.GetString("SitePollManually", resourceCulture);
            }
        }
        
        public static string SitePollManually1 {
            get {
                return ResourceManager.GetString("SitePollManually1", resourceCulture);
            }
        }
        
        public static string SitePollReq1 {
            get {
                return ResourceManager.GetString("SitePollReq1", resourceCulture);
            }
        }
        
        public static string SitePollReq11 {
            get {
                return ResourceManager.GetString("SitePollReq11", resourceCulture);
            }
        }
        
        public static string SitePollReq2 {
            get {
                return ResourceManager.GetString("SitePollReq2", resourceCulture);
            }
        }
        
        public static string SitePollReq21 {
            get {
                return ResourceManager.GetString("SitePollReq21", resourceCulture);
            }
        }
        
        public static string SiteReports {
            get {
                return ResourceManager.GetString("SiteReports", resourceCulture);
            }
        }
        
        public static string SiteReports1 {
            get {
                return ResourceManager.GetString("SiteReports1", resourceCulture);
            }
        }
        
        public static string SiteRestoreMsg1 {
            get {
                return ResourceManager.GetString("SiteRestoreMsg1", resourceCulture);
            }
        }
        
        public static string SiteRestoreMsg11 {
            get {
                return ResourceManager.GetString("SiteRestoreMsg11", resourceCulture);
            }
        }
        
        public static string SiteRestoreMsg2 {
            get {
                return ResourceManager.GetString("SiteRestoreMsg2", resourceCulture);
            }
        }
        
        public static string SiteRestoreMsg21 {
            get {
                return ResourceManager.GetString("SiteRestoreMsg21", resourceCulture);
            }
        }
        
        public static string Sites {
            get {
                return ResourceManager.GetString("Sites", resourceCulture);
            }
        }
        
        public static string Sites1 {
            get {
                return ResourceManager.GetString("Sites1", resourceCulture);
            }
        }
        
        public static string SiteSelect {
            get {
                return ResourceManager.GetString("SiteSelect", resourceCulture);
            }
        }
        
        public static string SiteSelect1 {
            get {
                return ResourceManager.GetString("SiteSelect1", resourceCulture);
            }
        }
        
        public static string SiteSelection {
            get {
                return ResourceManager.GetString("SiteSelection", resourceCulture);
            }
        }
        
        public static string SiteSelection1 {
            get {
                return ResourceManager.GetString("SiteSelection1", resourceCulture);
            }
        }
        
        public static string SitesInfo {
            get {
                return ResourceManager.GetString("SitesInfo", resourceCulture);
            }
        }
        
        public static string SitesInfo1 {
            get {
                return ResourceManager.GetString("SitesInfo1", resourceCulture);
            }
        }
        
        public static string SiteSiteId {
            get {
                return ResourceManager.GetString("SiteSiteId", resourceCulture);
            }
        }
        
        public static string SiteSiteId1 {
            get {
                return ResourceManager.GetString("SiteSiteId1", resourceCulture);
            }
        }
        
        public static string SiteSiteName {
            get {
                return ResourceManager.GetString("SiteSiteName", resourceCulture);
            }
        }
        
        public static string SiteSiteName1 {
            get {
                return ResourceManager.GetString("SiteSiteName1", resourceCulture);
            }
        }
        
        public static string SitesNotConfigured {
            get {
                return ResourceManager.GetString("SitesNotConfigured", resourceCulture);
            }
        }
        
        public static string SitesNotConfigured1 {
            get {
                return ResourceManager.GetString("SitesNotConfigured1", resourceCulture);
            }
        }
        
        public static string SiteUtility {
            get {
                return ResourceManager.GetString("SiteUtility", resourceCulture);
            }
        }
        
        public static string SiteUtility1 {
            get {
                return ResourceManager.GetString("SiteUtility1", resourceCulture);
            }
        }
        
        public static string SiteUtilitySite {
            get {
                return ResourceManager.GetString("SiteUtilitySite", resourceCulture);
            }
        }
        
        public static string SiteUtilitySite1 {
            get {
                return ResourceManager.GetString("SiteUtilitySite1", resourceCulture);
            }
        }
        
        public static string SiteZoneId {
            get {
                return ResourceManager.GetString("SiteZoneId", resourceCulture);
            }
        }
        
        public static string SiteZoneId1 {
            get {
                return ResourceManager.GetString("SiteZoneId1", resourceCulture);
            }
        }
        
        public static string SiteZones {
            get {
                return ResourceManager.GetString("SiteZones", resourceCulture);
            }
        }
        
        public static string SiteZones1 {
            get {
                return ResourceManager.GetString("SiteZones1", resourceCulture);
            }
        }
        
        public static string Six {
            get {
                return ResourceManager.GetString("Six", resourceCulture);
            }
        }
        
        public static string Six1 {
            get {
                return ResourceManager.GetString("Six1", resourceCulture);
            }
        }
        
        public static string SlctCardNum {
            get {
                return ResourceManager.GetString("SlctCardNum", resourceCulture);
            }
        }
        
        public static string SlctCardNum1 {
            get {
                return ResourceManager.GetString("SlctCardNum1", resourceCulture);
            }
        }
        
        public static string SlctExportStatus {
            get {
                return ResourceManager.GetString("SlctExportStatus", resourceCulture);
            }
        }
        
        public static string SlctExportStatus1 {
            get {
                return ResourceManager.GetString("SlctExportStatus1", resourceCulture);
            }
        }
        
        public static string SlctTankId {
            get {
                return ResourceManager.GetString("SlctTankId", resourceCulture);
            }
        }
        
        public static string SlctTankId1 {
            get {
                return ResourceManager.GetString("SlctTankId1", resourceCulture);
            }
        }
        
        public static string SLDLastPassedTest {
            get {
                return ResourceManager.GetString("SLDLastPassedTest", resourceCulture);
            }
        }
        
        public static string SLDLastPassedTest1 {
            get {
                return ResourceManager.GetString("SLDLastPassedTest1", resourceCulture);
            }
        }
        
        public static string SlectTrnOrTRN {
            get {
                return ResourceManager.GetString("SlectTrnOrTRN", resourceCulture);
            }
        }
        
        public static string SlectTrnOrTRN1 {
            get {
                return ResourceManager.GetString("SlectTrnOrTRN1", resourceCulture);
            }
        }
        
        public static string SMS {
            get {
                return ResourceManager.GetString("SMS", resourceCulture);
            }
        }
        
        public static string SMS1 {
            get {
                return ResourceManager.GetString("SMS1", resourceCulture);
            }
        }
        
        public static string Space {
            get {
                return ResourceManager.GetString("Space", resourceCulture);
            }
        }
        
        public static string Space1 {
            get {
                return ResourceManager.GetString("Space1", resourceCulture);
            }
        }
        
        public static string SSN {
            get {
                return ResourceManager.GetString("SSN", resourceCulture);
            }
        }
        
        public static string SSN1 {
            get {
                return ResourceManager.GetString("SSN1", resourceCulture);
            }
        }
        
        public static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        public static string Standard1 {
            get {
                return ResourceManager.GetString("Standard1", resourceCulture);
            }
        }
        
        public static string StandardDate {
            get {
                return ResourceManager.GetString("StandardDate", resourceCulture);
            }
        }
        
        public static string StandardDate1 {
            get {
                return ResourceManager.GetString("StandardDate1", resourceCulture);
            }
        }
        
        public static string StandardorPrimary {
            get {
                return ResourceManager.GetString("StandardorPrimary", resourceCulture);
            }
        }
        
        public static string StandardorPrimary1 {
            get {
                return ResourceManager.GetString("StandardorPrimary1", resourceCulture);
            }
        }
        
        public static string StandardorSecondary {
            get {
                return ResourceManager.GetString("StandardorSecondary", resourceCulture);
            }
        }
        
        public static string StandardorSecondary1 {
            get {
                return ResourceManager.GetString("StandardorSecondary1", resourceCulture);
            }
        }
        
        public static string StartDate {
            get {
                return ResourceManager.GetString("StartDate", resourceCulture);
            }
        }
        
        public static string StartDate1 {
            get {
                return ResourceManager.GetString("StartDate1", resourceCulture);
            }
        }
        
        public static string Starting {
            get {
                return ResourceManager.GetString("Starting", resourceCulture);
            }
        }
        
        public static string Starting1 {
            get {
                return ResourceManager.GetString("Starting1", resourceCulture);
            }
        }
        
        public static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }
        
        public static string StartTime1 {
            get {
                return ResourceManager.GetString("StartTime1", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string State1 {
            get {
                return ResourceManager.GetString("State1", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string Status1 {
            get {
                return ResourceManager.GetString("Status1", resourceCulture);
            }
        }
        
        public static string StatusofCards {
            get {
                return ResourceManager.GetString("StatusofCards", resourceCulture);
            }
        }
        
        public static string StatusofCards1 {
            get {
                return ResourceManager.GetString("StatusofCards1", resourceCulture);
            }
        }
        
        public static string StopBits {
            get {
                return ResourceManager.GetString("StopBits", resourceCulture);
            }
        }
        
        public static string StopBits1 {
            get {
                return ResourceManager.GetString("StopBits1", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }
        
        public static string Strong {
            get {
                return ResourceManager.GetString("Strong", resourceCulture);
            }
        }
        
        public static string Strong1 {
            get {
                return ResourceManager.GetString("Strong1", resourceCulture);
            }
        }
        
        public static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        public static string Subject1 {
            get {
                return ResourceManager.GetString("Subject1", resourceCulture);
            }
        }
        
        public static string Submit {
            get {
                return ResourceManager.GetString("Submit", resourceCulture);
            }
        }
        
        public static string Submit1 {
            get {
                return ResourceManager.GetString("Submit1", resourceCulture);
            }
        }
        
        public static string SubmitCancel {
            get {
                return ResourceManager.GetString("SubmitCancel", resourceCulture);
            }
        }
        
        public static string SubmitCancel1 {
            get {
                return ResourceManager.GetString("SubmitCancel1", resourceCulture);
            }
        }
        
        public static string SubnetMask {
            get {
                return ResourceManager.GetString("SubnetMask", resourceCulture);
            }
        }
        
        public static string SubnetMask1 {
            get {
                return ResourceManager.GetString("SubnetMask1", resourceCulture);
            }
        }
        
        public static string SupportTableReports {
            get {
                return ResourceManager.GetString("SupportTableReports", resourceCulture);
            }
        }
        
        public static string SupportTableReports1 {
            get {
                return ResourceManager.GetString("SupportTableReports1", resourceCulture);
            }
        }
        
        public static string SupportTables {
            get {
                return ResourceManager.GetString("SupportTables", resourceCulture);
            }
        }
        
        public static string SupportTables1 {
            get {
                return ResourceManager.GetString("SupportTables1", resourceCulture);
            }
        }
        
        public static string SwitchBoxControlCodes {
            get {
                return ResourceManager.GetString("SwitchBoxControlCodes", resourceCulture);
            }
        }
        
        public static string SwitchBoxControlCodes1 {
            get {
                return ResourceManager.GetString("SwitchBoxControlCodes1", resourceCulture);
            }
        }
        
        public static string Sys2AcctStatusStatus {
            get {
                return ResourceManager.GetString("Sys2AcctStatusStatus", resourceCulture);
            }
        }
        
        public static string Sys2AcctStatusStatus1 {
            get {
                return ResourceManager.GetString("Sys2AcctStatusStatus1", resourceCulture);
            }
        }
        
        public static string SysAcc {
            get {
                return ResourceManager.GetString("SysAcc", resourceCulture);
            }
        }
        
        public static string SysAcc1 {
            get {
                return ResourceManager.GetString("SysAcc1", resourceCulture);
            }
        }
        
        public static string SysAccountExist {
            get {
                return ResourceManager.GetString("SysAccountExist", resourceCulture);
            }
        }
        
        public static string SysAccountExist1 {
            get {
                return ResourceManager.GetString("SysAccountExist1", resourceCulture);
            }
        }
        
        public static string SysAcct {
            get {
                return ResourceManager.GetString("SysAcct", resourceCulture);
            }
        }
        
        public static string SysAcct1 {
            get {
                return ResourceManager.GetString("SysAcct1", resourceCulture);
            }
        }
        
        public static string SysAcctClear {
            get {
                return ResourceManager.GetString("SysAcctClear", resourceCulture);
            }
        }
        
        public static string SysAcctClear1 {
            get {
                return ResourceManager.GetString("SysAcctClear1", resourceCulture);
            }
        }
        
        public static string SysActDefault {
            get {
                return ResourceManager.GetString("SysActDefault", resourceCulture);
            }
        }
        
        public static string SysActDefault1 {
            get {
                return ResourceManager.GetString("SysActDefault1", resourceCulture);
            }
        }
        
        public static string SysBackupMsg {
            get {
                return ResourceManager.GetString("SysBackupMsg", resourceCulture);
            }
        }
        
        public static string SysBackUpMsg1 {
            get {
                return ResourceManager.GetString("SysBackUpMsg1", resourceCulture);
            }
        }
        
        public static string SysBackUpMsg11 {
            get {
                return ResourceManager.GetString("SysBackUpMsg11", resourceCulture);
            }
        }
        
        public static string SysBackUpMsg2 {
            get {
                return ResourceManager.GetString("SysBackUpMsg2", resourceCulture);
            }
        }
        
        public static string SysBackUpMsg21 {
            get {
                return ResourceManager.GetString("SysBackUpMsg21", resourceCulture);
            }
        }
        
        public static string SysBackupMsg3 {
            get {
                return ResourceManager.GetString("SysBackupMsg3", resourceCulture);
            }
        }
        
        public static string SysBackupStatus {
            get {
                return ResourceManager.GetString("SysBackupStatus", resourceCulture);
            }
        }
        
        public static string SysBackupStatus1 {
            get {
                return ResourceManager.GetString("SysBackupStatus1", resourceCulture);
            }
        }
        
        public static string SysRestoreMsg {
            get {
                return ResourceManager.GetString("SysRestoreMsg", resourceCulture);
            }
        }
        
        public static string SysRestoreMsg1 {
            get {
                return ResourceManager.GetString("SysRestoreMsg1", resourceCulture);
            }
        }
        
        public static string SysRestoreStatus {
            get {
                return ResourceManager.GetString("SysRestoreStatus", resourceCulture);
            }
        }
        
        public static string SysRestoreStatus1 {
            get {
                return ResourceManager.GetString("SysRestoreStatus1", resourceCulture);
            }
        }
        
        public static string System2Code {
            get {
                return ResourceManager.GetString("System2Code", resourceCulture);
            }
        }
        
        public static string System2Code1 {
            get {
                return ResourceManager.GetString("System2Code1", resourceCulture);
            }
        }
        
        public static string SystembrCode {
            get {
                return ResourceManager.GetString("SystembrCode", resourceCulture);
            }
        }
        
        public static string SystembrCode1 {
            get {
                return ResourceManager.GetString("SystembrCode1", resourceCulture);
            }
        }
        
        public static string SystemCode {
            get {
                return ResourceManager.GetString("SystemCode", resourceCulture);
            }
        }
        
        public static string SystemCode1 {
            get {
                return ResourceManager.GetString("SystemCode1", resourceCulture);
            }
        }
        
        public static string SystemErrorDate {
            get {
                return ResourceManager.GetString("SystemErrorDate", resourceCulture);
            }
        }
        
        public static string SystemErrorDate1 {
            get {
                return ResourceManager.GetString("SystemErrorDate1", resourceCulture);
            }
        }
        
        public static string SystemErrorException {
            get {
                return ResourceManager.GetString("SystemErrorException", resourceCulture);
            }
        }
        
        public static string SystemErrorException1 {
            get {
                return ResourceManager.GetString("SystemErrorException1", resourceCulture);
            }
        }
        
        public static string SystemErrorModule {
            get {
                return ResourceManager.GetString("SystemErrorModule", resourceCulture);
            }
        }
        
        public static string SystemErrorModule1 {
            get {
                return ResourceManager.GetString("SystemErrorModule1", resourceCulture);
            }
        }
        
        public static string SystemErrorsLog {
            get {
                return ResourceManager.GetString("SystemErrorsLog", resourceCulture);
            }
        }
        
        public static string SystemErrorsLog1 {
            get {
                return ResourceManager.GetString("SystemErrorsLog1", resourceCulture);
            }
        }
        
        public static string SystemErrorUserName {
            get {
                return ResourceManager.GetString("SystemErrorUserName", resourceCulture);
            }
        }
        
        public static string SystemErrorUserName1 {
            get {
                return ResourceManager.GetString("SystemErrorUserName1", resourceCulture);
            }
        }
        
        public static string SystemGroups {
            get {
                return ResourceManager.GetString("SystemGroups", resourceCulture);
            }
        }
        
        public static string SystemGroups1 {
            get {
                return ResourceManager.GetString("SystemGroups1", resourceCulture);
            }
        }
        
        public static string SystemInformation {
            get {
                return ResourceManager.GetString("SystemInformation", resourceCulture);
            }
        }
        
        public static string SystemInformation1 {
            get {
                return ResourceManager.GetString("SystemInformation1", resourceCulture);
            }
        }
        
        public static string SystemSettings {
            get {
                return ResourceManager.GetString("SystemSettings", resourceCulture);
            }
        }
        
        public static string SystemSettings1 {
            get {
                return ResourceManager.GetString("SystemSettings1", resourceCulture);
            }
        }
        
        public static string SystemSetup {
            get {
                return ResourceManager.GetString("SystemSetup", resourceCulture);
            }
        }
        
        public static string SystemSetup1 {
            get {
                return ResourceManager.GetString("SystemSetup1", resourceCulture);
            }
        }
        
        public static string SystemType {
            get {
                return ResourceManager.GetString("SystemType", resourceCulture);
            }
        }
        
        public static string SystemType1 {
            get {
                return ResourceManager.GetString("SystemType1", resourceCulture);
            }
        }
        
        public static string SystemUsers {
            get {
                return ResourceManager.GetString("SystemUsers", resourceCulture);
            }
        }
        
        public static string SystemUsers1 {
            get {
                return ResourceManager.GetString("SystemUsers1", resourceCulture);
            }
        }
        
        public static string T {
            get {
                return ResourceManager.GetString("T", resourceCulture);
            }
        }
        
        public static string T1 {
            get {
                return ResourceManager.GetString("T1", resourceCulture);
            }
        }
        
        public static string Tank {
            get {
                return ResourceManager.GetString("Tank", resourceCulture);
            }
        }
        
        public static string Tank1 {
            get {
                return ResourceManager.GetString("Tank1", resourceCulture);
            }
        }
        
        public static string TankAssociatedWithATG {
            get {
                return ResourceManager.GetString("TankAssociatedWithATG", resourceCulture);
            }
        }
        
        public static string TankAssociatedWithATG1 {
            get {
                return ResourceManager.GetString("TankAssociatedWithATG1", resourceCulture);
            }
        }
        
        public static string TankBlend {
            get {
                return ResourceManager.GetString("TankBlend", resourceCulture);
            }
        }
        
        public static string TankBlend1 {
            get {
                return ResourceManager.GetString("TankBlend1", resourceCulture);
            }
        }
        
        public static string TankConfiguration {
            get {
                return ResourceManager.GetString("TankConfiguration", resourceCulture);
            }
        }
        
        public static string TankConfiguration1 {
            get {
                return ResourceManager.GetString("TankConfiguration1", resourceCulture);
            }
        }
        
        public static string TankDescription {
            get {
                return ResourceManager.GetString("TankDescription", resourceCulture);
            }
        }
        
        public static string TankDescription1 {
            get {
                return ResourceManager.GetString("TankDescription1", resourceCulture);
            }
        }
        
        public static string TankExists {
            get {
                return ResourceManager.GetString("TankExists", resourceCulture);
            }
        }
        
        public static string TankExists1 {
            get {
                return ResourceManager.GetString("TankExists1", resourceCulture);
            }
        }
        
        public static string TankGauge {
            get {
                return ResourceManager.GetString("TankGauge", resourceCulture);
            }
        }
        
        public static string TankGauge1 {
            get {
                return ResourceManager.GetString("TankGauge1", resourceCulture);
            }
        }
        
        public static string TankGaugeConfiguration {
            get {
                return ResourceManager.GetString("TankGaugeConfiguration", resourceCulture);
            }
        }
        
        public static string TankGaugeConfiguration1 {
            get {
                return ResourceManager.GetString("TankGaugeConfiguration1", resourceCulture);
            }
        }
        
        public static string TankGaugeData {
            get {
                return ResourceManager.GetString("TankGaugeData", resourceCulture);
            }
        }
        
        public static string TankGaugeData1 {
            get {
                return ResourceManager.GetString("TankGaugeData1", resourceCulture);
            }
        }
        
        public static string TankGaugeInventoryGross {
            get {
                return ResourceManager.GetString("TankGaugeInventoryGross", resourceCulture);
            }
        }
        
        public static string TankGaugeInventoryGross1 {
            get {
                return ResourceManager.GetString("TankGaugeInventoryGross1", resourceCulture);
            }
        }
        
        public static string TankGaugeInventoryNet {
            get {
                return ResourceManager.GetString("TankGaugeInventoryNet", resourceCulture);
            }
        }
        
        public static string TankGaugeInventoryNet1 {
            get {
                return ResourceManager.GetString("TankGaugeInventoryNet1", resourceCulture);
            }
        }
        
        public static string TankGaugeInventoryTime {
            get {
                return ResourceManager.GetString("TankGaugeInventoryTime", resourceCulture);
            }
        }
        
        public static string TankGaugeInventoryTime1 {
            get {
                return ResourceManager.GetString("TankGaugeInventoryTime1", resourceCulture);
            }
        }
        
        public static string TankGaugeInvetDate {
            get {
                return ResourceManager.GetString("TankGaugeInvetDate", resourceCulture);
            }
        }
        
        public static string TankGaugeInvetDate1 {
            get {
                return ResourceManager.GetString("TankGaugeInvetDate1", resourceCulture);
            }
        }
        
        public static string TankGaugeMode {
            get {
                return ResourceManager.GetString("TankGaugeMode", resourceCulture);
            }
        }
        
        public static string TankGaugeMode1 {
            get {
                return ResourceManager.GetString("TankGaugeMode1", resourceCulture);
            }
        }
        
        public static string TankGaugeReports {
            get {
                return ResourceManager.GetString("TankGaugeReports", resourceCulture);
            }
        }
        
        public static string TankGaugeReports1 {
            get {
                return ResourceManager.GetString("TankGaugeReports1", resourceCulture);
            }
        }
        
        public static string TankGaugeSite {
            get {
                return ResourceManager.GetString("TankGaugeSite", resourceCulture);
            }
        }
        
        public static string TankGaugeSite1 {
            get {
                return ResourceManager.GetString("TankGaugeSite1", resourceCulture);
            }
        }
        
        public static string TankGaugeSiteID {
            get {
                return ResourceManager.GetString("TankGaugeSiteID", resourceCulture);
            }
        }
        
        public static string TankGaugeSiteID1 {
            get {
                return ResourceManager.GetString("TankGaugeSiteID1", resourceCulture);
            }
        }
        
        public static string TankGaugeTankID {
            get {
                return ResourceManager.GetString("TankGaugeTankID", resourceCulture);
            }
        }
        
        public static string TankGaugeTankID1 {
            get {
                return ResourceManager.GetString("TankGaugeTankID1", resourceCulture);
            }
        }
        
        public static string TankGaugeTemperature {
            get {
                return ResourceManager.GetString("TankGaugeTemperature", resourceCulture);
            }
        }
        
        public static string TankGaugeTemperature1 {
            get {
                return ResourceManager.GetString("TankGaugeTemperature1", resourceCulture);
            }
        }
        
        public static string TankGaugeUseInRec {
            get {
                return ResourceManager.GetString("TankGaugeUseInRec", resourceCulture);
            }
        }
        
        public static string TankGaugeUseInRec1 {
            get {
                return ResourceManager.GetString("TankGaugeUseInRec1", resourceCulture);
            }
        }
        
        public static string TankId {
            get {
                return ResourceManager.GetString("TankId", resourceCulture);
            }
        }
        
        public static string TankId1 {
            get {
                return ResourceManager.GetString("TankId1", resourceCulture);
            }
        }
        
        public static string TankInformation {
            get {
                return ResourceManager.GetString("TankInformation", resourceCulture);
            }
        }
        
        public static string TankInformation1 {
            get {
                return ResourceManager.GetString("TankInformation1", resourceCulture);
            }
        }
        
        public static string TankPrimaryTank {
            get {
                return ResourceManager.GetString("TankPrimaryTank", resourceCulture);
            }
        }
        
        public static string TankPrimaryTank1 {
            get {
                return ResourceManager.GetString("TankPrimaryTank1", resourceCulture);
            }
        }
        
        public static string Tanks {
            get {
                return ResourceManager.GetString("Tanks", resourceCulture);
            }
        }
        
        public static string Tanks1 {
            get {
                return ResourceManager.GetString("Tanks1", resourceCulture);
            }
        }
        
        public static string TankSecondaryTank {
            get {
                return ResourceManager.GetString("TankSecondaryTank", resourceCulture);
            }
        }
        
        public static string TankSecondaryTank1 {
            get {
                return ResourceManager.GetString("TankSecondaryTank1", resourceCulture);
            }
        }
        
        public static string Tankselect {
            get {
                return ResourceManager.GetString("Tankselect", resourceCulture);
            }
        }
        
        public static string Tankselect1 {
            get {
                return ResourceManager.GetString("Tankselect1", resourceCulture);
            }
        }
        
        public static string TankSiteID {
            get {
                return ResourceManager.GetString("TankSiteID", resourceCulture);
            }
        }
        
        public static string TankSiteID1 {
            get {
                return ResourceManager.GetString("TankSiteID1", resourceCulture);
            }
        }
        
        public static string TankTankID {
            get {
                return ResourceManager.GetString("TankTankID", resourceCulture);
            }
        }
        
        public static string TankTankID1 {
            get {
                return ResourceManager.GetString("TankTankID1", resourceCulture);
            }
        }
        
        public static string TankType {
            get {
                return ResourceManager.GetString("TankType", resourceCulture);
            }
        }
        
        public static string TankType1 {
            get {
                return ResourceManager.GetString("TankType1", resourceCulture);
            }
        }
        
        public static string TChekUploadMsg {
            get {
                return ResourceManager.GetString("TChekUploadMsg", resourceCulture);
            }
        }
        
        public static string TChekUploadMsg1 {
            get {
                return ResourceManager.GetString("TChekUploadMsg1", resourceCulture);
            }
        }
        
        public static string TCPorIP {
            get {
                return ResourceManager.GetString("TCPorIP", resourceCulture);
            }
        }
        
        public static string TCPorIP1 {
            get {
                return ResourceManager.GetString("TCPorIP1", resourceCulture);
            }
        }
        
        public static string TCPorIPInformation {
            get {
                return ResourceManager.GetString("TCPorIPInformation", resourceCulture);
            }
        }
        
        public static string TCPorIPInformation1 {
            get {
                return ResourceManager.GetString("TCPorIPInformation1", resourceCulture);
            }
        }
        
        public static string TechSupport {
            get {
                return ResourceManager.GetString("TechSupport", resourceCulture);
            }
        }
        
        public static string TechSupport1 {
            get {
                return ResourceManager.GetString("TechSupport1", resourceCulture);
            }
        }
        
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        public static string Temperature1 {
            get {
                return ResourceManager.GetString("Temperature1", resourceCulture);
            }
        }
        
        public static string TemplateName {
            get {
                return ResourceManager.GetString("TemplateName", resourceCulture);
            }
        }
    }
}
