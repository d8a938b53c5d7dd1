namespace Resources {
    public partial class PNG3Resource {
        
        public static string PhoeninxLevelAccessForGroup {
            get {
                return ResourceManager.GetString("PhoeninxLevelAccessForGroup", resourceCulture);
            }
        }
        public static string PhoeninxLevelAccessForGroup1 {
            get {
                return ResourceManager.GetString("PhoeninxLevelAccessForGroup1", resourceCulture);
            }
        }
        
        public static string PhoenixNamedUser {
            get {
                return ResourceManager.GetString("PhoenixNamedUser", resourceCulture);
            }
        }
        public static string PhoenixNamedUser1 {
            get {
                return ResourceManager.GetString("PhoenixNamedUser1", resourceCulture);
            }
        }
        
        public static string PhoenixNextGen3 {
            get {
                return ResourceManager.GetString("PhoenixNextGen3", resourceCulture);
            }
        }
        public static string PhoenixNextGen31 {
            get {
                return ResourceManager.GetString("PhoenixNextGen31", resourceCulture);
            }
        }
        
        public static string PhoenixSetupHelp {
            get {
                return ResourceManager.GetString("PhoenixSetupHelp", resourceCulture);
            }
        }
        public static string PhoenixSetupHelp1 {
            get {
                return ResourceManager.GetString("PhoenixSetupHelp1", resourceCulture);
            }
        }
        
        public static string PhoenixUserName {
            get {
                return ResourceManager.GetString("PhoenixUserName", resourceCulture);
            }
        }
        public static string PhoenixUserName1 {
            get {
                return ResourceManager.GetString("PhoenixUserName1", resourceCulture);
            }
        }
        
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        public static string Phone1 {
            get {
                return ResourceManager.GetString("Phone1", resourceCulture);
            }
        }
        public static string Phone11 {
            get {
                return ResourceManager.GetString("Phone11", resourceCulture);
            }
        }
        public static string Phone2 {
            get {
                return ResourceManager.GetString("Phone2", resourceCulture);
            }
        }
        public static string Phone21 {
            get {
                return ResourceManager.GetString("Phone21", resourceCulture);
            }
        }
        public static string Phone3 {
            get {
                return ResourceManager.GetString("Phone3", resourceCulture);
            }
        }
        
        public static string PIN {
            get {
                return ResourceManager.GetString("PIN", resourceCulture);
            }
        }
        public static string PIN1 {
            get {
                return ResourceManager.GetString("PIN1", resourceCulture);
            }
        }
        
        public static string PleaseSelect {
            get {
                return ResourceManager.GetString("PleaseSelect", resourceCulture);
            }
        }
        public static string PleaseSelect1 {
            get {
                return ResourceManager.GetString("PleaseSelect1", resourceCulture);
            }
        }
        
        public static string Pleaseselectanoption {
            get {
                return ResourceManager.GetString("Pleaseselectanoption", resourceCulture);
            }
        }
        public static string Pleaseselectanoption1 {
            get {
                return ResourceManager.GetString("Pleaseselectanoption1", resourceCulture);
            }
        }
        
        public static string Pleasewait {
            get {
                return ResourceManager.GetString("Pleasewait", resourceCulture);
            }
        }
        public static string Pleasewait1 {
            get {
                return ResourceManager.GetString("Pleasewait1", resourceCulture);
            }
        }
        
        public static string PlsSelectDate {
            get {
                return ResourceManager.GetString("PlsSelectDate", resourceCulture);
            }
        }
        public static string PlsSelectDate1 {
            get {
                return ResourceManager.GetString("PlsSelectDate1", resourceCulture);
            }
        }
        
        public static string PlsSelectHose {
            get {
                return ResourceManager.GetString("PlsSelectHose", resourceCulture);
            }
        }
        public static string PlsSelectHose1 {
            get {
                return ResourceManager.GetString("PlsSelectHose1", resourceCulture);
            }
        }
        
        public static string PlsSelectLanguage {
            get {
                return ResourceManager.GetString("PlsSelectLanguage", resourceCulture);
            }
        }
        public static string PlsSelectLanguage1 {
            get {
                return ResourceManager.GetString("PlsSelectLanguage1", resourceCulture);
            }
        }
        
        public static string PlsSelectLangugae {
            get {
                return ResourceManager.GetString("PlsSelectLangugae", resourceCulture);
            }
        }
        public static string PlsSelectLangugae1 {
            get {
                return ResourceManager.GetString("PlsSelectLangugae1", resourceCulture);
            }
        }
        
        public static string PlsSelectModule {
            get {
                return ResourceManager.GetString("PlsSelectModule", resourceCulture);
            }
        }
        public static string PlsSelectModule1 {
            get {
                return ResourceManager.GetString("PlsSelectModule1", resourceCulture);
            }
        }
        
        public static string PlsSelectPageSize {
            get {
                return ResourceManager.GetString("PlsSelectPageSize", resourceCulture);
            }
        }
        public static string PlsSelectPageSize1 {
            get {
                return ResourceManager.GetString("PlsSelectPageSize1", resourceCulture);
            }
        }
        
        public static string PlsSelectPump {
            get {
                return ResourceManager.GetString("PlsSelectPump", resourceCulture);
            }
        }
        public static string PlsSelectPump1 {
            get {
                return ResourceManager.GetString("PlsSelectPump1", resourceCulture);
            }
        }
        
        public static string PlsSelectSession {
            get {
                return ResourceManager.GetString("PlsSelectSession", resourceCulture);
            }
        }
        public static string PlsSelectSession1 {
            get {
                return ResourceManager.GetString("PlsSelectSession1", resourceCulture);
            }
        }
        
        public static string PlsSelectSiteId {
            get {
                return ResourceManager.GetString("PlsSelectSiteId", resourceCulture);
            }
        }
        public static string PlsSelectSiteId1 {
            get {
                return ResourceManager.GetString("PlsSelectSiteId1", resourceCulture);
            }
        }
        
        public static string PollDate {
            get {
                return ResourceManager.GetString("PollDate", resourceCulture);
            }
        }
        public static string PollDate1 {
            get {
                return ResourceManager.GetString("PollDate1", resourceCulture);
            }
        }
        
        public static string Polling {
            get {
                return ResourceManager.GetString("Polling", resourceCulture);
            }
        }
        public static string Polling1 {
            get {
                return ResourceManager.GetString("Polling1", resourceCulture);
            }
        }
        
        public static string PollingStatus1 {
            get {
                return ResourceManager.GetString("PollingStatus1", resourceCulture);
            }
        }
        public static string PollingStatus11 {
            get {
                return ResourceManager.GetString("PollingStatus11", resourceCulture);
            }
        }
        
        public static string PollingStatus2 {
            get {
                return ResourceManager.GetString("PollingStatus2", resourceCulture);
            }
        }
        public static string PollingStatus21 {
            get {
                return ResourceManager.GetString("PollingStatus21", resourceCulture);
            }
        }
        
        public static string PollOptions {
            get {
                return ResourceManager.GetString("PollOptions", resourceCulture);
            }
        }
        public static string PollOptions1 {
            get {
                return ResourceManager.GetString("PollOptions1", resourceCulture);
            }
        }
        
        public static string PollPermission {
            get {
                return ResourceManager.GetString("PollPermission", resourceCulture);
            }
        }
        public static string PollPermission1 {
            get {
                return ResourceManager.GetString("PollPermission1", resourceCulture);
            }
        }
        
        public static string PollSite {
            get {
                return ResourceManager.GetString("PollSite", resourceCulture);
            }
        }
        public static string PollSite1 {
            get {
                return ResourceManager.GetString("PollSite1", resourceCulture);
            }
        }
        
        public static string PollStatus {
            get {
                return ResourceManager.GetString("PollStatus", resourceCulture);
            }
        }
        public static string PollStatus1 {
            get {
                return ResourceManager.GetString("PollStatus1", resourceCulture);
            }
        }
        
        public static string PollTankGaugewhnedonewithsitecontroller {
            get {
                return ResourceManager.GetString("PollTankGaugewhnedonewithsitecontroller", resourceCulture);
            }
        }
        public static string PollTankGaugewhnedonewithsitecontroller1 {
            get {
                return ResourceManager.GetString("PollTankGaugewhnedonewithsitecontroller1", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        public static string Port1 {
            get {
                return ResourceManager.GetString("Port1", resourceCulture);
            }
        }
        
        public static string PortNo {
            get {
                return ResourceManager.GetString("PortNo", resourceCulture);
            }
        }
        public static string PortNo1 {
            get {
                return ResourceManager.GetString("PortNo1", resourceCulture);
            }
        }
        
        public static string PortNumber {
            get {
                return ResourceManager.GetString("PortNumber", resourceCulture);
            }
        }
        public static string PortNumber1 {
            get {
                return ResourceManager.GetString("PortNumber1", resourceCulture);
            }
        }
        
        public static string PostDialString {
            get {
                return ResourceManager.GetString("PostDialString", resourceCulture);
            }
        }
        public static string PostDialString1 {
            get {
                return ResourceManager.GetString("PostDialString1", resourceCulture);
            }
        }
        
        public static string PostmanVMAS {
            get {
                return ResourceManager.GetString("PostmanVMAS", resourceCulture);
            }
        }
        public static string PostmanVMAS1 {
            get {
                return ResourceManager.GetString("PostmanVMAS1", resourceCulture);
            }
        }
        
        public static string PreDialString {
            get {
                return ResourceManager.GetString("PreDialString", resourceCulture);
            }
        }
        public static string PreDialString1 {
            get {
                return ResourceManager.GetString("PreDialString1", resourceCulture);
            }
        }
        
        public static string Previous {
            get {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }
        public static string Previous1 {
            get {
                return ResourceManager.GetString("Previous1", resourceCulture);
            }
        }
        
        public static string Previous2days {
            get {
                return ResourceManager.GetString("Previous2days", resourceCulture);
            }
        }
        public static string Previous2days1 {
            get {
                return ResourceManager.GetString("Previous2days1", resourceCulture);
            }
        }
        
        public static string Previous2Month {
            get {
                return ResourceManager.GetString("Previous2Month", resourceCulture);
            }
        }
        public static string Previous2Month1 {
            get {
                return ResourceManager.GetString("Previous2Month1", resourceCulture);
            }
        }
        
        public static string Previous2week {
            get {
                return ResourceManager.GetString("Previous2week", resourceCulture);
            }
        }
        public static string Previous2week1 {
            get {
                return ResourceManager.GetString("Previous2week1", resourceCulture);
            }
        }
        
        public static string Previous3days {
            get {
                return ResourceManager.GetString("Previous3days", resourceCulture);
            }
        }
        public static string Previous3days1 {
            get {
                return ResourceManager.GetString("Previous3days1", resourceCulture);
            }
        }
        
        public static string Previous3Month {
            get {
                return ResourceManager.GetString("Previous3Month", resourceCulture);
            }
        }
        public static string Previous3Month1 {
            get {
                return ResourceManager.GetString("Previous3Month1", resourceCulture);
            }
        }
        
        public static string Previous3week {
            get {
                return ResourceManager.GetString("Previous3week", resourceCulture);
            }
        }
        public static string Previous3week1 {
            get {
                return ResourceManager.GetString("Previous3week1", resourceCulture);
            }
        }
        
        public static string Previous4days {
            get {
                return ResourceManager.GetString("Previous4days", resourceCulture);
            }
        }
        public static string Previous4days1 {
            get {
                return ResourceManager.GetString("Previous4days1", resourceCulture);
            }
        }
        
        public static string Previous5days {
            get {
                return ResourceManager.GetString("Previous5days", resourceCulture);
            }
        }
        public static string Previous5days1 {
            get {
                return ResourceManager.GetString("Previous5days1", resourceCulture);
            }
        }
        
        public static string Previous6days {
            get {
                return ResourceManager.GetString("Previous6days", resourceCulture);
            }
        }
        public static string Previous6days1 {
            get {
                return ResourceManager.GetString("Previous6days1", resourceCulture);
            }
        }
        
        public static string PreviousData {
            get {
                return ResourceManager.GetString("PreviousData", resourceCulture);
            }
        }
        public static string PreviousData1 {
            get {
                return ResourceManager.GetString("PreviousData1", resourceCulture);
            }
        }
        
        public static string PreviouslyExported {
            get {
                return ResourceManager.GetString("PreviouslyExported", resourceCulture);
            }
        }
        public static string PreviouslyExported1 {
            get {
                return ResourceManager.GetString("PreviouslyExported1", resourceCulture);
            }
        }
        
        public static string PreviousMonth {
            get {
                return ResourceManager.GetString("PreviousMonth", resourceCulture);
            }
        }
        public static string PreviousMonth1 {
            get {
                return ResourceManager.GetString("PreviousMonth1", resourceCulture);
            }
        }
        
        public static string PreviousQuarter {
            get {
                return ResourceManager.GetString("PreviousQuarter", resourceCulture);
            }
        }
        public static string PreviousQuarter1 {
            get {
                return ResourceManager.GetString("PreviousQuarter1", resourceCulture);
            }
        }
        
        public static string Previousweek {
            get {
                return ResourceManager.GetString("Previousweek", resourceCulture);
            }
        }
        public static string Previousweek1 {
            get {
                return ResourceManager.GetString("Previousweek1", resourceCulture);
            }
        }
        
        public static string PreviousYear {
            get {
                return ResourceManager.GetString("PreviousYear", resourceCulture);
            }
        }
        public static string PreviousYear1 {
            get {
                return ResourceManager.GetString("PreviousYear1", resourceCulture);
            }
        }
        
        public static string PricePerGallon {
            get {
                return ResourceManager.GetString("PricePerGallon", resourceCulture);
            }
        }
        public static string PricePerGallon1 {
            get {
                return ResourceManager.GetString("PricePerGallon1", resourceCulture);
            }
        }
        
        public static string PricePerLiter {
            get {
                return ResourceManager.GetString("PricePerLiter", resourceCulture);
            }
        }
        public static string PricePerLiter1 {
            get {
                return ResourceManager.GetString("PricePerLiter1", resourceCulture);
            }
        }
        
        public static string PricePollManually {
            get {
                return ResourceManager.GetString("PricePollManually", resourceCulture);
            }
        }
        
        public static string PriceRange {
            get {
                return ResourceManager.GetString("PriceRange", resourceCulture);
            }
        }
        public static string PriceRange1 {
            get {
                return ResourceManager.GetString("PriceRange1", resourceCulture);
            }
        }
        
        public static string Pricesend {
            get {
                return ResourceManager.GetString("Pricesend", resourceCulture);
            }
        }
        
        public static string PriceSendManually {
            get {
                return ResourceManager.GetString("PriceSendManually", resourceCulture);
            }
        }

        public static string PriceZones {
            get {
                return ResourceManager.GetString("PriceZones", resourceCulture);
            }
        }

        public static string PriceZoneUpdateChange {
            get {
                return ResourceManager.GetString("PriceZoneUpdateChange", resourceCulture);
            }
        }

        public static string Pricing {
            get {
                return ResourceManager.GetString("Pricing", resourceCulture);
            }
        }
        
        public static string PrimaryBlendPercentage {
            get {
                return ResourceManager.GetString("PrimaryBlendPercentage", resourceCulture);
            }
        }
        public static string PrimaryBlendPercentage1 {
            get {
                return ResourceManager.GetString("PrimaryBlendPercentage1", resourceCulture);
            }
        }
        
        public static string PrimaryFuelProvider {
            get {
                return ResourceManager.GetString("PrimaryFuelProvider", resourceCulture);
            }
        }
        public static string PrimaryFuelProvider1 {
            get {
                return ResourceManager.GetString("PrimaryFuelProvider1", resourceCulture);
            }
        }
        
        public static string PrimaryNumber {
            get {
                return ResourceManager.GetString("PrimaryNumber", resourceCulture);
            }
        }
        public static string PrimaryNumber1 {
            get {
                return ResourceManager.GetString("PrimaryNumber1", resourceCulture);
            }
        }
        
        public static string PrimaryTankID {
            get {
                return ResourceManager.GetString("PrimaryTankID", resourceCulture);
            }
        }
        public static string PrimaryTankID1 {
            get {
                return ResourceManager.GetString("PrimaryTankID1", resourceCulture);
            }
        }
        
        public static string PrimBlendPercentage {
            get {
                return ResourceManager.GetString("PrimBlendPercentage", resourceCulture);
            }
        }
        public static string PrimBlendPercentage1 {
            get {
                return ResourceManager.GetString("PrimBlendPercentage1", resourceCulture);
            }
        }
        
        public static string PrimTankId {
            get {
                return ResourceManager.GetString("PrimTankId", resourceCulture);
            }
        }
        public static string PrimTankId1 {
            get {
                return ResourceManager.GetString("PrimTankId1", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }

        public static string Print1 {
            get {
                return ResourceManager.GetString("Print1", resourceCulture);
            }
        }
        
        public static string PrintReport {
            get {
                return ResourceManager.GetString("PrintReport", resourceCulture);
            }
        }
        public static string PrintReport1 {
            get {
                return ResourceManager.GetString("PrintReport1", resourceCulture);
            }
        }
        
        public static string Product {
            get {
                return ResourceManager.GetString("Product", resourceCulture);
            }
        }
        public static string Product1 {
            get {
                return ResourceManager.GetString("Product1", resourceCulture);
            }
        }

        public static string Product100 {
            get {
                return ResourceManager.GetString("Product100", resourceCulture);
            }
        }
        
        public static string Product101 {
            get {
                return ResourceManager.GetString("Product101", resourceCulture);
            }
        }
        
        public static string Product102 {
            get {
                return ResourceManager.GetString("Product102", resourceCulture);
            }
        }
        
        public static string Product103 {
            get {
                return ResourceManager.GetString("Product103", resourceCulture);
            }
        }
        
        public static string Product104 {
            get {
                return ResourceManager.GetString("Product104", resourceCulture);
            }
        }
        
        public static string Product105 {
            get {
                return ResourceManager.GetString("Product105", resourceCulture);
            }
        }
        
        public static string Product106 {
            get {
                return ResourceManager.GetString("Product106", resourceCulture);
            }
        }
        
        public static string Product107 {
            get {
                return ResourceManager.GetString("Product107", resourceCulture);
            }
        }
        
        public static string Product108 {
            get {
                return ResourceManager.GetString("Product108", resourceCulture);
            }
        }
        
        public static string Product109 {
            get {
                return ResourceManager.GetString("Product109", resourceCulture);
            }
        }
        
        public static string Product11 {
            get {
                return ResourceManager.GetString("Product11", resourceCulture);
            }
        }
        
        public static string Product110 {
            get {
                return ResourceManager.GetString("Product110", resourceCulture);
            }
        }
        
        public static string Product111 {
            get {
                return ResourceManager.GetString("Product111", resourceCulture);
            }
        }
        
        public static string Product112 {
            get {
                return ResourceManager.GetString("Product112", resourceCulture);
            }
        }
        
        public static string Product113 {
            get {
                return ResourceManager.GetString("Product113", resourceCulture);
            }
        }
        
        public static string Product114 {
            get {
                return ResourceManager.GetString("Product114", resourceCulture);
            }
        }
        
        public static string Product115 {
            get {
                return ResourceManager.GetString("Product115", resourceCulture);
            }
        }
        
        public static string Product116 {
            get {
                return ResourceManager.GetString("Product116", resourceCulture);
            }
        }
        
        public static string Product117 {
            get {
                return ResourceManager.GetString("Product117", resourceCulture);
            }
        }
        
        public static string Product118 {
            get {
                return ResourceManager.GetString("Product118", resourceCulture);
            }
        }
        
        public static string Product119 {
            get {
                return ResourceManager.GetString("Product119", resourceCulture);
            }
        }
        
        public static string Product120 {
            get {
                return ResourceManager.GetString("Product120", resourceCulture);
            }
        }
        
        public static string Product121 {
            get {
                return ResourceManager.GetString("Product121", resourceCulture);
            }
        }
        
        public static string Product122 {
            get {
                return ResourceManager.GetString("Product122", resourceCulture);
            }
        }
        
        public static string Product123 {
            get {
                return ResourceManager.GetString("Product123", resourceCulture);
            }
        }
        
        public static string Product124 {
            get {
                return ResourceManager.GetString("Product124", resourceCulture);
            }
        }
        
        public static string Product125 {
            get {
                return ResourceManager.GetString("Product125", resourceCulture);
            }
        }
        
        public static string Product126 {
            get {
                return ResourceManager.GetString("Product126", resourceCulture);
            }
        }
        
        public static string Product127 {
            get {
                return ResourceManager.GetString("Product127", resourceCulture);
            }
        }
        
        public static string Product128 {
            get {
                return ResourceManager.GetString("Product128", resourceCulture);
            }
        }
        
        public static string Product129 {
            get {
                return ResourceManager.GetString("Product129", resourceCulture);
            }
        }
        
        public static string Product130 {
            get {
                return ResourceManager.GetString("Product130", resourceCulture);
            }
        }
        
        public static string Product131 {
            get {
                return ResourceManager.GetString("Product131", resourceCulture);
            }
        }
        
        public static string Product132 {
            get {
                return ResourceManager.GetString("Product132", resourceCulture);
            }
        }
        
        public static string Product133 {
            get {
                return ResourceManager.GetString("Product133", resourceCulture);
            }
        }
        
        public static string Product134 {
            get {
                return ResourceManager.GetString("Product134", resourceCulture);
            }
        }
        
        public static string Product135 {
            get {
                return ResourceManager.GetString("Product135", resourceCulture);
            }
        }
        
        public static string Product136 {
            get {
                return ResourceManager.GetString("Product136", resourceCulture);
            }
        }
        
        public static string Product137 {
            get {
                return ResourceManager.GetString("Product137", resourceCulture);
            }
        }
        
        public static string Product138 {
            get {
                return ResourceManager.GetString("Product138", resourceCulture);
            }
        }
        
        public static string Product139 {
            get {
                return ResourceManager.GetString("Product139", resourceCulture);
            }
        }
        
        public static string Product140 {
            get {
                return ResourceManager.GetString("Product140", resourceCulture);
            }
        }
        
        public static string Product141 {
            get {
                return ResourceManager.GetString("Product141", resourceCulture);
            }
        }
        
        public static string Product142 {
            get {
                return ResourceManager.GetString("Product142", resourceCulture);
            }
        }
        
        public static string Product143 {
            get {
                return ResourceManager.GetString("Product143", resourceCulture);
            }
        }
        
        public static string Product144 {
            get {
                return ResourceManager.GetString("Product144", resourceCulture);
            }
        }
        
        public static string Product145 {
            get {
                return ResourceManager.GetString("Product145", resourceCulture);
            }
        }
        
        public static string Product146 {
            get {
                return ResourceManager.GetString("Product146", resourceCulture);
            }
        }
        
        public static string Product147 {
            get {
                return ResourceManager.GetString("Product147", resourceCulture);
            }
        }
        
        public static string Product148 {
            get {
                return ResourceManager.GetString("Product148", resourceCulture);
            }
        }
        
        public static string Product149 {
            get {
                return ResourceManager.GetString("Product149", resourceCulture);
            }
        }
        
        public static string Product150 {
            get {
                return ResourceManager.GetString("Product150", resourceCulture);
            }
        }
        
        public static string Product150Value {
            get {
                return ResourceManager.GetString("Product150Value", resourceCulture);
            }
        }
        
        public static string Product16 {
            get {
                return ResourceManager.GetString("Product16", resourceCulture);
            }
        }
        
        public static string Product161 {
            get {
                return ResourceManager.GetString("Product161", resourceCulture);
            }
        }

        public static string Product19 {
            get {
                return ResourceManager.GetString("Product19", resourceCulture);
            }
        }
        
        public static string Product191 {
            get {
                return ResourceManager.GetString("Product191", resourceCulture);
            }
        }
        
        public static string Product2 {
            get {
                return ResourceManager.GetString("Product2", resourceCulture);
            }
        }
        
        public static string Product20 {
            get {
                return ResourceManager.GetString("Product20", resourceCulture);
            }
        }
        
        public static string Product201 {
            get {
                return ResourceManager.GetString("Product201", resourceCulture);
            }
        }
        
        public static string Product21 {
            get {
                return ResourceManager.GetString("Product21", resourceCulture);
            }
        }
        
        public static string Product211 {
            get {
                return ResourceManager.GetString("Product211", resourceCulture);
            }
        }
        
        public static string Product22 {
            get {
                return ResourceManager.GetString("Product22", resourceCulture);
            }
        }
        
        public static string Product221 {
            get {
                return ResourceManager.GetString("Product221", resourceCulture);
            }
        }
        
        public static string Product23 {
            get {
                return ResourceManager.GetString("Product23", resourceCulture);
            }
        }
        
        public static string Product231 {
            get {
                return ResourceManager.GetString("Product231", resourceCulture);
            }
        }
        
        public static string Product24 {
            get {
                return ResourceManager.GetString("Product24", resourceCulture);
            }
        }
        
        public static string Product241 {
            get {
                return ResourceManager.GetString("Product241", resourceCulture);
            }
        }
        
        public static string Product25 {
            get {
                return ResourceManager.GetString("Product25", resourceCulture);
            }
        }

        public static string Product27 {
            get {
                return ResourceManager.GetString("Product27", resourceCulture);
            }
        }
        
        public static string Product271 {
            get {
                return ResourceManager.GetString("Product271", resourceCulture);
            }
        }
        
        public static string Product28 {
            get {
                return ResourceManager.GetString("Product28", resourceCulture);
            }
        }
        
        public static string Product281 {
            get {
                return ResourceManager.GetString("Product281", resourceCulture);
            }
        }
        
        public static string Product29 {
            get {
                return ResourceManager.GetString("Product29", resourceCulture);
            }
        }
        
        public static string Product291 {
            get {
                return ResourceManager.GetString("Product291", resourceCulture);
            }
        }
        
        public static string Product3 {
            get {
                return ResourceManager.GetString("Product3", resourceCulture);
            }
        }
        
        public static string Product30 {
            get {
                return ResourceManager.GetString("Product30", resourceCulture);
            }
        }
        
        public static string Product301 {
            get {
                return ResourceManager.GetString("Product301", resourceCulture);
            }
        }
        
        public static string Product31 {
            get {
                return ResourceManager.GetString("Product31", resourceCulture);
            }
        }
        
        public static string Product311 {
            get {
                return ResourceManager.GetString("Product311", resourceCulture);
            }
        }
        
        public static string Product32 {
            get {
                return ResourceManager.GetString("Product32", resourceCulture);
            }
        }
        
        public static string Product321 {
            get {
                return ResourceManager.GetString("Product321", resourceCulture);
            }
        }
        
        public static string Product32Value {
            get {
                return ResourceManager.GetString("Product32Value", resourceCulture);
            }
        }
        
        public static string Product33 {
            get {
                return ResourceManager.GetString("Product33", resourceCulture);
            }
        }
        
        public static string Product331 {
            get {
                return ResourceManager.GetString("Product331", resourceCulture);
            }
        }
        
        public static string Product34 {
            get {
                return ResourceManager.GetString("Product34", resourceCulture);
            }
        }
        
        public static string Product35 {
            get {
                return ResourceManager.GetString("Product35", resourceCulture);
            }
        }
        
        public static string Product36 {
            get {
                return ResourceManager.GetString("Product36", resourceCulture);
            }
        }
        
        public static string Product37 {
            get {
                return ResourceManager.GetString("Product37", resourceCulture);
            }
        }
        
        public static string Product38 {
            get {
                return ResourceManager.GetString("Product38", resourceCulture);
            }
        }
        
        public static string Product39 {
            get {
                return ResourceManager.GetString("Product39", resourceCulture);
            }
        }
        
        public static string Product4 {
            get {
                return ResourceManager.GetString("Product4", resourceCulture);
            }
        }
        
        public static string Product40 {
            get {
                return ResourceManager.GetString("Product40", resourceCulture);
            }
        }
        
        public static string Product41 {
            get {
                return ResourceManager.GetString("Product41", resourceCulture);
            }
        }
        
        public static string Product411 {
            get {
                return ResourceManager.GetString("Product411", resourceCulture);
            }
        }
        
        public static string Product42 {
            get {
                return ResourceManager.GetString("Product42", resourceCulture);
            }
        }
        
        public static string Product43 {
            get {
                return ResourceManager.GetString("Product43", resourceCulture);
            }
        }
        
        public static string Product44 {
            get {
                return ResourceManager.GetString("Product44", resourceCulture);
            }
        }
        
        public static string Product45 {
            get {
                return ResourceManager.GetString("Product45", resourceCulture);
            }
        }
        
        public static string Product46 {
            get {
                return ResourceManager.GetString("Product46", resourceCulture);
            }
        }
        
        public static string Product47 {
            get {
                return ResourceManager.GetString("Product47", resourceCulture);
            }
        }
        
        public static string Product48 {
            get {
                return ResourceManager.GetString("Product48", resourceCulture);
            }
        }
        
        public static string Product49 {
            get {
                return ResourceManager.GetString("Product49", resourceCulture);
            }
        }
        
        public static string Product5 {
            get {
                return ResourceManager.GetString("Product5", resourceCulture);
            }
        }
        
        public static string Product50 {
            get {
                return ResourceManager.GetString("Product50", resourceCulture);
            }
        }
        
        public static string Product51 {
            get {
                return ResourceManager.GetString("Product51", resourceCulture);
            }
        }
        
        public static string Product511 {
            get {
                return ResourceManager.GetString("Product511", resourceCulture);
            }
        }
        
        public static string Product52 {
            get {
                return ResourceManager.GetString("Product52", resourceCulture);
            }
        }
        
        public static string Product53 {
            get {
                return ResourceManager.GetString("Product53", resourceCulture);
            }
        }
        
        public static string Product54 {
            get {
                return ResourceManager.GetString("Product54", resourceCulture);
            }
        }
        
        public static string Product55 {
            get {
                return ResourceManager.GetString("Product55", resourceCulture);
            }
        }
        
        public static string Product56 {
            get {
                return ResourceManager.GetString("Product56", resourceCulture);
            }
        }
        
        public static string Product57 {
            get {
                return ResourceManager.GetString("Product57", resourceCulture);
            }
        }
        
        public static string Product58 {
            get {
                return ResourceManager.GetString("Product58", resourceCulture);
            }
        }
        
        public static string Product59 {
            get {
                return ResourceManager.GetString("Product59", resourceCulture);
            }
        }
        
        public static string Product6 {
            get {
                return ResourceManager.GetString("Product6", resourceCulture);
            }
        }
        
        public static string Product60 {
            get {
                return ResourceManager.GetString("Product60", resourceCulture);
            }
        }
        
        public static string Product61 {
            get {
                return ResourceManager.GetString("Product61", resourceCulture);
            }
        }
        
        public static string Product62 {
            get {
                return ResourceManager.GetString("Product62", resourceCulture);
            }
        }
        
        public static string Product63 {
            get {
                return ResourceManager.GetString("Product63", resourceCulture);
            }
        }
        
        public static string Product64 {
            get {
                return ResourceManager.GetString("Product64", resourceCulture);
            }
        }
        
        public static string Product65 {
            get {
                return ResourceManager.GetString("Product65", resourceCulture);
            }
        }
        
        public static string Product66 {
            get {
                return ResourceManager.GetString("Product66", resourceCulture);
            }
        }
        
        public static string Product67 {
            get {
                return ResourceManager.GetString("Product67", resourceCulture);
            }
        }
        
        public static string Product68 {
            get {
                return ResourceManager.GetString("Product68", resourceCulture);
            }
        }
        
        public static string Product69 {
            get {
                return ResourceManager.GetString("Product69", resourceCulture);
            }
        }
        
        public static string Product70 {
            get {
                return ResourceManager.GetString("Product70", resourceCulture);
            }
        }
        
        public static string Product71 {
            get {
                return ResourceManager.GetString("Product71", resourceCulture);
            }
        }
        
        public static string Product72 {
            get {
                return ResourceManager.GetString("Product72", resourceCulture);
            }
        }
        
        public static string Product73 {
            get {
                return ResourceManager.GetString("Product73", resourceCulture);
            }
        }
        
        public static string Product74 {
            get {
                return ResourceManager.GetString("Product74", resourceCulture);
            }
        }
        
        public static string Product75 {
            get {
                return ResourceManager.GetString("Product75", resourceCulture);
            }
        }
        
        public static string Product76 {
            get {
                return ResourceManager.GetString("Product76", resourceCulture);
            }
        }
        
        public static string Product77 {
            get {
                return ResourceManager.GetString("Product77", resourceCulture);
            }
        }
    }
}
