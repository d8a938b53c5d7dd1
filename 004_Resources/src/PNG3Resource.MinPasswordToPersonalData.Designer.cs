namespace Resources {
    
    
    public partial class PNG3Resource {

        public static string MinPassword1 {
            get {
                return ResourceManager.GetString("MinPassword1", resourceCulture);
            }
        }

        public static string MinsRange {
            get {
                return ResourceManager.GetString("MinsRange", resourceCulture);
            }
        }

        public static string MinsRange1 {
            get {
                return ResourceManager.GetString("MinsRange1", resourceCulture);
            }
        }

        public static string MiscellaneousAccountData {
            get {
                return ResourceManager.GetString("MiscellaneousAccountData", resourceCulture);
            }
        }

        public static string MiscellaneousAccountData1 {
            get {
                return ResourceManager.GetString("MiscellaneousAccountData1", resourceCulture);
            }
        }

        public static string MiscellaneousEntryTitle {
            get {
                return ResourceManager.GetString("MiscellaneousEntryTitle", resourceCulture);
            }
        }

        public static string MiscellaneousEntryTitle1 {
            get {
                return ResourceManager.GetString("MiscellaneousEntryTitle1", resourceCulture);
            }
        }

        public static string MiscEntryTitle {
            get {
                return ResourceManager.GetString("MiscEntryTitle", resourceCulture);
            }
        }

        public static string MiscEntryTitle1 {
            get {
                return ResourceManager.GetString("MiscEntryTitle1", resourceCulture);
            }
        }

        public static string MiscKeybrd {
            get {
                return ResourceManager.GetString("MiscKeybrd", resourceCulture);
            }
        }

        public static string MiscKeybrd1 {
            get {
                return ResourceManager.GetString("MiscKeybrd1", resourceCulture);
            }
        }

        public static string Mobile {
            get {
                return ResourceManager.GetString("Mobile", resourceCulture);
            }
        }

        public static string Mobile1 {
            get {
                return ResourceManager.GetString("Mobile1", resourceCulture);
            }
        }

        public static string Mode {
            get {
                return ResourceManager.GetString("Mode", resourceCulture);
            }
        }

        public static string Mode1 {
            get {
                return ResourceManager.GetString("Mode1", resourceCulture);
            }
        }

        public static string MODEM {
            get {
                return ResourceManager.GetString("MODEM", resourceCulture);
            }
        }

        public static string MODEM1 {
            get {
                return ResourceManager.GetString("MODEM1", resourceCulture);
            }
        }

        public static string ModemInit {
            get {
                return ResourceManager.GetString("ModemInit", resourceCulture);
            }
        }

        public static string ModemInit1 {
            get {
                return ResourceManager.GetString("ModemInit1", resourceCulture);
            }
        }

        public static string Moderate {
            get {
                return ResourceManager.GetString("Moderate", resourceCulture);
            }
        }

        public static string Moderate1 {
            get {
                return ResourceManager.GetString("Moderate1", resourceCulture);
            }
        }

        public static string ModuleName {
            get {
                return ResourceManager.GetString("ModuleName", resourceCulture);
            }
        }

        public static string ModuleName1 {
            get {
                return ResourceManager.GetString("ModuleName1", resourceCulture);
            }
        }

        public static string MonthlyAlloc {
            get {
                return ResourceManager.GetString("MonthlyAlloc", resourceCulture);
            }
        }

        public static string MonthlyAlloc1 {
            get {
                return ResourceManager.GetString("MonthlyAlloc1", resourceCulture);
            }
        }

        public static string MonthlyAllocation {
            get {
                return ResourceManager.GetString("MonthlyAllocation", resourceCulture);
            }
        }

        public static string MonthlyAllocation1 {
            get {
                return ResourceManager.GetString("MonthlyAllocation1", resourceCulture);
            }
        }

        public static string MonthlyAllocations {
            get {
                return ResourceManager.GetString("MonthlyAllocations", resourceCulture);
            }
        }

        public static string MonthlyAllocations1 {
            get {
                return ResourceManager.GetString("MonthlyAllocations1", resourceCulture);
            }
        }

        public static string MonthlyParameter {
            get {
                return ResourceManager.GetString("MonthlyParameter", resourceCulture);
            }
        }

        public static string MonthlyParameter1 {
            get {
                return ResourceManager.GetString("MonthlyParameter1", resourceCulture);
            }
        }

        public static string Months {
            get {
                return ResourceManager.GetString("Months", resourceCulture);
            }
        }

        public static string Months1 {
            get {
                return ResourceManager.GetString("Months1", resourceCulture);
            }
        }

        public static string MoreProducts {
            get {
                return ResourceManager.GetString("MoreProducts", resourceCulture);
            }
        }

        public static string MoreRecordsForExport {
            get {
                return ResourceManager.GetString("MoreRecordsForExport", resourceCulture);
            }
        }

        public static string MoreRecordsForExport1 {
            get {
                return ResourceManager.GetString("MoreRecordsForExport1", resourceCulture);
            }
        }

        public static string MovetoCardTerminal {
            get {
                return ResourceManager.GetString("MovetoCardTerminal", resourceCulture);
            }
        }

        public static string MovetoCardTerminal1 {
            get {
                return ResourceManager.GetString("MovetoCardTerminal1", resourceCulture);
            }
        }

        public static string MPGCalculation {
            get {
                return ResourceManager.GetString("MPGCalculation", resourceCulture);
            }
        }

        public static string MPGCalculation1 {
            get {
                return ResourceManager.GetString("MPGCalculation1", resourceCulture);
            }
        }

        public static string MPGCalculationFailed {
            get {
                return ResourceManager.GetString("MPGCalculationFailed", resourceCulture);
            }
        }

        public static string MPGCalculationFailed1 {
            get {
                return ResourceManager.GetString("MPGCalculationFailed1", resourceCulture);
            }
        }

        public static string MPGCalculationMsg {
            get {
                return ResourceManager.GetString("MPGCalculationMsg", resourceCulture);
            }
        }

        public static string MPGCalculationMsg1 {
            get {
                return ResourceManager.GetString("MPGCalculationMsg1", resourceCulture);
            }
        }

        public static string MPGCalculationStatus {
            get {
                return ResourceManager.GetString("MPGCalculationStatus", resourceCulture);
            }
        }

        public static string MPGCalculationStatus1 {
            get {
                return ResourceManager.GetString("MPGCalculationStatus1", resourceCulture);
            }
        }

        public static string MPGCalculationSuccessful {
            get {
                return ResourceManager.GetString("MPGCalculationSuccessful", resourceCulture);
            }
        }

        public static string MPGCalculationSuccessful1 {
            get {
                return ResourceManager.GetString("MPGCalculationSuccessful1", resourceCulture);
            }
        }

        public static string MPGEndDate {
            get {
                return ResourceManager.GetString("MPGEndDate", resourceCulture);
            }
        }

        public static string MPGEndDate1 {
            get {
                return ResourceManager.GetString("MPGEndDate1", resourceCulture);
            }
        }

        public static string MPGRange {
            get {
                return ResourceManager.GetString("MPGRange", resourceCulture);
            }
        }

        public static string MPGRange1 {
            get {
                return ResourceManager.GetString("MPGRange1", resourceCulture);
            }
        }

        public static string MPGStartDate {
            get {
                return ResourceManager.GetString("MPGStartDate", resourceCulture);
            }
        }

        public static string MPGStartDate1 {
            get {
                return ResourceManager.GetString("MPGStartDate1", resourceCulture);
            }
        }

        public static string MultiTruckingVerified {
            get {
                return ResourceManager.GetString("MultiTruckingVerified", resourceCulture);
            }
        }

        public static string MultiTruckingVerified1 {
            get {
                return ResourceManager.GetString("MultiTruckingVerified1", resourceCulture);
            }
        }

        public static string MultiTruckingVerifiedData {
            get {
                return ResourceManager.GetString("MultiTruckingVerifiedData", resourceCulture);
            }
        }

        public static string MultiTruckingVerifiedData1 {
            get {
                return ResourceManager.GetString("MultiTruckingVerifiedData1", resourceCulture);
            }
        }

        public static string MultiTruckingVerifiedPrompts {
            get {
                return ResourceManager.GetString("MultiTruckingVerifiedPrompts", resourceCulture);
            }
        }

        public static string MultiTruckingVerifiedPrompts1 {
            get {
                return ResourceManager.GetString("MultiTruckingVerifiedPrompts1", resourceCulture);
            }
        }

        public static string MustAMPM {
            get {
                return ResourceManager.GetString("MustAMPM", resourceCulture);
            }
        }

        public static string MustAMPM1 {
            get {
                return ResourceManager.GetString("MustAMPM1", resourceCulture);
            }
        }

        public static string MustEnter {
            get {
                return ResourceManager.GetString("MustEnter", resourceCulture);
            }
        }

        public static string MustEnter1 {
            get {
                return ResourceManager.GetString("MustEnter1", resourceCulture);
            }
        }

        public static string MutlipleEmail {
            get {
                return ResourceManager.GetString("MutlipleEmail", resourceCulture);
            }
        }

        public static string MutlipleEmail1 {
            get {
                return ResourceManager.GetString("MutlipleEmail1", resourceCulture);
            }
        }

        public static string MySettings {
            get {
                return ResourceManager.GetString("MySettings", resourceCulture);
            }
        }

        public static string MySettings1 {
            get {
                return ResourceManager.GetString("MySettings1", resourceCulture);
            }
        }

        public static string N {
            get {
                return ResourceManager.GetString("N", resourceCulture);
            }
        }

        public static string N1 {
            get {
                return ResourceManager.GetString("N1", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string Name1 {
            get {
                return ResourceManager.GetString("Name1", resourceCulture);
            }
        }

        public static string Names {
            get {
                return ResourceManager.GetString("Names", resourceCulture);
            }
        }

        public static string Names1 {
            get {
                return ResourceManager.GetString("Names1", resourceCulture);
            }
        }

        public static string Net {
            get {
                return ResourceManager.GetString("Net", resourceCulture);
            }
        }

        public static string Net1 {
            get {
                return ResourceManager.GetString("Net1", resourceCulture);
            }
        }

        public static string NETWORK {
            get {
                return ResourceManager.GetString("NETWORK", resourceCulture);
            }
        }

        public static string NETWORK1 {
            get {
                return ResourceManager.GetString("NETWORK1", resourceCulture);
            }
        }

        public static string NetworkTCPIP {
            get {
                return ResourceManager.GetString("NetworkTCPIP", resourceCulture);
            }
        }

        public static string NetworkTCPIP1 {
            get {
                return ResourceManager.GetString("NetworkTCPIP1", resourceCulture);
            }
        }

        public static string NetworkTrans {
            get {
                return ResourceManager.GetString("NetworkTrans", resourceCulture);
            }
        }

        public static string NetworkTrans1 {
            get {
                return ResourceManager.GetString("NetworkTrans1", resourceCulture);
            }
        }

        public static string NetworkTransaction {
            get {
                return ResourceManager.GetString("NetworkTransaction", resourceCulture);
            }
        }

        public static string NetworkTransaction1 {
            get {
                return ResourceManager.GetString("NetworkTransaction1", resourceCulture);
            }
        }

        public static string NetworkTransactionForDelete {
            get {
                return ResourceManager.GetString("NetworkTransactionForDelete", resourceCulture);
            }
        }

        public static string NetworkTransactionForDelete1 {
            get {
                return ResourceManager.GetString("NetworkTransactionForDelete1", resourceCulture);
            }
        }

        public static string NeverExported {
            get {
                return ResourceManager.GetString("NeverExported", resourceCulture);
            }
        }

        public static string NeverExported1 {
            get {
                return ResourceManager.GetString("NeverExported1", resourceCulture);
            }
        }

        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }

        public static string New1 {
            get {
                return ResourceManager.GetString("New1", resourceCulture);
            }
        }

        public static string NewandConfirmPwd {
            get {
                return ResourceManager.GetString("NewandConfirmPwd", resourceCulture);
            }
        }

        public static string NewandConfirmPwd1 {
            get {
                return ResourceManager.GetString("NewandConfirmPwd1", resourceCulture);
            }
        }

        public static string NewGroup {
            get {
                return ResourceManager.GetString("NewGroup", resourceCulture);
            }
        }

        public static string NewGroup1 {
            get {
                return ResourceManager.GetString("NewGroup1", resourceCulture);
            }
        }

        public static string NewPassword {
            get {
                return ResourceManager.GetString("NewPassword", resourceCulture);
            }
        }

        public static string NewPassword1 {
            get {
                return ResourceManager.GetString("NewPassword1", resourceCulture);
            }
        }

        public static string NewPwd {
            get {
                return ResourceManager.GetString("NewPwd", resourceCulture);
            }
        }

        public static string NewPwd1 {
            get {
                return ResourceManager.GetString("NewPwd1", resourceCulture);
            }
        }

        public static string NewPwdChange {
            get {
                return ResourceManager.GetString("NewPwdChange", resourceCulture);
            }
        }

        public static string NewPwdChange1 {
            get {
                return ResourceManager.GetString("NewPwdChange1", resourceCulture);
            }
        }

        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }

        public static string Next1 {
            get {
                return ResourceManager.GetString("Next1", resourceCulture);
            }
        }

        public static string Nine {
            get {
                return ResourceManager.GetString("Nine", resourceCulture);
            }
        }

        public static string Nine1 {
            get {
                return ResourceManager.GetString("Nine1", resourceCulture);
            }
        }

        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        public static string No1 {
            get {
                return ResourceManager.GetString("No1", resourceCulture);
            }
        }

        public static string NoCancelRequest {
            get {
                return ResourceManager.GetString("NoCancelRequest", resourceCulture);
            }
        }

        public static string NoCancelRequest1 {
            get {
                return ResourceManager.GetString("NoCancelRequest1", resourceCulture);
            }
        }

        public static string NoCardBackUpCancelRequest {
            get {
                return ResourceManager.GetString("NoCardBackUpCancelRequest", resourceCulture);
            }
        }

        public static string NoCardBackUpCancelRequest1 {
            get {
                return ResourceManager.GetString("NoCardBackUpCancelRequest1", resourceCulture);
            }
        }

        public static string NoCardResendCancelRequest {
            get {
                return ResourceManager.GetString("NoCardResendCancelRequest", resourceCulture);
            }
        }

        public static string NoCardResendCancelRequest1 {
            get {
                return ResourceManager.GetString("NoCardResendCancelRequest1", resourceCulture);
            }
        }

        public static string NoCardRestoreCancelRequest {
            get {
                return ResourceManager.GetString("NoCardRestoreCancelRequest", resourceCulture);
            }
        }

        public static string NoCardRestoreCancelRequest1 {
            get {
                return ResourceManager.GetString("NoCardRestoreCancelRequest1", resourceCulture);
            }
        }

        public static string NoCardsStatus {
            get {
                return ResourceManager.GetString("NoCardsStatus", resourceCulture);
            }
        }

        public static string NoCardsStatus1 {
            get {
                return ResourceManager.GetString("NoCardsStatus1", resourceCulture);
            }
        }

        public static string NoCardsToImport {
            get {
                return ResourceManager.GetString("NoCardsToImport", resourceCulture);
            }
        }

        public static string NoCardsToImport1 {
            get {
                return ResourceManager.GetString("NoCardsToImport1", resourceCulture);
            }
        }

        public static string NoCardUpdateCancelRequest {
            get {
                return ResourceManager.GetString("NoCardUpdateCancelRequest", resourceCulture);
            }
        }

        public static string NoCardUpdateCancelRequest1 {
            get {
                return ResourceManager.GetString("NoCardUpdateCancelRequest1", resourceCulture);
            }
        }

        public static string NoEventCancelRequest {
            get {
                return ResourceManager.GetString("NoEventCancelRequest", resourceCulture);
            }
        }

        public static string NoEventCancelRequest1 {
            get {
                return ResourceManager.GetString("NoEventCancelRequest1", resourceCulture);
            }
        }

        public static string NoFSC {
            get {
                return ResourceManager.GetString("NoFSC", resourceCulture);
            }
        }

        public static string NoFSC1 {
            get {
                return ResourceManager.GetString("NoFSC1", resourceCulture);
            }
        }

        public static string NoFuelLimitforOdometer {
            get {
                return ResourceManager.GetString("NoFuelLimitforOdometer", resourceCulture);
            }
        }

        public static string NoFuelLimitforOdometer1 {
            get {
                return ResourceManager.GetString("NoFuelLimitforOdometer1", resourceCulture);
            }
        }

        public static string NoLimit {
            get {
                return ResourceManager.GetString("NoLimit", resourceCulture);
            }
        }

        public static string NoLimit1 {
            get {
                return ResourceManager.GetString("NoLimit1", resourceCulture);
            }
        }

        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }

        public static string None1 {
            get {
                return ResourceManager.GetString("None1", resourceCulture);
            }
        }

        public static string NoOfPwdCharacters {
            get {
                return ResourceManager.GetString("NoOfPwdCharacters", resourceCulture);
            }
        }

        public static string NoOfPwdCharacters1 {
            get {
                return ResourceManager.GetString("NoOfPwdCharacters1", resourceCulture);
            }
        }

        public static string NoPollingCancelRequest {
            get {
                return ResourceManager.GetString("NoPollingCancelRequest", resourceCulture);
            }
        }

        public static string NoPollingCancelRequest1 {
            get {
                return ResourceManager.GetString("NoPollingCancelRequest1", resourceCulture);
            }
        }

        public static string NoRecords {
            get {
                return ResourceManager.GetString("NoRecords", resourceCulture);
            }
        }

        public static string NoRecords1 {
            get {
                return ResourceManager.GetString("NoRecords1", resourceCulture);
            }
        }

        public static string NoRecordsForClear {
            get {
                return ResourceManager.GetString("NoRecordsForClear", resourceCulture);
            }
        }

        public static string NoRecordsForClear1 {
            get {
                return ResourceManager.GetString("NoRecordsForClear1", resourceCulture);
            }
        }

        public static string NormalTransaction {
            get {
                return ResourceManager.GetString("NormalTransaction", resourceCulture);
            }
        }

        public static string NormalTransaction1 {
            get {
                return ResourceManager.GetString("NormalTransaction1", resourceCulture);
            }
        }

        public static string NormalTransactionForDelete {
            get {
                return ResourceManager.GetString("NormalTransactionForDelete", resourceCulture);
            }
        }

        public static string NormalTransactionForDelete1 {
            get {
                return ResourceManager.GetString("NormalTransactionForDelete1", resourceCulture);
            }
        }

        public static string NoSiteBackUpCancelRequest {
            get {
                return ResourceManager.GetString("NoSiteBackUpCancelRequest", resourceCulture);
            }
        }

        public static string NoSiteBackUpCancelRequest1 {
            get {
                return ResourceManager.GetString("NoSiteBackUpCancelRequest1", resourceCulture);
            }
        }

        public static string NoSiteRestoreCancelRequest {
            get {
                return ResourceManager.GetString("NoSiteRestoreCancelRequest", resourceCulture);
            }
        }

        public static string NoSiteRestoreCancelRequest1 {
            get {
                return ResourceManager.GetString("NoSiteRestoreCancelRequest1", resourceCulture);
            }
        }

        public static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }

        public static string Note1 {
            get {
                return ResourceManager.GetString("Note1", resourceCulture);
            }
        }

        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }

        public static string Notes1 {
            get {
                return ResourceManager.GetString("Notes1", resourceCulture);
            }
        }

        public static string Notifications {
            get {
                return ResourceManager.GetString("Notifications", resourceCulture);
            }
        }

        public static string Notifications1 {
            get {
                return ResourceManager.GetString("Notifications1", resourceCulture);
            }
        }

        public static string NoTransactions {
            get {
                return ResourceManager.GetString("NoTransactions", resourceCulture);
            }
        }

        public static string NoTransactions1 {
            get {
                return ResourceManager.GetString("NoTransactions1", resourceCulture);
            }
        }

        public static string NoTransAvailToReprice {
            get {
                return ResourceManager.GetString("NoTransAvailToReprice", resourceCulture);
            }
        }

        public static string NoTransAvailToReprice1 {
            get {
                return ResourceManager.GetString("NoTransAvailToReprice1", resourceCulture);
            }
        }

        public static string NotValidNum {
            get {
                return ResourceManager.GetString("NotValidNum", resourceCulture);
            }
        }

        public static string NotValidNum1 {
            get {
                return ResourceManager.GetString("NotValidNum1", resourceCulture);
            }
        }

        public static string Nov {
            get {
                return ResourceManager.GetString("Nov", resourceCulture);
            }
        }

        public static string Nov1 {
            get {
                return ResourceManager.GetString("Nov1", resourceCulture);
            }
        }

        public static string Numberofpolfilestokeep {
            get {
                return ResourceManager.GetString("Numberofpolfilestokeep", resourceCulture);
            }
        }

        public static string Numberofpolfilestokeep1 {
            get {
                return ResourceManager.GetString("Numberofpolfilestokeep1", resourceCulture);
            }
        }

        public static string NumericalOnly {
            get {
                return ResourceManager.GetString("NumericalOnly", resourceCulture);
            }
        }

        public static string NumericalOnly1 {
            get {
                return ResourceManager.GetString("NumericalOnly1", resourceCulture);
            }
        }

        public static string NumericProdValue {
            get {
                return ResourceManager.GetString("NumericProdValue", resourceCulture);
            }
        }

        public static string NumericProdValue1 {
            get {
                return ResourceManager.GetString("NumericProdValue1", resourceCulture);
            }
        }

        public static string NumShouldLike {
            get {
                return ResourceManager.GetString("NumShouldLike", resourceCulture);
            }
        }

        public static string NumShouldLike1 {
            get {
                return ResourceManager.GetString("NumShouldLike1", resourceCulture);
            }
        }

        public static string Oct {
            get {
                return ResourceManager.GetString("Oct", resourceCulture);
            }
        }

        public static string Oct1 {
            get {
                return ResourceManager.GetString("Oct1", resourceCulture);
            }
        }

        public static string Odd {
            get {
                return ResourceManager.GetString("Odd", resourceCulture);
            }
        }

        public static string Odd1 {
            get {
                return ResourceManager.GetString("Odd1", resourceCulture);
            }
        }

        public static string Odometer {
            get {
                return ResourceManager.GetString("Odometer", resourceCulture);
            }
        }

        public static string Odometer1 {
            get {
                return ResourceManager.GetString("Odometer1", resourceCulture);
            }
        }

        public static string OdometerTracking {
            get {
                return ResourceManager.GetString("OdometerTracking", resourceCulture);
            }
        }

        public static string OdometerTracking1 {
            get {
                return ResourceManager.GetString("OdometerTracking1", resourceCulture);
            }
        }

        public static string of {
            get {
                return ResourceManager.GetString("of", resourceCulture);
            }
        }

        public static string of1 {
            get {
                return ResourceManager.GetString("of1", resourceCulture);
            }
        }

        public static string ofCards {
            get {
                return ResourceManager.GetString("ofCards", resourceCulture);
            }
        }

        public static string ofCards1 {
            get {
                return ResourceManager.GetString("ofCards1", resourceCulture);
            }
        }

        public static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }

        public static string OFF1 {
            get {
                return ResourceManager.GetString("OFF1", resourceCulture);
            }
        }

        public static string OfflineActivation {
            get {
                return ResourceManager.GetString("OfflineActivation", resourceCulture);
            }
        }

        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }

        public static string Ok1 {
            get {
                return ResourceManager.GetString("Ok1", resourceCulture);
            }
        }

        public static string OldPassword {
            get {
                return ResourceManager.GetString("OldPassword", resourceCulture);
            }
        }

        public static string OldPassword1 {
            get {
                return ResourceManager.GetString("OldPassword1", resourceCulture);
            }
        }

        public static string OlyDigits {
            get {
                return ResourceManager.GetString("OlyDigits", resourceCulture);
            }
        }

        public static string OlyDigits1 {
            get {
                return ResourceManager.GetString("OlyDigits1", resourceCulture);
            }
        }

        public static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }

        public static string ON1 {
            get {
                return ResourceManager.GetString("ON1", resourceCulture);
            }
        }

        public static string One {
            get {
                return ResourceManager.GetString("One", resourceCulture);
            }
        }

        public static string One1 {
            get {
                return ResourceManager.GetString("One1", resourceCulture);
            }
        }

        public static string OnField {
            get {
                return ResourceManager.GetString("OnField", resourceCulture);
            }
        }

        public static string OnField1 {
            get {
                return ResourceManager.GetString("OnField1", resourceCulture);
            }
        }

        public static string OnlyLLDEvents {
            get {
                return ResourceManager.GetString("OnlyLLDEvents", resourceCulture);
            }
        }

        public static string OnlyLLDEvents1 {
            get {
                return ResourceManager.GetString("OnlyLLDEvents1", resourceCulture);
            }
        }

        public static string OnlySensorEvents {
            get {
                return ResourceManager.GetString("OnlySensorEvents", resourceCulture);
            }
        }

        public static string OnlySensorEvents1 {
            get {
                return ResourceManager.GetString("OnlySensorEvents1", resourceCulture);
            }
        }

        public static string OnlySystemEvents {
            get {
                return ResourceManager.GetString("OnlySystemEvents", resourceCulture);
            }
        }

        public static string OnlySystemEvents1 {
            get {
                return ResourceManager.GetString("OnlySystemEvents1", resourceCulture);
            }
        }

        public static string OnlyTLMEvents {
            get {
                return ResourceManager.GetString("OnlyTLMEvents", resourceCulture);
            }
        }

        public static string OnlyTLMEvents1 {
            get {
                return ResourceManager.GetString("OnlyTLMEvents1", resourceCulture);
            }
        }

        public static string OpenDate {
            get {
                return ResourceManager.GetString("OpenDate", resourceCulture);
            }
        }

        public static string OpenDate1 {
            get {
                return ResourceManager.GetString("OpenDate1", resourceCulture);
            }
        }

        public static string OpenDate11 {
            get {
                return ResourceManager.GetString("OpenDate11", resourceCulture);
            }
        }

        public static string OpenDate2 {
            get {
                return ResourceManager.GetString("OpenDate2", resourceCulture);
            }
        }

        public static string OPQ {
            get {
                return ResourceManager.GetString("OPQ", resourceCulture);
            }
        }

        public static string OPQ1 {
            get {
                return ResourceManager.GetString("OPQ1", resourceCulture);
            }
        }

        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }

        public static string Options1 {
            get {
                return ResourceManager.GetString("Options1", resourceCulture);
            }
        }

        public static string Organization {
            get {
                return ResourceManager.GetString("Organization", resourceCulture);
            }
        }

        public static string Organization1 {
            get {
                return ResourceManager.GetString("Organization1", resourceCulture);
            }
        }

        public static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }

        public static string Page1 {
            get {
                return ResourceManager.GetString("Page1", resourceCulture);
            }
        }

        public static string PagePermission {
            get {
                return ResourceManager.GetString("PagePermission", resourceCulture);
            }
        }

        public static string PagePermission1 {
            get {
                return ResourceManager.GetString("PagePermission1", resourceCulture);
            }
        }

        public static string PageTrans {
            get {
                return ResourceManager.GetString("PageTrans", resourceCulture);
            }
        }

        public static string PageTrans1 {
            get {
                return ResourceManager.GetString("PageTrans1", resourceCulture);
            }
        }

        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }

        public static string Parameters1 {
            get {
                return ResourceManager.GetString("Parameters1", resourceCulture);
            }
        }

        public static string Parity {
            get {
                return ResourceManager.GetString("Parity", resourceCulture);
            }
        }

        public static string Parity1 {
            get {
                return ResourceManager.GetString("Parity1", resourceCulture);
            }
        }

        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        public static string Password1 {
            get {
                return ResourceManager.GetString("Password1", resourceCulture);
            }
        }

        public static string Password11 {
            get {
                return ResourceManager.GetString("Password11", resourceCulture);
            }
        }

        public static string Password2 {
            get {
                return ResourceManager.GetString("Password2", resourceCulture);
            }
        }

        public static string Password21 {
            get {
                return ResourceManager.GetString("Password21", resourceCulture);
            }
        }

        public static string Password3 {
            get {
                return ResourceManager.GetString("Password3", resourceCulture);
            }
        }

        public static string Password31 {
            get {
                return ResourceManager.GetString("Password31", resourceCulture);
            }
        }

        public static string Password4 {
            get {
                return ResourceManager.GetString("Password4", resourceCulture);
            }
        }

        public static string PasswordChanged {
            get {
                return ResourceManager.GetString("PasswordChanged", resourceCulture);
            }
        }

        public static string PasswordChanged1 {
            get {
                return ResourceManager.GetString("PasswordChanged1", resourceCulture);
            }
        }

        public static string PasswordConfirm {
            get {
                return ResourceManager.GetString("PasswordConfirm", resourceCulture);
            }
        }

        public static string PasswordConfirm1 {
            get {
                return ResourceManager.GetString("PasswordConfirm1", resourceCulture);
            }
        }

        public static string PasswordNumeric {
            get {
                return ResourceManager.GetString("PasswordNumeric", resourceCulture);
            }
        }

        public static string PasswordNumeric1 {
            get {
                return ResourceManager.GetString("PasswordNumeric1", resourceCulture);
            }
        }

        public static string PasswordRequirements {
            get {
                return ResourceManager.GetString("PasswordRequirements", resourceCulture);
            }
        }

        public static string PasswordRequirements1 {
            get {
                return ResourceManager.GetString("PasswordRequirements1", resourceCulture);
            }
        }

        public static string PasswordReset {
            get {
                return ResourceManager.GetString("PasswordReset", resourceCulture);
            }
        }

        public static string PasswordReset1 {
            get {
                return ResourceManager.GetString("PasswordReset1", resourceCulture);
            }
        }

        public static string PasswordStatus {
            get {
                return ResourceManager.GetString("PasswordStatus", resourceCulture);
            }
        }

        public static string PasswordStatus1 {
            get {
                return ResourceManager.GetString("PasswordStatus1", resourceCulture);
            }
        }

        public static string PasswordStrength {
            get {
                return ResourceManager.GetString("PasswordStrength", resourceCulture);
            }
        }

        public static string PasswordStrength1 {
            get {
                return ResourceManager.GetString("PasswordStrength1", resourceCulture);
            }
        }

        public static string PasswordStrength11 {
            get {
                return ResourceManager.GetString("PasswordStrength11", resourceCulture);
            }
        }

        public static string PasswordStrength2 {
            get {
                return ResourceManager.GetString("PasswordStrength2", resourceCulture);
            }
        }

        public static string PersonalData {
            get {
                return ResourceManager.GetString("PersonalData", resourceCulture);
            }
        }

        public static string PersonalData1 {
            get {
                return ResourceManager.GetString("PersonalData1", resourceCulture);
            }
        }
    }
}
