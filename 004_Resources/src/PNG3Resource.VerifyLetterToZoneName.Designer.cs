namespace Resources {
    using System.Resources;

    public partial class PNG3Resource {

        public static string VerifyLetterL3 {
            get {
                return ResourceManager.GetString("VerifyLetterL3", resourceCulture);
            }
        }

        public static string VerifyLetterL31 {
            get {
                return ResourceManager.GetString("VerifyLetterL31", resourceCulture);
            }
        }

        public static string VerifyPrompts {
            get {
                return ResourceManager.GetString("VerifyPrompts", resourceCulture);
            }
        }

        public static string VerifyPrompts1 {
            get {
                return ResourceManager.GetString("VerifyPrompts1", resourceCulture);
            }
        }

        public static string VerifyPromptsCardRelatedPrompts {
            get {
                return ResourceManager.GetString("VerifyPromptsCardRelatedPrompts", resourceCulture);
            }
        }

        public static string VerifyPromptsCardRelatedPrompts1 {
            get {
                return ResourceManager.GetString("VerifyPromptsCardRelatedPrompts1", resourceCulture);
            }
        }

        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }

        public static string View1 {
            get {
                return ResourceManager.GetString("View1", resourceCulture);
            }
        }

        public static string ViewAccounts {
            get {
                return ResourceManager.GetString("ViewAccounts", resourceCulture);
            }
        }

        public static string ViewAccounts1 {
            get {
                return ResourceManager.GetString("ViewAccounts1", resourceCulture);
            }
        }

        public static string Viewby {
            get {
                return ResourceManager.GetString("Viewby", resourceCulture);
            }
        }

        public static string Viewby1 {
            get {
                return ResourceManager.GetString("Viewby1", resourceCulture);
            }
        }

        public static string ViewbyAccount {
            get {
                return ResourceManager.GetString("ViewbyAccount", resourceCulture);
            }
        }

        public static string ViewbyAccount1 {
            get {
                return ResourceManager.GetString("ViewbyAccount1", resourceCulture);
            }
        }

        public static string ViewbyType {
            get {
                return ResourceManager.GetString("ViewbyType", resourceCulture);
            }
        }

        public static string ViewbyType1 {
            get {
                return ResourceManager.GetString("ViewbyType1", resourceCulture);
            }
        }

        public static string ViewTransactions {
            get {
                return ResourceManager.GetString("ViewTransactions", resourceCulture);
            }
        }

        public static string ViewTransactions1 {
            get {
                return ResourceManager.GetString("ViewTransactions1", resourceCulture);
            }
        }

        public static string Volume {
            get {
                return ResourceManager.GetString("Volume", resourceCulture);
            }
        }

        public static string Volume1 {
            get {
                return ResourceManager.GetString("Volume1", resourceCulture);
            }
        }

        public static string W {
            get {
                return ResourceManager.GetString("W", resourceCulture);
            }
        }

        public static string W1 {
            get {
                return ResourceManager.GetString("W1", resourceCulture);
            }
        }

        public static string WarngingpasswordlengthrequirementswillnotaffectexistinpasswordsItwillimpactpasswordcreationwhenuserschangetheirpasswordsorcreatenewpasswords {
            get {
                return ResourceManager.GetString("WarngingpasswordlengthrequirementswillnotaffectexistinpasswordsItwillimpactpasswordc" +
                        "reationwhenuserschangetheirpasswordsorcreatenewpasswords", resourceCulture);
            }
        }

        public static string WarngingpasswordlengthrequirementswillnotaffectexistinpasswordsItwillimpactpasswordcreationwhenuserschangetheirpasswordsorcreatenewpasswords1 {
            get {
                return ResourceManager.GetString("WarngingpasswordlengthrequirementswillnotaffectexistinpasswordsItwillimpactpasswordc" +
                        "reationwhenuserschangetheirpasswordsorcreatenewpasswords1", resourceCulture);
            }
        }

        public static string WarningLimitforOdometer {
            get {
                return ResourceManager.GetString("WarningLimitforOdometer", resourceCulture);
            }
        }

        public static string WarningLimitforOdometer1 {
            get {
                return ResourceManager.GetString("WarningLimitforOdometer1", resourceCulture);
            }
        }

        public static string Water {
            get {
                return ResourceManager.GetString("Water", resourceCulture);
            }
        }

        public static string Water1 {
            get {
                return ResourceManager.GetString("Water1", resourceCulture);
            }
        }

        public static string WaterHeight {
            get {
                return ResourceManager.GetString("WaterHeight", resourceCulture);
            }
        }

        public static string WaterHeight1 {
            get {
                return ResourceManager.GetString("WaterHeight1", resourceCulture);
            }
        }

        public static string WaterRemoval {
            get {
                return ResourceManager.GetString("WaterRemoval", resourceCulture);
            }
        }

        public static string WaterRemoval1 {
            get {
                return ResourceManager.GetString("WaterRemoval1", resourceCulture);
            }
        }

        public static string WaterVolume {
            get {
                return ResourceManager.GetString("WaterVolume", resourceCulture);
            }
        }

        public static string WaterVolume1 {
            get {
                return ResourceManager.GetString("WaterVolume1", resourceCulture);
            }
        }

        public static string Weak {
            get {
                return ResourceManager.GetString("Weak", resourceCulture);
            }
        }

        public static string Weak1 {
            get {
                return ResourceManager.GetString("Weak1", resourceCulture);
            }
        }

        public static string WeeklyParameter {
            get {
                return ResourceManager.GetString("WeeklyParameter", resourceCulture);
            }
        }

        public static string WeeklyParameter1 {
            get {
                return ResourceManager.GetString("WeeklyParameter1", resourceCulture);
            }
        }

        public static string Weeks {
            get {
                return ResourceManager.GetString("Weeks", resourceCulture);
            }
        }

        public static string Weeks1 {
            get {
                return ResourceManager.GetString("Weeks1", resourceCulture);
            }
        }

        public static string WeFound {
            get {
                return ResourceManager.GetString("WeFound", resourceCulture);
            }
        }

        public static string WeFound1 {
            get {
                return ResourceManager.GetString("WeFound1", resourceCulture);
            }
        }

        public static string WindowsAuthentication {
            get {
                return ResourceManager.GetString("WindowsAuthentication", resourceCulture);
            }
        }

        public static string XML {
            get {
                return ResourceManager.GetString("XML", resourceCulture);
            }
        }

        public static string XYZ {
            get {
                return ResourceManager.GetString("XYZ", resourceCulture);
            }
        }

        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }

        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }

        public static string Yesterday {
            get {
                return ResourceManager.GetString("Yesterday", resourceCulture);
            }
        }

        public static string yesterdaysreports {
            get {
                return ResourceManager.GetString("yesterdaysreports", resourceCulture);
            }
        }

        public static string YourCompanyName {
            get {
                return ResourceManager.GetString("YourCompanyName", resourceCulture);
            }
        }

        public static string yyyyandmmanddd {
            get {
                return ResourceManager.GetString("yyyyandmmanddd", resourceCulture);
            }
        }

        public static string yyyymmdd {
            get {
                return ResourceManager.GetString("yyyymmdd", resourceCulture);
            }
        }

        public static string Zip {
            get {
                return ResourceManager.GetString("Zip", resourceCulture);
            }
        }

        public static string ZipCode {
            get {
                return ResourceManager.GetString("ZipCode", resourceCulture);
            }
        }

        public static string ZoneExists {
            get {
                return ResourceManager.GetString("ZoneExists", resourceCulture);
            }
        }

        public static string ZoneId {
            get {
                return ResourceManager.GetString("ZoneId", resourceCulture);
            }
        }

        public static string ZoneName {
            get {
                return ResourceManager.GetString("ZoneName", resourceCulture);
            }
        }
    }
}
