namespace Resources {
    using System;
    
    
    public partial class PNG3Resource {
        
        public static string Samedigitenteredmultipletimeex111119999991 {
            get {
                return ResourceManager.GetString("Samedigitenteredmultipletimeex111119999991", resourceCulture);
            }
        }
        
        public static string SamePasswords {
            get {
                return ResourceManager.GetString("SamePasswords", resourceCulture);
            }
        }
        
        public static string SamePasswords1 {
            get {
                return ResourceManager.GetString("SamePasswords1", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string Save1 {
            get {
                return ResourceManager.GetString("Save1", resourceCulture);
            }
        }
        
        public static string ScedulerPollId {
            get {
                return ResourceManager.GetString("ScedulerPollId", resourceCulture);
            }
        }
        
        public static string ScedulerPollId1 {
            get {
                return ResourceManager.GetString("ScedulerPollId1", resourceCulture);
            }
        }
        
        public static string Scheduler {
            get {
                return ResourceManager.GetString("Scheduler", resourceCulture);
            }
        }
        
        public static string Scheduler1 {
            get {
                return ResourceManager.GetString("Scheduler1", resourceCulture);
            }
        }
        
        public static string SchedulerEnable {
            get {
                return ResourceManager.GetString("SchedulerEnable", resourceCulture);
            }
        }
        
        public static string SchedulerEnable1 {
            get {
                return ResourceManager.GetString("SchedulerEnable1", resourceCulture);
            }
        }
        
        public static string SchedulerEventName {
            get {
                return ResourceManager.GetString("SchedulerEventName", resourceCulture);
            }
        }
        
        public static string SchedulerEventName1 {
            get {
                return ResourceManager.GetString("SchedulerEventName1", resourceCulture);
            }
        }
        
        public static string SchedulerEvnt {
            get {
                return ResourceManager.GetString("SchedulerEvnt", resourceCulture);
            }
        }
        
        public static string SchedulerEvnt1 {
            get {
                return ResourceManager.GetString("SchedulerEvnt1", resourceCulture);
            }
        }
        
        public static string SchedulerEvnts {
            get {
                return ResourceManager.GetString("SchedulerEvnts", resourceCulture);
            }
        }
        
        public static string SchedulerEvnts1 {
            get {
                return ResourceManager.GetString("SchedulerEvnts1", resourceCulture);
            }
        }
        
        public static string SchedulerExecMsg {
            get {
                return ResourceManager.GetString("SchedulerExecMsg", resourceCulture);
            }
        }
        
        public static string SchedulerExecMsg1 {
            get {
                return ResourceManager.GetString("SchedulerExecMsg1", resourceCulture);
            }
        }
        
        public static string SchedulerExecMsg11 {
            get {
                return ResourceManager.GetString("SchedulerExecMsg11", resourceCulture);
            }
        }
        
        public static string SchedulerExecMsg2 {
            get {
                return ResourceManager.GetString("SchedulerExecMsg2", resourceCulture);
            }
        }
        
        public static string SchedulerExecuteEvent {
            get {
                return ResourceManager.GetString("SchedulerExecuteEvent", resourceCulture);
            }
        }
        
        public static string SchedulerExecuteEvent1 {
            get {
                return ResourceManager.GetString("SchedulerExecuteEvent1", resourceCulture);
            }
        }
        
        public static string SchedulerExists {
            get {
                return ResourceManager.GetString("SchedulerExists", resourceCulture);
            }
        }
        
        public static string SchedulerExists1 {
            get {
                return ResourceManager.GetString("SchedulerExists1", resourceCulture);
            }
        }
        
        public static string SchedulerLastResult {
            get {
                return ResourceManager.GetString("SchedulerLastResult", resourceCulture);
            }
        }
        
        public static string SchedulerLastResult1 {
            get {
                return ResourceManager.GetString("SchedulerLastResult1", resourceCulture);
            }
        }
        
        public static string SchedulerLinkPrevious {
            get {
                return ResourceManager.GetString("SchedulerLinkPrevious", resourceCulture);
            }
        }
        
        public static string SchedulerLinkPrevious1 {
            get {
                return ResourceManager.GetString("SchedulerLinkPrevious1", resourceCulture);
            }
        }
        
        public static string SchedulerMonth {
            get {
                return ResourceManager.GetString("SchedulerMonth", resourceCulture);
            }
        }
        
        public static string SchedulerMonth1 {
            get {
                return ResourceManager.GetString("SchedulerMonth1", resourceCulture);
            }
        }
        
        public static string SchedulerNextDue {
            get {
                return ResourceManager.GetString("SchedulerNextDue", resourceCulture);
            }
        }
        
        public static string SchedulerNextDue1 {
            get {
                return ResourceManager.GetString("SchedulerNextDue1", resourceCulture);
            }
        }
        
        public static string SchedulerPollId {
            get {
                return ResourceManager.GetString("SchedulerPollId", resourceCulture);
            }
        }
        
        public static string SchedulerPollId1 {
            get {
                return ResourceManager.GetString("SchedulerPollId1", resourceCulture);
            }
        }
        
        public static string SchedulerRetries {
            get {
                return ResourceManager.GetString("SchedulerRetries", resourceCulture);
            }
        }
        
        public static string SchedulerRetries1 {
            get {
                return ResourceManager.GetString("SchedulerRetries1", resourceCulture);
            }
        }
        
        public static string SchedulerSite {
            get {
                return ResourceManager.GetString("SchedulerSite", resourceCulture);
            }
        }
        
        public static string SchedulerSite1 {
            get {
                return ResourceManager.GetString("SchedulerSite1", resourceCulture);
            }
        }
        
        public static string SchedulerStaus {
            get {
                return ResourceManager.GetString("SchedulerStaus", resourceCulture);
            }
        }
        
        public static string SchedulerStaus1 {
            get {
                return ResourceManager.GetString("SchedulerStaus1", resourceCulture);
            }
        }
        
        public static string SchedulerweekDays {
            get {
                return ResourceManager.GetString("SchedulerweekDays", resourceCulture);
            }
        }
        
        public static string SchedulerweekDays1 {
            get {
                return ResourceManager.GetString("SchedulerweekDays1", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string Search1 {
            get {
                return ResourceManager.GetString("Search1", resourceCulture);
            }
        }
        
        public static string SearchDateFormat {
            get {
                return ResourceManager.GetString("SearchDateFormat", resourceCulture);
            }
        }
        
        public static string SearchDateFormat1 {
            get {
                return ResourceManager.GetString("SearchDateFormat1", resourceCulture);
            }
        }
        
        public static string SearchValidDate {
            get {
                return ResourceManager.GetString("SearchValidDate", resourceCulture);
            }
        }
        
        public static string SearchValidDate1 {
            get {
                return ResourceManager.GetString("SearchValidDate1", resourceCulture);
            }
        }
        
        public static string SearchValidDay {
            get {
                return ResourceManager.GetString("SearchValidDay", resourceCulture);
            }
        }
        
        public static string SearchValidDay1 {
            get {
                return ResourceManager.GetString("SearchValidDay1", resourceCulture);
            }
        }
        
        public static string SearchValidMonth {
            get {
                return ResourceManager.GetString("SearchValidMonth", resourceCulture);
            }
        }
        
        public static string SearchValidMonth1 {
            get {
                return ResourceManager.GetString("SearchValidMonth1", resourceCulture);
            }
        }
        
        public static string SearchValidYear {
            get {
                return ResourceManager.GetString("SearchValidYear", resourceCulture);
            }
        }
        
        public static string SearchValidYear1 {
            get {
                return ResourceManager.GetString("SearchValidYear1", resourceCulture);
            }
        }
        
        public static string SecondaryNumber {
            get {
                return ResourceManager.GetString("SecondaryNumber", resourceCulture);
            }
        }
        
        public static string SecondaryNumber1 {
            get {
                return ResourceManager.GetString("SecondaryNumber1", resourceCulture);
            }
        }
        
        public static string SecondaryTankID {
            get {
                return ResourceManager.GetString("SecondaryTankID", resourceCulture);
            }
        }
        
        public static string SecondaryTankID1 {
            get {
                return ResourceManager.GetString("SecondaryTankID1", resourceCulture);
            }
        }
        
        public static string SecondLanguage {
            get {
                return ResourceManager.GetString("SecondLanguage", resourceCulture);
            }
        }
        
        public static string SecondLanguage1 {
            get {
                return ResourceManager.GetString("SecondLanguage1", resourceCulture);
            }
        }
        
        public static string SecondsRange {
            get {
                return ResourceManager.GetString("SecondsRange", resourceCulture);
            }
        }
        
        public static string SecondsRange1 {
            get {
                return ResourceManager.GetString("SecondsRange1", resourceCulture);
            }
        }
        
        public static string SecTankId {
            get {
                return ResourceManager.GetString("SecTankId", resourceCulture);
            }
        }
        
        public static string SecTankId1 {
            get {
                return ResourceManager.GetString("SecTankId1", resourceCulture);
            }
        }
        
        public static string SecurePassword {
            get {
                return ResourceManager.GetString("SecurePassword", resourceCulture);
            }
        }
        
        public static string SecurePassword1 {
            get {
                return ResourceManager.GetString("SecurePassword1", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string Select1 {
            get {
                return ResourceManager.GetString("Select1", resourceCulture);
            }
        }
        
        public static string SelectAcctId {
            get {
                return ResourceManager.GetString("SelectAcctId", resourceCulture);
            }
        }
        
        public static string SelectAcctId1 {
            get {
                return ResourceManager.GetString("SelectAcctId1", resourceCulture);
            }
        }
        
        public static string SelectActivity {
            get {
                return ResourceManager.GetString("SelectActivity", resourceCulture);
            }
        }
        
        public static string SelectActivity1 {
            get {
                return ResourceManager.GetString("SelectActivity1", resourceCulture);
            }
        }
        
        public static string SelectActNumber {
            get {
                return ResourceManager.GetString("SelectActNumber", resourceCulture);
            }
        }
        
        public static string SelectActNumber1 {
            get {
                return ResourceManager.GetString("SelectActNumber1", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectAll1 {
            get {
                return ResourceManager.GetString("SelectAll1", resourceCulture);
            }
        }
        
        public static string SelectasinglerowtovieweditorSelectasinglerowtovieweditordelete {
            get {
                return ResourceManager.GetString("SelectasinglerowtovieweditorSelectasinglerowtovieweditordelete", resourceCulture);
            }
        }
        
        public static string SelectasinglerowtovieweditorSelectasinglerowtovieweditordelete1 {
            get {
                return ResourceManager.GetString("SelectasinglerowtovieweditorSelectasinglerowtovieweditordelete1", resourceCulture);
            }
        }
        
        public static string SelectCardNumber {
            get {
                return ResourceManager.GetString("SelectCardNumber", resourceCulture);
            }
        }
        
        public static string SelectCardNumber1 {
            get {
                return ResourceManager.GetString("SelectCardNumber1", resourceCulture);
            }
        }
        
        public static string SelectCardStatus {
            get {
                return ResourceManager.GetString("SelectCardStatus", resourceCulture);
            }
        }
        
        public static string SelectCardStatus1 {
            get {
                return ResourceManager.GetString("SelectCardStatus1", resourceCulture);
            }
        }
        
        public static string SelectCardType {
            get {
                return ResourceManager.GetString("SelectCardType", resourceCulture);
            }
        }
        
        public static string SelectCardType1 {
            get {
                return ResourceManager.GetString("SelectCardType1", resourceCulture);
            }
        }
        
        public static string SelectCrdNum {
            get {
                return ResourceManager.GetString("SelectCrdNum", resourceCulture);
            }
        }
        
        public static string SelectCrdNum1 {
            get {
                return ResourceManager.GetString("SelectCrdNum1", resourceCulture);
            }
        }
        
        public static string SelectCustomTemplate {
            get {
                return ResourceManager.GetString("SelectCustomTemplate", resourceCulture);
            }
        }
        
        public static string SelectDate {
            get {
                return ResourceManager.GetString("SelectDate", resourceCulture);
            }
        }
        
        public static string SelectDate1 {
            get {
                return ResourceManager.GetString("SelectDate1", resourceCulture);
            }
        }
        
        public static string SelectDay {
            get {
                return ResourceManager.GetString("SelectDay", resourceCulture);
            }
        }
        
        public static string SelectDay1 {
            get {
                return ResourceManager.GetString("SelectDay1", resourceCulture);
            }
        }
        
        public static string SelectDeliveyDate {
            get {
                return ResourceManager.GetString("SelectDeliveyDate", resourceCulture);
            }
        }
        
        public static string SelectDeliveyDate1 {
            get {
                return ResourceManager.GetString("SelectDeliveyDate1", resourceCulture);
            }
        }
        
        public static string SelectDrvr {
            get {
                return ResourceManager.GetString("SelectDrvr", resourceCulture);
            }
        }
        
        public static string SelectDrvr1 {
            get {
                return ResourceManager.GetString("SelectDrvr1", resourceCulture);
            }
        }
        
        public static string SelectEndCrdNum {
            get {
                return ResourceManager.GetString("SelectEndCrdNum", resourceCulture);
            }
        }
        
        public static string SelectEndCrdNum1 {
            get {
                return ResourceManager.GetString("SelectEndCrdNum1", resourceCulture);
            }
        }
        
        public static string SelectEndDate {
            get {
                return ResourceManager.GetString("SelectEndDate", resourceCulture);
            }
        }
        
        public static string SelectEndDate1 {
            get {
                return ResourceManager.GetString("SelectEndDate1", resourceCulture);
            }
        }
        
        public static string SelectEventType {
            get {
                return ResourceManager.GetString("SelectEventType", resourceCulture);
            }
        }
        
        public static string SelectEventType1 {
            get {
                return ResourceManager.GetString("SelectEventType1", resourceCulture);
            }
        }
        
        public static string SelectExecInterval {
            get {
                return ResourceManager.GetString("SelectExecInterval", resourceCulture);
            }
        }
        
        public static string SelectExecInterval1 {
            get {
                return ResourceManager.GetString("SelectExecInterval1", resourceCulture);
            }
        }
        
        public static string SelectExportFile {
            get {
                return ResourceManager.GetString("SelectExportFile", resourceCulture);
            }
        }
        
        public static string SelectExportFile1 {
            get {
                return ResourceManager.GetString("SelectExportFile1", resourceCulture);
            }
        }
        
        public static string SelectFileUpload {
            get {
                return ResourceManager.GetString("SelectFileUpload", resourceCulture);
            }
        }
        
        public static string SelectFileUpload1 {
            get {
                return ResourceManager.GetString("SelectFileUpload1", resourceCulture);
            }
        }
        
        public static string SelectFilterType {
            get {
                return ResourceManager.GetString("SelectFilterType", resourceCulture);
            }
        }
        
        public static string SelectFilterType1 {
            get {
                return ResourceManager.GetString("SelectFilterType1", resourceCulture);
            }
        }
        
        public static string SelectFscType {
            get {
                return ResourceManager.GetString("SelectFscType", resourceCulture);
            }
        }
        
        public static string SelectFscType1 {
            get {
                return ResourceManager.GetString("SelectFscType1", resourceCulture);
            }
        }
        
        public static string SelectGroup {
            get {
                return ResourceManager.GetString("SelectGroup", resourceCulture);
            }
        }
        
        public static string SelectGroup1 {
            get {
                return ResourceManager.GetString("SelectGroup1", resourceCulture);
            }
        }
        
        public static string SelectGrpUser {
            get {
                return ResourceManager.GetString("SelectGrpUser", resourceCulture);
            }
        }
        
        public static string SelectGrpUser1 {
            get {
                return ResourceManager.GetString("SelectGrpUser1", resourceCulture);
            }
        }
        
        public static string SelectInventoryDate {
            get {
                return ResourceManager.GetString("SelectInventoryDate", resourceCulture);
            }
        }
        
        public static string SelectInventoryDate1 {
            get {
                return ResourceManager.GetString("SelectInventoryDate1", resourceCulture);
            }
        }
        
        public static string SelectLanguage {
            get {
                return ResourceManager.GetString("SelectLanguage", resourceCulture);
            }
        }
        
        public static string SelectLanguage1 {
            get {
                return ResourceManager.GetString("SelectLanguage1", resourceCulture);
            }
        }
        
        public static string SelectModuleName {
            get {
                return ResourceManager.GetString("SelectModuleName", resourceCulture);
            }
        }
        
        public static string SelectModuleName1 {
            get {
                return ResourceManager.GetString("SelectModuleName1", resourceCulture);
            }
        }
        
        public static string SelectModules {
            get {
                return ResourceManager.GetString("SelectModules", resourceCulture);
            }
        }
        
        public static string SelectModules1 {
            get {
                return ResourceManager.GetString("SelectModules1", resourceCulture);
            }
        }
        
        public static string SelectNone {
            get {
                return ResourceManager.GetString("SelectNone", resourceCulture);
            }
        }
        
        public static string SelectNone1 {
            get {
                return ResourceManager.GetString("SelectNone1", resourceCulture);
            }
        }
        
        public static string SelectOneEmail {
            get {
                return ResourceManager.GetString("SelectOneEmail", resourceCulture);
            }
        }
        
        public static string SelectOneRpt {
            get {
                return ResourceManager.GetString("SelectOneRpt", resourceCulture);
            }
        }
        
        public static string SelectOneRpt1 {
            get {
                return ResourceManager.GetString("SelectOneRpt1", resourceCulture);
            }
        }
        
        public static string SelectOneSite {
            get {
                return ResourceManager.GetString("SelectOneSite", resourceCulture);
            }
        }
        
        public static string SelectOneSite1 {
            get {
                return ResourceManager.GetString("SelectOneSite1", resourceCulture);
            }
        }
        
        public static string SelectOption {
            get {
                return ResourceManager.GetString("SelectOption", resourceCulture);
            }
        }
        
        public static string SelectOption1 {
            get {
                return ResourceManager.GetString("SelectOption1", resourceCulture);
            }
        }
        
        public static string SelectPageSize {
            get {
                return ResourceManager.GetString("SelectPageSize", resourceCulture);
            }
        }
        
        public static string SelectPageSize1 {
            get {
                return ResourceManager.GetString("SelectPageSize1", resourceCulture);
            }
        }
        
        public static string SelectProd {
            get {
                return ResourceManager.GetString("SelectProd", resourceCulture);
            }
        }
        
        public static string SelectProd1 {
            get {
                return ResourceManager.GetString("SelectProd1", resourceCulture);
            }
        }
        
        public static string SelectProduct {
            get {
                return ResourceManager.GetString("SelectProduct", resourceCulture);
            }
        }
        
        public static string SelectProduct1 {
            get {
                return ResourceManager.GetString("SelectProduct1", resourceCulture);
            }
        }
        
        public static string SelectPump {
            get {
                return ResourceManager.GetString("SelectPump", resourceCulture);
            }
        }
        
        public static string SelectPump1 {
            get {
                return ResourceManager.GetString("SelectPump1", resourceCulture);
            }
        }
        
        public static string SelectRpt {
            get {
                return ResourceManager.GetString("SelectRpt", resourceCulture);
            }
        }
        
        public static string SelectRpt1 {
            get {
                return ResourceManager.GetString("SelectRpt1", resourceCulture);
            }
        }
        
        public static string SelectRptFile {
            get {
                return ResourceManager.GetString("SelectRptFile", resourceCulture);
            }
        }
        
        public static string SelectRptFile1 {
            get {
                return ResourceManager.GetString("SelectRptFile1", resourceCulture);
            }
        }
        
        public static string SelectRptType {
            get {
                return ResourceManager.GetString("SelectRptType", resourceCulture);
            }
        }
        
        public static string SelectRptType1 {
            get {
                return ResourceManager.GetString("SelectRptType1", resourceCulture);
            }
        }
        
        public static string SelectSessionTime {
            get {
                return ResourceManager.GetString("SelectSessionTime", resourceCulture);
            }
        }
        
        public static string SelectSessionTime1 {
            get {
                return ResourceManager.GetString("SelectSessionTime1", resourceCulture);
            }
        }
        
        public static string SelectSiteId {
            get {
                return ResourceManager.GetString("SelectSiteId", resourceCulture);
            }
        }
        
        public static string SelectSiteId1 {
            get {
                return ResourceManager.GetString("SelectSiteId1", resourceCulture);
            }
        }
        
        public static string SelectSiteMgr {
            get {
                return ResourceManager.GetString("SelectSiteMgr", resourceCulture);
            }
        }
        
        public static string SelectSiteMgr1 {
            get {
                return ResourceManager.GetString("SelectSiteMgr1", resourceCulture);
            }
        }
        
        public static string SelectStrtCrdNum {
            get {
                return ResourceManager.GetString("SelectStrtCrdNum", resourceCulture);
            }
        }
        
        public static string SelectStrtCrdNum1 {
            get {
                return ResourceManager.GetString("SelectStrtCrdNum1", resourceCulture);
            }
        }
        
        public static string SelectStrtDate {
            get {
                return ResourceManager.GetString("SelectStrtDate", resourceCulture);
            }
        }
        
        public static string SelectStrtDate1 {
            get {
                return ResourceManager.GetString("SelectStrtDate1", resourceCulture);
            }
        }
        
        public static string SelectTankId {
            get {
                return ResourceManager.GetString("SelectTankId", resourceCulture);
            }
        }
        
        public static string SelectTankId1 {
            get {
                return ResourceManager.GetString("SelectTankId1", resourceCulture);
            }
        }
        
        public static string SelectTankType {
            get {
                return ResourceManager.GetString("SelectTankType", resourceCulture);
            }
        }
        
        public static string SelectTankType1 {
            get {
                return ResourceManager.GetString("SelectTankType1", resourceCulture);
            }
        }
        
        public static string SelectTChekFile {
            get {
                return ResourceManager.GetString("SelectTChekFile", resourceCulture);
            }
        }
        
        public static string SelectTChekFile1 {
            get {
                return ResourceManager.GetString("SelectTChekFile1", resourceCulture);
            }
        }
        
        public static string SelecttheSiteID {
            get {
                return ResourceManager.GetString("SelecttheSiteID", resourceCulture);
            }
        }
        
        public static string SelecttheSiteID1 {
            get {
                return ResourceManager.GetString("SelecttheSiteID1", resourceCulture);
            }
        }
        
        public static string SelectTranId {
            get {
                return ResourceManager.GetString("SelectTranId", resourceCulture);
            }
        }
        
        public static string SelectTranId1 {
            get {
                return ResourceManager.GetString("SelectTranId1", resourceCulture);
            }
        }
        
        public static string SelectTRNFile {
            get {
                return ResourceManager.GetString("SelectTRNFile", resourceCulture);
            }
        }
        
        public static string SelectTRNFile1 {
            get {
                return ResourceManager.GetString("SelectTRNFile1", resourceCulture);
            }
        }
        
        public static string SelectType {
            get {
                return ResourceManager.GetString("SelectType", resourceCulture);
            }
        }
        
        public static string SelectType1 {
            get {
                return ResourceManager.GetString("SelectType1", resourceCulture);
            }
        }
        
        public static string SelectUser {
            get {
                return ResourceManager.GetString("SelectUser", resourceCulture);
            }
        }
        
        public static string SelectUser1 {
            get {
                return ResourceManager.GetString("SelectUser1", resourceCulture);
            }
        }
        
        public static string SelectUserGrp {
            get {
                return ResourceManager.GetString("SelectUserGrp", resourceCulture);
            }
        }
        
        public static string SelectUserGrp1 {
            get {
                return ResourceManager.GetString("SelectUserGrp1", resourceCulture);
            }
        }
        
        public static string SelectUserName {
            get {
                return ResourceManager.GetString("SelectUserName", resourceCulture);
            }
        }
        
        public static string SelectUserName1 {
            get {
                return ResourceManager.GetString("SelectUserName1", resourceCulture);
            }
        }
        
        public static string SelectVhclCrd {
            get {
                return ResourceManager.GetString("SelectVhclCrd", resourceCulture);
            }
        }
        
        public static string SelectVhclCrd1 {
            get {
                return ResourceManager.GetString("SelectVhclCrd1", resourceCulture);
            }
        }
        
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        public static string Send1 {
            get {
                return ResourceManager.GetString("Send1", resourceCulture);
            }
        }
        
        public static string SendMail {
            get {
                return ResourceManager.GetString("SendMail", resourceCulture);
            }
        }
        
        public static string SendMail1 {
            get {
                return ResourceManager.GetString("SendMail1", resourceCulture);
            }
        }
        
        public static string Sep {
            get {
                return ResourceManager.GetString("Sep", resourceCulture);
            }
        }
        
        public static string Sep1 {
            get {
                return ResourceManager.GetString("Sep1", resourceCulture);
            }
        }
        
        public static string Sequence {
            get {
                return ResourceManager.GetString("Sequence", resourceCulture);
            }
        }
        
        public static string Sequence1 {
            get {
                return ResourceManager.GetString("Sequence1", resourceCulture);
            }
        }
        
        public static string Sequentialvalueenteredex234567987654 {
            get {
                return ResourceManager.GetString("Sequentialvalueenteredex234567987654", resourceCulture);
            }
        }
        
        public static string Sequentialvalueenteredex2345679876541 {
            get {
                return ResourceManager.GetString("Sequentialvalueenteredex2345679876541", resourceCulture);
            }
        }
        
        public static string ServiceEngineLog {
            get {
                return ResourceManager.GetString("ServiceEngineLog", resourceCulture);
            }
        }
        
        public static string ServiceEngineLog1 {
            get {
                return ResourceManager.GetString("ServiceEngineLog1", resourceCulture);
            }
        }
        
        public static string ServiceEngineStatus {
            get {
                return ResourceManager.GetString("ServiceEngineStatus", resourceCulture);
            }
        }
        
        public static string ServiceEngineStatus1 {
            get {
                return ResourceManager.GetString("ServiceEngineStatus1", resourceCulture);
            }
        }
        
        public static string SetAmount {
            get {
                return ResourceManager.GetString("SetAmount", resourceCulture);
            }
        }
        
        public static string SetAmount1 {
            get {
                return ResourceManager.GetString("SetAmount1", resourceCulture);
            }
        }
        
        public static string SetAmountForEachProductToReprice {
            get {
                return ResourceManager.GetString("SetAmountForEachProductToReprice", resourceCulture);
            }
        }
        
        public static string SetAmountForEachProductToReprice1 {
            get {
                return ResourceManager.GetString("SetAmountForEachProductToReprice1", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string Settings1 {
            get {
                return ResourceManager.GetString("Settings1", resourceCulture);
            }
        }
        
        public static string Seven {
            get {
                return ResourceManager.GetString("Seven", resourceCulture);
            }
        }
        
        public static string Seven1 {
            get {
                return ResourceManager.GetString("Seven1", resourceCulture);
            }
        }
        
        public static string Shift {
            get {
                return ResourceManager.GetString("Shift", resourceCulture);
            }
        }
        
        public static string Shift1 {
            get {
                return ResourceManager.GetString("Shift1", resourceCulture);
            }
        }
        
        public static string ShortbrName {
            get {
                return ResourceManager.GetString("ShortbrName", resourceCulture);
            }
        }
        
        public static string ShortbrName1 {
            get {
                return ResourceManager.GetString("ShortbrName1", resourceCulture);
            }
        }
        
        public static string ShortName {
            get {
                return ResourceManager.GetString("ShortName", resourceCulture);
            }
        }
        
        public static string ShortName1 {
            get {
                return ResourceManager.GetString("ShortName1", resourceCulture);
            }
        }
        
        public static string Single {
            get {
                return ResourceManager.GetString("Single", resourceCulture);
            }
        }
        
        public static string Single1 {
            get {
                return ResourceManager.GetString("Single1", resourceCulture);
            }
        }
        
        public static string Singledigitentires {
            get {
                return ResourceManager.GetString("Singledigitentires", resourceCulture);
            }
        }
        
        public static string Singledigitentires1 {
            get {
                return ResourceManager.GetString("Singledigitentires1", resourceCulture);
            }
        }
        
        public static string Site {
            get {
                return ResourceManager.GetString("Site", resourceCulture);
            }
        }
        
        public static string Site1 {
            get {
                return ResourceManager.GetString("Site1", resourceCulture);
            }
        }
        
        public static string SiteAccess {
            get {
                return ResourceManager.GetString("SiteAccess", resourceCulture);
            }
        }
        
        public static string SiteAccess1 {
            get {
                return ResourceManager.GetString("SiteAccess1", resourceCulture);
            }
        }
        
        public static string SiteBackup {
            get {
                return ResourceManager.GetString("SiteBackup", resourceCulture);
            }
        }
        
        public static string SiteBackup1 {
            get {
                return ResourceManager.GetString("SiteBackup1", resourceCulture);
            }
        }
        
        public static string SiteBackupFileNotAvailable {
            get {
                return ResourceManager.GetString("SiteBackupFileNotAvailable", resourceCulture);
            }
        }
        
        public static string SiteBackupFileNotAvailable1 {
            get {
                return ResourceManager.GetString("SiteBackupFileNotAvailable1", resourceCulture);
            }
        }
        
        public static string SiteBackUpMasterPage {
            get {
                return ResourceManager.GetString("SiteBackUpMasterPage", resourceCulture);
            }
        }
        
        public static string SiteBackUpMasterPage1 {
            get {
                return ResourceManager.GetString("SiteBackUpMasterPage1", resourceCulture);
            }
        }
        
        public static string SiteBackupRequest {
            get {
                return ResourceManager.GetString("SiteBackupRequest", resourceCulture);
            }
        }
        
        public static string SiteBackupRequest1 {
            get {
                return ResourceManager.GetString("SiteBackupRequest1", resourceCulture);
            }
        }
        
        public static string SiteCardUpdate {
            get {
                return ResourceManager.GetString("SiteCardUpdate", resourceCulture);
            }
        }
        
        public static string SiteConfiguration {
            get {
                return ResourceManager.GetString("SiteConfiguration", resourceCulture);
            }
        }
        
        public static string SiteConfiguration1 {
            get {
                return ResourceManager.GetString("SiteConfiguration1", resourceCulture);
            }
        }
        
        public static string SiteDialingInformation {
            get {
                return ResourceManager.GetString("SiteDialingInformation", resourceCulture);
            }
        }
        
        public static string SiteDialingInformation1 {
            get {
                return ResourceManager.GetString("SiteDialingInformation1", resourceCulture);
            }
        }
        
        public static string SiteGrideHose1 {
            get {
                return ResourceManager.GetString("SiteGrideHose1", resourceCulture);
            }
        }
        
        public static string SiteGrideHose11 {
            get {
                return ResourceManager.GetString("SiteGrideHose11", resourceCulture);
            }
        }
        
        public static string SiteGrideHose2 {
            get {
                return ResourceManager.GetString("SiteGrideHose2", resourceCulture);
            }
        }
        
        public static string SiteGrideHose21 {
            get {
                return ResourceManager.GetString("SiteGrideHose21", resourceCulture);
            }
        }
        
        public static string SiteGrideHose3 {
            get {
                return ResourceManager.GetString("SiteGrideHose3", resourceCulture);
            }
        }
        
        public static string SiteGrideHose31 {
            get {
                return ResourceManager.GetString("SiteGrideHose31", resourceCulture);
            }
        }
        
        public static string SiteGrideHose4 {
            get {
                return ResourceManager.GetString("SiteGrideHose4", resourceCulture);
            }
        }
        
        public static string SiteGrideHose41 {
            get {
                return ResourceManager.GetString("SiteGrideHose41", resourceCulture);
            }
        }
        
        public static string SiteGrideHose5 {
            get {
                return ResourceManager.GetString("SiteGrideHose5", resourceCulture);
            }
        }
        
        public static string SiteGrideHose51 {
            get {
                return ResourceManager.GetString("SiteGrideHose51", resourceCulture);
            }
        }
        
        public static string SiteGrideHose6 {
            get {
                return ResourceManager.GetString("SiteGrideHose6", resourceCulture);
            }
        }
        
        public static string SiteGrideHose61 {
            get {
                return ResourceManager.GetString("SiteGrideHose61", resourceCulture);
            }
        }
        
        public static string SiteGrideHose7 {
            get {
                return ResourceManager.GetString("SiteGrideHose7", resourceCulture);
            }
        }
        
        public static string SiteGrideHose71 {
            get {
                return ResourceManager.GetString("SiteGrideHose71", resourceCulture);
            }
        }
    }
}
