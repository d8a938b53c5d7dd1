namespace Resources {
    public partial class PNG3Resource {
        
        public static string ATGPleaseSelect1 {
            get {
                return ResourceManager.GetString("ATGPleaseSelect1", resourceCulture);
            }
        }
        
        public static string ATGReports {
            get {
                return ResourceManager.GetString("ATGReports", resourceCulture);
            }
        }
        
        public static string ATGReports1 {
            get {
                return ResourceManager.GetString("ATGReports1", resourceCulture);
            }
        }
        
        public static string ATGScheduler {
            get {
                return ResourceManager.GetString("ATGScheduler", resourceCulture);
            }
        }
        
        public static string ATGScheduler1 {
            get {
                return ResourceManager.GetString("ATGScheduler1", resourceCulture);
            }
        }
        
        public static string ATGSchedulerConfiguration {
            get {
                return ResourceManager.GetString("ATGSchedulerConfiguration", resourceCulture);
            }
        }
        
        public static string ATGSchedulerConfiguration1 {
            get {
                return ResourceManager.GetString("ATGSchedulerConfiguration1", resourceCulture);
            }
        }
        
        public static string ATGSchedulerStatus {
            get {
                return ResourceManager.GetString("ATGSchedulerStatus", resourceCulture);
            }
        }
        
        public static string ATGSchedulerStatus1 {
            get {
                return ResourceManager.GetString("ATGSchedulerStatus1", resourceCulture);
            }
        }
        
        public static string ATGSiteID {
            get {
                return ResourceManager.GetString("ATGSiteID", resourceCulture);
            }
        }
        
        public static string ATGSiteID1 {
            get {
                return ResourceManager.GetString("ATGSiteID1", resourceCulture);
            }
        }
        
        public static string ATGSiteMsg {
            get {
                return ResourceManager.GetString("ATGSiteMsg", resourceCulture);
            }
        }
        
        public static string ATGSiteMsg1 {
            get {
                return ResourceManager.GetString("ATGSiteMsg1", resourceCulture);
            }
        }
        
        public static string ATGSitePhone {
            get {
                return ResourceManager.GetString("ATGSitePhone", resourceCulture);
            }
        }
        
        public static string ATGSitePhone1 {
            get {
                return ResourceManager.GetString("ATGSitePhone1", resourceCulture);
            }
        }
        
        public static string ATGTankMsg {
            get {
                return ResourceManager.GetString("ATGTankMsg", resourceCulture);
            }
        }
        
        public static string ATGTankMsg1 {
            get {
                return ResourceManager.GetString("ATGTankMsg1", resourceCulture);
            }
        }
        
        public static string ATGTrans {
            get {
                return ResourceManager.GetString("ATGTrans", resourceCulture);
            }
        }
        
        public static string ATGTrans1 {
            get {
                return ResourceManager.GetString("ATGTrans1", resourceCulture);
            }
        }
        
        public static string ATGTransaction {
            get {
                return ResourceManager.GetString("ATGTransaction", resourceCulture);
            }
        }
        
        public static string ATGTransaction1 {
            get {
                return ResourceManager.GetString("ATGTransaction1", resourceCulture);
            }
        }
        
        public static string ATGTransactions {
            get {
                return ResourceManager.GetString("ATGTransactions", resourceCulture);
            }
        }
        
        public static string ATGTransactions1 {
            get {
                return ResourceManager.GetString("ATGTransactions1", resourceCulture);
            }
        }
        
        public static string ATGType {
            get {
                return ResourceManager.GetString("ATGType", resourceCulture);
            }
        }
        
        public static string ATGType1 {
            get {
                return ResourceManager.GetString("ATGType1", resourceCulture);
            }
        }
        
        public static string ATGTypeComSetup {
            get {
                return ResourceManager.GetString("ATGTypeComSetup", resourceCulture);
            }
        }
        
        public static string ATGTypeComSetup1 {
            get {
                return ResourceManager.GetString("ATGTypeComSetup1", resourceCulture);
            }
        }
        
        public static string ATGTypeComSetupt {
            get {
                return ResourceManager.GetString("ATGTypeComSetupt", resourceCulture);
            }
        }
        
        public static string ATGTypeComSetupt1 {
            get {
                return ResourceManager.GetString("ATGTypeComSetupt1", resourceCulture);
            }
        }
        
        public static string ATGTypeConfiguration {
            get {
                return ResourceManager.GetString("ATGTypeConfiguration", resourceCulture);
            }
        }
        
        public static string ATGTypeConfiguration1 {
            get {
                return ResourceManager.GetString("ATGTypeConfiguration1", resourceCulture);
            }
        }
        
        public static string AuditTrail {
            get {
                return ResourceManager.GetString("AuditTrail", resourceCulture);
            }
        }
        
        public static string AuditTrail1 {
            get {
                return ResourceManager.GetString("AuditTrail1", resourceCulture);
            }
        }
        
        public static string AuditTrailAction {
            get {
                return ResourceManager.GetString("AuditTrailAction", resourceCulture);
            }
        }
        
        public static string AuditTrailAction1 {
            get {
                return ResourceManager.GetString("AuditTrailAction1", resourceCulture);
            }
        }
        
        public static string AuditTrailName {
            get {
                return ResourceManager.GetString("AuditTrailName", resourceCulture);
            }
        }
        
        public static string AuditTrailName1 {
            get {
                return ResourceManager.GetString("AuditTrailName1", resourceCulture);
            }
        }
        
        public static string AuditTrailUsrName {
            get {
                return ResourceManager.GetString("AuditTrailUsrName", resourceCulture);
            }
        }
        
        public static string AuditTrailUsrName1 {
            get {
                return ResourceManager.GetString("AuditTrailUsrName1", resourceCulture);
            }
        }
        
        public static string Aug {
            get {
                return ResourceManager.GetString("Aug", resourceCulture);
            }
        }
        
        public static string Aug1 {
            get {
                return ResourceManager.GetString("Aug1", resourceCulture);
            }
        }
        
        public static string AutoflagAllnewandmodifiedcardsforupdate {
            get {
                return ResourceManager.GetString("AutoflagAllnewandmodifiedcardsforupdate", resourceCulture);
            }
        }
        
        public static string AutoflagAllnewandmodifiedcardsforupdate1 {
            get {
                return ResourceManager.GetString("AutoflagAllnewandmodifiedcardsforupdate1", resourceCulture);
            }
        }
        
        public static string AutoFlagCards {
            get {
                return ResourceManager.GetString("AutoFlagCards", resourceCulture);
            }
        }
        
        public static string AutoFlagCards1 {
            get {
                return ResourceManager.GetString("AutoFlagCards1", resourceCulture);
            }
        }
        
        public static string AutogeneratePINwhenaddingnewcard {
            get {
                return ResourceManager.GetString("AutogeneratePINwhenaddingnewcard", resourceCulture);
            }
        }
        
        public static string AutogeneratePINwhenaddingnewcard1 {
            get {
                return ResourceManager.GetString("AutogeneratePINwhenaddingnewcard1", resourceCulture);
            }
        }
        
        public static string Autoimportdataafterpollingsite {
            get {
                return ResourceManager.GetString("Autoimportdataafterpollingsite", resourceCulture);
            }
        }
        
        public static string Autoimportdataafterpollingsite1 {
            get {
                return ResourceManager.GetString("Autoimportdataafterpollingsite1", resourceCulture);
            }
        }
        
        public static string AutoPoll {
            get {
                return ResourceManager.GetString("AutoPoll", resourceCulture);
            }
        }
        
        public static string AutoPoll1 {
            get {
                return ResourceManager.GetString("AutoPoll1", resourceCulture);
            }
        }
        
        public static string Autoupdatecardsafterpolling {
            get {
                return ResourceManager.GetString("Autoupdatecardsafterpolling", resourceCulture);
            }
        }
        
        public static string Autoupdatecardsafterpolling1 {
            get {
                return ResourceManager.GetString("Autoupdatecardsafterpolling1", resourceCulture);
            }
        }
        
        public static string AZ {
            get {
                return ResourceManager.GetString("AZ", resourceCulture);
            }
        }
        
        public static string AZ1 {
            get {
                return ResourceManager.GetString("AZ1", resourceCulture);
            }
        }
        
        public static string B {
            get {
                return ResourceManager.GetString("B", resourceCulture);
            }
        }
        
        public static string B1 {
            get {
                return ResourceManager.GetString("B1", resourceCulture);
            }
        }
        
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }
        
        public static string Backup1 {
            get {
                return ResourceManager.GetString("Backup1", resourceCulture);
            }
        }
        
        public static string BackupCard {
            get {
                return ResourceManager.GetString("BackupCard", resourceCulture);
            }
        }
        
        public static string BackupCard1 {
            get {
                return ResourceManager.GetString("BackupCard1", resourceCulture);
            }
        }
        
        public static string BackupOrRestore {
            get {
                return ResourceManager.GetString("BackupOrRestore", resourceCulture);
            }
        }
        
        public static string BackupOrRestore1 {
            get {
                return ResourceManager.GetString("BackupOrRestore1", resourceCulture);
            }
        }
        
        public static string BackupSite {
            get {
                return ResourceManager.GetString("BackupSite", resourceCulture);
            }
        }
        
        public static string BackupSite1 {
            get {
                return ResourceManager.GetString("BackupSite1", resourceCulture);
            }
        }
        
        public static string BackupSystem {
            get {
                return ResourceManager.GetString("BackupSystem", resourceCulture);
            }
        }
        
        public static string BackupSystem1 {
            get {
                return ResourceManager.GetString("BackupSystem1", resourceCulture);
            }
        }
        
        public static string BadOdometer {
            get {
                return ResourceManager.GetString("BadOdometer", resourceCulture);
            }
        }
        
        public static string BadOdometer1 {
            get {
                return ResourceManager.GetString("BadOdometer1", resourceCulture);
            }
        }
        
        public static string BadOdomTrans {
            get {
                return ResourceManager.GetString("BadOdomTrans", resourceCulture);
            }
        }
        
        public static string BadOdomTrans1 {
            get {
                return ResourceManager.GetString("BadOdomTrans1", resourceCulture);
            }
        }
        
        public static string BaudRate {
            get {
                return ResourceManager.GetString("BaudRate", resourceCulture);
            }
        }
        
        public static string BaudRate1 {
            get {
                return ResourceManager.GetString("BaudRate1", resourceCulture);
            }
        }
        
        public static string Blended {
            get {
                return ResourceManager.GetString("Blended", resourceCulture);
            }
        }
        
        public static string Blended1 {
            get {
                return ResourceManager.GetString("Blended1", resourceCulture);
            }
        }
        
        public static string BlendInformation {
            get {
                return ResourceManager.GetString("BlendInformation", resourceCulture);
            }
        }
        
        public static string BlendInformation1 {
            get {
                return ResourceManager.GetString("BlendInformation1", resourceCulture);
            }
        }
        
        public static string BOL {
            get {
                return ResourceManager.GetString("BOL", resourceCulture);
            }
        }
        
        public static string BOL1 {
            get {
                return ResourceManager.GetString("BOL1", resourceCulture);
            }
        }
        
        public static string BothorAll {
            get {
                return ResourceManager.GetString("BothorAll", resourceCulture);
            }
        }
        
        public static string BothorAll1 {
            get {
                return ResourceManager.GetString("BothorAll1", resourceCulture);
            }
        }
        
        public static string Button {
            get {
                return ResourceManager.GetString("Button", resourceCulture);
            }
        }
        
        public static string Button1 {
            get {
                return ResourceManager.GetString("Button1", resourceCulture);
            }
        }
        
        public static string By {
            get {
                return ResourceManager.GetString("By", resourceCulture);
            }
        }
        
        public static string By1 {
            get {
                return ResourceManager.GetString("By1", resourceCulture);
            }
        }
        
        public static string CalculatedMPGdoesnotmeetrangedefinedforcard {
            get {
                return ResourceManager.GetString("CalculatedMPGdoesnotmeetrangedefinedforcard", resourceCulture);
            }
        }
        
        public static string CalculatedMPGdoesnotmeetrangedefinedforcard1 {
            get {
                return ResourceManager.GetString("CalculatedMPGdoesnotmeetrangedefinedforcard1", resourceCulture);
            }
        }
        
        public static string CalculateMPGforNewtransaction {
            get {
                return ResourceManager.GetString("CalculateMPGforNewtransaction", resourceCulture);
            }
        }
        
        public static string CalculateMPGforNewtransaction1 {
            get {
                return ResourceManager.GetString("CalculateMPGforNewtransaction1", resourceCulture);
            }
        }
        
        public static string CalculateMPGNewRecords {
            get {
                return ResourceManager.GetString("CalculateMPGNewRecords", resourceCulture);
            }
        }
        
        public static string CalculateMPGNewRecords1 {
            get {
                return ResourceManager.GetString("CalculateMPGNewRecords1", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Cancel1 {
            get {
                return ResourceManager.GetString("Cancel1", resourceCulture);
            }
        }
        
        public static string CancelPermission {
            get {
                return ResourceManager.GetString("CancelPermission", resourceCulture);
            }
        }
        
        public static string CancelPermission1 {
            get {
                return ResourceManager.GetString("CancelPermission1", resourceCulture);
            }
        }
        
        public static string CapturedtoFile {
            get {
                return ResourceManager.GetString("CapturedtoFile", resourceCulture);
            }
        }
        
        public static string CapturedtoFile1 {
            get {
                return ResourceManager.GetString("CapturedtoFile1", resourceCulture);
            }
        }
        
        public static string Card1ShortName {
            get {
                return ResourceManager.GetString("Card1ShortName", resourceCulture);
            }
        }
        
        public static string Card1ShortName1 {
            get {
                return ResourceManager.GetString("Card1ShortName1", resourceCulture);
            }
        }
        
        public static string Card1Title {
            get {
                return ResourceManager.GetString("Card1Title", resourceCulture);
            }
        }
        
        public static string Card1Title1 {
            get {
                return ResourceManager.GetString("Card1Title1", resourceCulture);
            }
        }
        
        public static string Card2ShortName {
            get {
                return ResourceManager.GetString("Card2ShortName", resourceCulture);
            }
        }
        
        public static string Card2ShortName1 {
            get {
                return ResourceManager.GetString("Card2ShortName1", resourceCulture);
            }
        }
        
        public static string Card2Title {
            get {
                return ResourceManager.GetString("Card2Title", resourceCulture);
            }
        }
        
        public static string Card2Title1 {
            get {
                return ResourceManager.GetString("Card2Title1", resourceCulture);
            }
        }
        
        public static string CardActivityStatus {
            get {
                return ResourceManager.GetString("CardActivityStatus", resourceCulture);
            }
        }
        
        public static string CardActivityStatus1 {
            get {
                return ResourceManager.GetString("CardActivityStatus1", resourceCulture);
            }
        }
        
        public static string CardAlreadyExist {
            get {
                return ResourceManager.GetString("CardAlreadyExist", resourceCulture);
            }
        }
        
        public static string CardAlreadyExist1 {
            get {
                return ResourceManager.GetString("CardAlreadyExist1", resourceCulture);
            }
        }
        
        public static string CardBackup {
            get {
                return ResourceManager.GetString("CardBackup", resourceCulture);
            }
        }
        
        public static string CardBackup1 {
            get {
                return ResourceManager.GetString("CardBackup1", resourceCulture);
            }
        }
        
        public static string CardBackupFileNotAvailable {
            get {
                return ResourceManager.GetString("CardBackupFileNotAvailable", resourceCulture);
            }
        }
        
        public static string CardBackupFileNotAvailable1 {
            get {
                return ResourceManager.GetString("CardBackupFileNotAvailable1", resourceCulture);
            }
        }
        
        public static string CardBackupMsg {
            get {
                return ResourceManager.GetString("CardBackupMsg", resourceCulture);
            }
        }
        
        public static string CardBackupMsg1 {
            get {
                return ResourceManager.GetString("CardBackupMsg1", resourceCulture);
            }
        }
        
        public static string CardBackUpProcess {
            get {
                return ResourceManager.GetString("CardBackUpProcess", resourceCulture);
            }
        }
        
        public static string CardBackUpProcess1 {
            get {
                return ResourceManager.GetString("CardBackUpProcess1", resourceCulture);
            }
        }
        
        public static string CardBackupStatus {
            get {
                return ResourceManager.GetString("CardBackupStatus", resourceCulture);
            }
        }
        
        public static string CardBackupStatus1 {
            get {
                return ResourceManager.GetString("CardBackupStatus1", resourceCulture);
            }
        }
        
        public static string CardConfiguration {
            get {
                return ResourceManager.GetString("CardConfiguration", resourceCulture);
            }
        }
        
        public static string CardConfiguration1 {
            get {
                return ResourceManager.GetString("CardConfiguration1", resourceCulture);
            }
        }
        
        public static string CardDefault {
            get {
                return ResourceManager.GetString("CardDefault", resourceCulture);
            }
        }
        
        public static string CardDefault1 {
            get {
                return ResourceManager.GetString("CardDefault1", resourceCulture);
            }
        }
        
        public static string CardExistInAccount {
            get {
                return ResourceManager.GetString("CardExistInAccount", resourceCulture);
            }
        }
        
        public static string CardExistInAccount1 {
            get {
                return ResourceManager.GetString("CardExistInAccount1", resourceCulture);
            }
        }
        
        public static string CardFilter {
            get {
                return ResourceManager.GetString("CardFilter", resourceCulture);
            }
        }
        
        public static string CardFilter1 {
            get {
                return ResourceManager.GetString("CardFilter1", resourceCulture);
            }
        }
        
        public static string CardGrideCardNumber {
            get {
                return ResourceManager.GetString("CardGrideCardNumber", resourceCulture);
            }
        }
        
        public static string CardGrideCardNumber1 {
            get {
                return ResourceManager.GetString("CardGrideCardNumber1", resourceCulture);
            }
        }
        
        public static string CardGrideName {
            get {
                return ResourceManager.GetString("CardGrideName", resourceCulture);
            }
        }
        
        public static string CardGrideName1 {
            get {
                return ResourceManager.GetString("CardGrideName1", resourceCulture);
            }
        }
        
        public static string CardGrideSiteId {
            get {
                return ResourceManager.GetString("CardGrideSiteId", resourceCulture);
            }
        }
        
        public static string CardGrideSiteId1 {
            get {
                return ResourceManager.GetString("CardGrideSiteId1", resourceCulture);
            }
        }
        
        public static string CardGrideStatCode {
            get {
                return ResourceManager.GetString("CardGrideStatCode", resourceCulture);
            }
        }
        
        public static string CardGrideStatCode1 {
            get {
                return ResourceManager.GetString("CardGrideStatCode1", resourceCulture);
            }
        }
        
        public static string CardGrideType {
            get {
                return ResourceManager.GetString("CardGrideType", resourceCulture);
            }
        }
        
        public static string CardGrideType1 {
            get {
                return ResourceManager.GetString("CardGrideType1", resourceCulture);
            }
        }
        
        public static string CardImport {
            get {
                return ResourceManager.GetString("CardImport", resourceCulture);
            }
        }
        
        public static string CardImportAccountNotfound {
            get {
                return ResourceManager.GetString("CardImportAccountNotfound", resourceCulture);
            }
        }
        
        public static string CardImportAcctNotMatch {
            get {
                return ResourceManager.GetString("CardImportAcctNotMatch", resourceCulture);
            }
        }
        
        public static string CardImportAlreadyExist1 {
            get {
                return ResourceManager.GetString("CardImportAlreadyExist1", resourceCulture);
            }
        }
        
        public static string CardImportAlreadyExist2 {
            get {
                return ResourceManager.GetString("CardImportAlreadyExist2", resourceCulture);
            }
        }
        
        public static string CardImportAtleastAcct {
            get {
                return ResourceManager.GetString("CardImportAtleastAcct", resourceCulture);
            }
        }
        
        public static string CardImportCardNo {
            get {
                return ResourceManager.GetString("CardImportCardNo", resourceCulture);
            }
        }
        
        public static string CardImportCardStatus {
            get {
                return ResourceManager.GetString("CardImportCardStatus", resourceCulture);
            }
        }
        
        public static string CardImportCardStatusNotMatching {
            get {
                return ResourceManager.GetString("CardImportCardStatusNotMatching", resourceCulture);
            }
        }
        
        public static string CardImportCardType1 {
            get {
                return ResourceManager.GetString("CardImportCardType1", resourceCulture);
            }
        }
        
        public static string CardImportCardType2 {
            get {
                return ResourceManager.GetString("CardImportCardType2", resourceCulture);
            }
        }
        
        public static string CardImportCloseTemplate {
            get {
                return ResourceManager.GetString("CardImportCloseTemplate", resourceCulture);
            }
        }
        
        public static string CardImportDailyAlloc {
            get {
                return ResourceManager.GetString("CardImportDailyAlloc", resourceCulture);
            }
        }
        
        public static string CardImportDailyFueling {
            get {
                return ResourceManager.GetString("CardImportDailyFueling", resourceCulture);
            }
        }
        
        public static string CardImportDownload {
            get {
                return ResourceManager.GetString("CardImportDownload", resourceCulture);
            }
        }
        
        public static string CardImportDupliacteCard {
            get {
                return ResourceManager.GetString("CardImportDupliacteCard", resourceCulture);
            }
        }
        
        public static string CardImportEntry1 {
            get {
                return ResourceManager.GetString("CardImportEntry1", resourceCulture);
            }
        }
        
        public static string CardImportEntry2 {
            get {
                return ResourceManager.GetString("CardImportEntry2", resourceCulture);
            }
        }
        
        public static string CardImportEntry3 {
            get {
                return ResourceManager.GetString("CardImportEntry3", resourceCulture);
            }
        }
        
        public static string CardImportEstimatedMPG {
            get {
                return ResourceManager.GetString("CardImportEstimatedMPG", resourceCulture);
            }
        }
        
        public static string CardImportExpDate {
            get {
                return ResourceManager.GetString("CardImportExpDate", resourceCulture);
            }
        }
        
        public static string CardImportFailToDownLoad {
            get {
                return ResourceManager.GetString("CardImportFailToDownLoad", resourceCulture);
            }
        }
        
        public static string CardImportFuelZone {
            get {
                return ResourceManager.GetString("CardImportFuelZone", resourceCulture);
            }
        }
        
        public static string CardImportGlobalCard1 {
            get {
                return ResourceManager.GetString("CardImportGlobalCard1", resourceCulture);
            }
        }
        
        public static string CardImportGlobalCard2 {
            get {
                return ResourceManager.GetString("CardImportGlobalCard2", resourceCulture);
            }
        }
        
        public static string CardImportHead {
            get {
                return ResourceManager.GetString("CardImportHead", resourceCulture);
            }
        }
        
        public static string CardImportInvalidTemplate {
            get {
                return ResourceManager.GetString("CardImportInvalidTemplate", resourceCulture);
            }
        }
        
        public static string CardImportLowerOdom {
            get {
                return ResourceManager.GetString("CardImportLowerOdom", resourceCulture);
            }
        }
        
        public static string CardImportMethodForce {
            get {
                return ResourceManager.GetString("CardImportMethodForce", resourceCulture);
            }
        }
        
        public static string CardImportMicrosoftExcel {
            get {
                return ResourceManager.GetString("CardImportMicrosoftExcel", resourceCulture);
            }
        }
        
        public static string CardImportMicrosoftNotInstalled {
            get {
                return ResourceManager.GetString("CardImportMicrosoftNotInstalled", resourceCulture);
            }
        }
        
        public static string CardImportModifyExcel {
            get {
                return ResourceManager.GetString("CardImportModifyExcel", resourceCulture);
            }
        }
        
        public static string CardImportMonthlyAlloc {
            get {
                return ResourceManager.GetString("CardImportMonthlyAlloc", resourceCulture);
            }
        }
        
        public static string CardImportMPGRange {
            get {
                return ResourceManager.GetString("CardImportMPGRange", resourceCulture);
            }
        }
        
        public static string CardImportNoCardStatus {
            get {
                return ResourceManager.GetString("CardImportNoCardStatus", resourceCulture);
            }
        }
        
        public static string CardImportNoCardType {
            get {
                return ResourceManager.GetString("CardImportNoCardType", resourceCulture);
            }
        }
        
        public static string CardImportNoFuel {
            get {
                return ResourceManager.GetString("CardImportNoFuel", resourceCulture);
            }
        }
        
        public static string CardImportNoRecords {
            get {
                return ResourceManager.GetString("CardImportNoRecords", resourceCulture);
            }
        }
        
        public static string CardImportNoRecordsSaved {
            get {
                return ResourceManager.GetString("CardImportNoRecordsSaved", resourceCulture);
            }
        }
        
        public static string CardImportPin {
            get {
                return ResourceManager.GetString("CardImportPin", resourceCulture);
            }
        }
        
        public static string CardImportProReason {
            get {
                return ResourceManager.GetString("CardImportProReason", resourceCulture);
            }
        }
        
        public static string CardImportQtyReason {
            get {
                return ResourceManager.GetString("CardImportQtyReason", resourceCulture);
            }
        }
        
        public static string CardImportReason {
            get {
                return ResourceManager.GetString("CardImportReason", resourceCulture);
            }
        }
        
        public static string CardImportRecordSaved {
            get {
                return ResourceManager.GetString("CardImportRecordSaved", resourceCulture);
            }
        }
        
        public static string CardImportSelectAllSites {
            get {
                return ResourceManager.GetString("CardImportSelectAllSites", resourceCulture);
            }
        }
        
        public static string CardImportSelectList {
            get {
                return ResourceManager.GetString("CardImportSelectList", resourceCulture);
            }
        }
        
        public static string CardImportStep1 {
            get {
                return ResourceManager.GetString("CardImportStep1", resourceCulture);
            }
        }
        
        public static string CardImportStep2 {
            get {
                return ResourceManager.GetString("CardImportStep2", resourceCulture);
            }
        }
        
        public static string CardImportStep3 {
            get {
                return ResourceManager.GetString("CardImportStep3", resourceCulture);
            }
        }
        
        public static string CardImportStep4 {
            get {
                return ResourceManager.GetString("CardImportStep4", resourceCulture);
            }
        }
        
        public static string CardImportStep5 {
            get {
                return ResourceManager.GetString("CardImportStep5", resourceCulture);
            }
        }
        
        public static string CardImportStep6 {
            get {
                return ResourceManager.GetString("CardImportStep6", resourceCulture);
            }
        }
        
        public static string CardImportStepAccts {
            get {
                return ResourceManager.GetString("CardImportStepAccts", resourceCulture);
            }
        }
        
        public static string CardImportStepFuelZone {
            get {
                return ResourceManager.GetString("CardImportStepFuelZone", resourceCulture);
            }
        }
        
        public static string CardImportStepProdRest {
            get {
                return ResourceManager.GetString("CardImportStepProdRest", resourceCulture);
            }
        }
        
        public static string CardImportStepProducts {
            get {
                return ResourceManager.GetString("CardImportStepProducts", resourceCulture);
            }
        }
        
        public static string CardImportStepSites {
            get {
                return ResourceManager.GetString("CardImportStepSites", resourceCulture);
            }
        }
        
        public static string CardImportStepTanks {
            get {
                return ResourceManager.GetString("CardImportStepTanks", resourceCulture);
            }
        }
        
        public static string CardImportUpperOdom {
            get {
                return ResourceManager.GetString("CardImportUpperOdom", resourceCulture);
            }
        }
        
        public static string CardImportVerify1 {
            get {
                return ResourceManager.GetString("CardImportVerify1", resourceCulture);
            }
        }
        
        public static string CardImportVerify2 {
            get {
                return ResourceManager.GetString("CardImportVerify2", resourceCulture);
            }
        }
        
        public static string CardImportVerify3 {
            get {
                return ResourceManager.GetString("CardImportVerify3", resourceCulture);
            }
        }
        
        public static string CardImportWarningLimit {
            get {
                return ResourceManager.GetString("CardImportWarningLimit", resourceCulture);
            }
        }
        
        public static string CardInfo {
            get {
                return ResourceManager.GetString("CardInfo", resourceCulture);
            }
        }
        
        public static string CardInfo1 {
            get {
                return ResourceManager.GetString("CardInfo1", resourceCulture);
            }
        }
        
        public static string CardMangementOperations {
            get {
                return ResourceManager.GetString("CardMangementOperations", resourceCulture);
            }
        }
        
        public static string CardMangementOperations1 {
            get {
                return ResourceManager.GetString("CardMangementOperations1", resourceCulture);
            }
        }
        
        public static string CardMessage {
            get {
                return ResourceManager.GetString("CardMessage", resourceCulture);
            }
        }
        
        public static string CardMessage1 {
            get {
                return ResourceManager.GetString("CardMessage1", resourceCulture);
            }
        }
        
        public static string CardNumber {
            get {
                return ResourceManager.GetString("CardNumber", resourceCulture);
            }
        }
        
        public static string CardNumber1 {
            get {
                return ResourceManager.GetString("CardNumber1", resourceCulture);
            }
        }
        
        public static string CardReports {
            get {
                return ResourceManager.GetString("CardReports", resourceCulture);
            }
        }
        
        public static string CardReports1 {
            get {
                return ResourceManager.GetString("CardReports1", resourceCulture);
            }
        }
        
        public static string CardRepriceAddress {
            get {
                return ResourceManager.GetString("CardRepriceAddress", resourceCulture);
            }
        }
        
        public static string CardRepriceAddress1 {
            get {
                return ResourceManager.GetString("CardRepriceAddress1", resourceCulture);
            }
        }
        
        public static string CardRepriceName {
            get {
                return ResourceManager.GetString("CardRepriceName", resourceCulture);
            }
        }
        
        public static string CardRepriceName1 {
            get {
                return ResourceManager.GetString("CardRepriceName1", resourceCulture);
            }
        }
        
        public static string CardRepriceTransaction {
            get {
                return ResourceManager.GetString("CardRepriceTransaction", resourceCulture);
            }
        }
        
        public static string CardRepriceTransaction1 {
            get {
                return ResourceManager.GetString("CardRepriceTransaction1", resourceCulture);
            }
        }
        
        public static string CardResendMsg {
            get {
                return ResourceManager.GetString("CardResendMsg", resourceCulture);
            }
        }
        
        public static string CardResendMsg1 {
            get {
                return ResourceManager.GetString("CardResendMsg1", resourceCulture);
            }
        }
        
        public static string CardRestore {
            get {
                return ResourceManager.GetString("CardRestore", resourceCulture);
            }
        }
        
        public static string CardRestore1 {
            get {
                return ResourceManager.GetString("CardRestore1", resourceCulture);
            }
        }
        
        public static string CardRestoreMsg {
            get {
                return ResourceManager.GetString("CardRestoreMsg", resourceCulture);
            }
        }
        
        public static string CardRestoreMsg1 {
            get {
                return ResourceManager.GetString("CardRestoreMsg1", resourceCulture);
            }
        }
        
        public static string CardRestoreProcess {
            get {
                return ResourceManager.GetString("CardRestoreProcess", resourceCulture);
            }
        }
        
        public static string CardRestoreProcess1 {
            get {
                return ResourceManager.GetString("CardRestoreProcess1", resourceCulture);
            }
        }
        
        public static string CardRestoreStatus {
            get {
                return ResourceManager.GetString("CardRestoreStatus", resourceCulture);
            }
        }
        
        public static string CardRestoreStatus1 {
            get {
                return ResourceManager.GetString("CardRestoreStatus1", resourceCulture);
            }
        }
        
        public static string Cards {
            get {
                return ResourceManager.GetString("Cards", resourceCulture);
            }
        }
        
        public static string Cards1 {
            get {
                return ResourceManager.GetString("Cards1", resourceCulture);
            }
        }
        
        public static string CardsInfo {
            get {
                return ResourceManager.GetString("CardsInfo", resourceCulture);
            }
        }
        
        public static string CardsInfo1 {
            get {
                return ResourceManager.GetString("CardsInfo1", resourceCulture);
            }
        }
        
        public static string CardStatus {
            get {
                return ResourceManager.GetString("CardStatus", resourceCulture);
            }
        }
        
        public static string CardStatus1 {
            get {
                return ResourceManager.GetString("CardStatus1", resourceCulture);
            }
        }
        
        public static string CardSwitches {
            get {
                return ResourceManager.GetString("CardSwitches", resourceCulture);
            }
        }
        
        public static string CardSwitches1 {
            get {
                return ResourceManager.GetString("CardSwitches1", resourceCulture);
            }
        }
        
        public static string CardTerminalTransaction {
            get {
                return ResourceManager.GetString("CardTerminalTransaction", resourceCulture);
            }
        }
        
        public static string CardTerminalTransaction1 {
            get {
                return ResourceManager.GetString("CardTerminalTransaction1", resourceCulture);
            }
        }
        
        public static string CardType {
            get {
                return ResourceManager.GetString("CardType", resourceCulture);
            }
        }
        
        public static string CardType1 {
            get {
                return ResourceManager.GetString("CardType1", resourceCulture);
            }
        }
    }
}
