namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public partial class PNG3Resource
    {
        private static System.Resources.ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal PNG3Resource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("Resources.PNG3Resource", typeof(PNG3Resource).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string A
        {
            get
            {
                return ResourceManager.GetString("A", resourceCulture);
            }
        }

        public static string AccNumForCard
        {
            get
            {
                return ResourceManager.GetString("AccNumForCard", resourceCulture);
            }
        }

        public static string Account
        {
            get
            {
                return ResourceManager.GetString("Account", resourceCulture);
            }
        }

        public static string AccountAccess
        {
            get
            {
                return ResourceManager.GetString("AccountAccess", resourceCulture);
            }
        }

        public static string AccountAccounNumber
        {
            get
            {
                return ResourceManager.GetString("AccountAccounNumber", resourceCulture);
            }
        }

        public static string AccountConfiguration
        {
            get
            {
                return ResourceManager.GetString("AccountConfiguration", resourceCulture);
            }
        }

        public static string AccountConstantData
        {
            get
            {
                return ResourceManager.GetString("AccountConstantData", resourceCulture);
            }
        }

        public static string AccountContact
        {
            get
            {
                return ResourceManager.GetString("AccountContact", resourceCulture);
            }
        }

        public static string AccountExistInCard
        {
            get
            {
                return ResourceManager.GetString("AccountExistInCard", resourceCulture);
            }
        }

        public static string AccountExists
        {
            get
            {
                return ResourceManager.GetString("AccountExists", resourceCulture);
            }
        }

        public static string AccountForExport
        {
            get
            {
                return ResourceManager.GetString("AccountForExport", resourceCulture);
            }
        }

        public static string AccountForLabels
        {
            get
            {
                return ResourceManager.GetString("AccountForLabels", resourceCulture);
            }
        }

        public static string AccountFormLabels
        {
            get
            {
                return ResourceManager.GetString("AccountFormLabels", resourceCulture);
            }
        }

        public static string AccountGrideContact
        {
            get
            {
                return ResourceManager.GetString("AccountGrideContact", resourceCulture);
            }
        }

        public static string AccountGrideLastUsed
        {
            get
            {
                return ResourceManager.GetString("AccountGrideLastUsed", resourceCulture);
            }
        }

        public static string AccountGrideName
        {
            get
            {
                return ResourceManager.GetString("AccountGrideName", resourceCulture);
            }
        }

        public static string AccountGrideNoOfCards
        {
            get
            {
                return ResourceManager.GetString("AccountGrideNoOfCards", resourceCulture);
            }
        }

        public static string AccountGridePhone
        {
            get
            {
                return ResourceManager.GetString("AccountGridePhone", resourceCulture);
            }
        }

        public static string AccountID
        {
            get
            {
                return ResourceManager.GetString("AccountID", resourceCulture);
            }
        }

        public static string AccountInfo
        {
            get
            {
                return ResourceManager.GetString("AccountInfo", resourceCulture);
            }
        }

        public static string AccountInformation
        {
            get
            {
                return ResourceManager.GetString("AccountInformation", resourceCulture);
            }
        }

        public static string AccountName
        {
            get
            {
                return ResourceManager.GetString("AccountName", resourceCulture);
            }
        }

        public static string AccountNo
        {
            get
            {
                return ResourceManager.GetString("AccountNo", resourceCulture);
            }
        }

        public static string AccountNo1
        {
            get
            {
                return ResourceManager.GetString("AccountNo1", resourceCulture);
            }
        }

        public static string AccountReports
        {
            get
            {
                return ResourceManager.GetString("AccountReports", resourceCulture);
            }
        }

        public static string AccountReports1
        {
            get
            {
                return ResourceManager.GetString("AccountReports1", resourceCulture);
            }
        }

        public static string AccountRestore
        {
            get
            {
                return ResourceManager.GetString("AccountRestore", resourceCulture);
            }
        }

        public static string AccountRestore1
        {
            get
            {
                return ResourceManager.GetString("AccountRestore1", resourceCulture);
            }
        }

        public static string Accounts
        {
            get
            {
                return ResourceManager.GetString("Accounts", resourceCulture);
            }
        }

        public static string Accounts1
        {
            get
            {
                return ResourceManager.GetString("Accounts1", resourceCulture);
            }
        }

        public static string AccountSaved
        {
            get
            {
                return ResourceManager.GetString("AccountSaved", resourceCulture);
            }
        }

        public static string AccountSaved1
        {
            get
            {
                return ResourceManager.GetString("AccountSaved1", resourceCulture);
            }
        }

        public static string AccountSelection
        {
            get
            {
                return ResourceManager.GetString("AccountSelection", resourceCulture);
            }
        }

        public static string AccountSelection1
        {
            get
            {
                return ResourceManager.GetString("AccountSelection1", resourceCulture);
            }
        }

        public static string AccountsInfo
        {
            get
            {
                return ResourceManager.GetString("AccountsInfo", resourceCulture);
            }
        }

        public static string AccountsInfo1
        {
            get
            {
                return ResourceManager.GetString("AccountsInfo1", resourceCulture);
            }
        }

        public static string AccountStatus
        {
            get
            {
                return ResourceManager.GetString("AccountStatus", resourceCulture);
            }
        }

        public static string AccountStatus1
        {
            get
            {
                return ResourceManager.GetString("AccountStatus1", resourceCulture);
            }
        }

        public static string AccountStatusDailyAllocations
        {
            get
            {
                return ResourceManager.GetString("AccountStatusDailyAllocations", resourceCulture);
            }
        }

        public static string AccountStatusDailyAllocations1
        {
            get
            {
                return ResourceManager.GetString("AccountStatusDailyAllocations1", resourceCulture);
            }
        }

        public static string AccountUpdated
        {
            get
            {
                return ResourceManager.GetString("AccountUpdated", resourceCulture);
            }
        }

        public static string AccountUpdated1
        {
            get
            {
                return ResourceManager.GetString("AccountUpdated1", resourceCulture);
            }
        }

        public static string AccountUser1
        {
            get
            {
                return ResourceManager.GetString("AccountUser1", resourceCulture);
            }
        }

        public static string AccountUser11
        {
            get
            {
                return ResourceManager.GetString("AccountUser11", resourceCulture);
            }
        }

        public static string AccountUser2
        {
            get
            {
                return ResourceManager.GetString("AccountUser2", resourceCulture);
            }
        }

        public static string AccountUser21
        {
            get
            {
                return ResourceManager.GetString("AccountUser21", resourceCulture);
            }
        }

        public static string AccountUser3
        {
            get
            {
                return ResourceManager.GetString("AccountUser3", resourceCulture);
            }
        }

        public static string AccountUser31
        {
            get
            {
                return ResourceManager.GetString("AccountUser31", resourceCulture);
            }
        }

        public static string AccountUser4
        {
            get
            {
                return ResourceManager.GetString("AccountUser4", resourceCulture);
            }
        }

        public static string AccountUser41
        {
            get
            {
                return ResourceManager.GetString("AccountUser41", resourceCulture);
            }
        }

        public static string AcctNum
        {
            get
            {
                return ResourceManager.GetString("AcctNum", resourceCulture);
            }
        }

        public static string AcctNum1
        {
            get
            {
                return ResourceManager.GetString("AcctNum1", resourceCulture);
            }
        }

        public static string AcctUser1
        {
            get
            {
                return ResourceManager.GetString("AcctUser1", resourceCulture);
            }
        }

        public static string AcctUser11
        {
            get
            {
                return ResourceManager.GetString("AcctUser11", resourceCulture);
            }
        }

        public static string AcctUser2
        {
            get
            {
                return ResourceManager.GetString("AcctUser2", resourceCulture);
            }
        }

        public static string AcctUser21
        {
            get
            {
                return ResourceManager.GetString("AcctUser21", resourceCulture);
            }
        }

        public static string AcctUser3
        {
            get
            {
                return ResourceManager.GetString("AcctUser3", resourceCulture);
            }
        }

        public static string AcctUser31
        {
            get
            {
                return ResourceManager.GetString("AcctUser31", resourceCulture);
            }
        }

        public static string AcctUser4
        {
            get
            {
                return ResourceManager.GetString("AcctUser4", resourceCulture);
            }
        }

        public static string AcctUser41
        {
            get
            {
                return ResourceManager.GetString("AcctUser41", resourceCulture);
            }
        }

        public static string Active
        {
            get
            {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }

        public static string Active1
        {
            get
            {
                return ResourceManager.GetString("Active1", resourceCulture);
            }
        }

        public static string Activity
        {
            get
            {
                return ResourceManager.GetString("Activity", resourceCulture);
            }
        }

        public static string Activity1
        {
            get
            {
                return ResourceManager.GetString("Activity1", resourceCulture);
            }
        }

        public static string Add
        {
            get
            {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }

        public static string Add1
        {
            get
            {
                return ResourceManager.GetString("Add1", resourceCulture);
            }
        }

        public static string AddAccountConfig
        {
            get
            {
                return ResourceManager.GetString("AddAccountConfig", resourceCulture);
            }
        }

        public static string AddAccountConfig1
        {
            get
            {
                return ResourceManager.GetString("AddAccountConfig1", resourceCulture);
            }
        }

        public static string AddAddressBookUser
        {
            get
            {
                return ResourceManager.GetString("AddAddressBookUser", resourceCulture);
            }
        }

        public static string AddAddressBookUser1
        {
            get
            {
                return ResourceManager.GetString("AddAddressBookUser1", resourceCulture);
            }
        }

        public static string AddAlert
        {
            get
            {
                return ResourceManager.GetString("AddAlert", resourceCulture);
            }
        }

        public static string AddAlert1
        {
            get
            {
                return ResourceManager.GetString("AddAlert1", resourceCulture);
            }
        }

        public static string AddandEditAccountConfiguration
        {
            get
            {
                return ResourceManager.GetString("AddandEditAccountConfiguration", resourceCulture);
            }
        }

        public static string AddandEditAccountConfiguration1
        {
            get
            {
                return ResourceManager.GetString("AddandEditAccountConfiguration1", resourceCulture);
            }
        }

        public static string AddandEditAddressBookUser
        {
            get
            {
                return ResourceManager.GetString("AddandEditAddressBookUser", resourceCulture);
            }
        }

        public static string AddandEditAddressBookUser1
        {
            get
            {
                return ResourceManager.GetString("AddandEditAddressBookUser1", resourceCulture);
            }
        }

        public static string AddandEditATGData
        {
            get
            {
                return ResourceManager.GetString("AddandEditATGData", resourceCulture);
            }
        }

        public static string AddandEditATGData1
        {
            get
            {
                return ResourceManager.GetString("AddandEditATGData1", resourceCulture);
            }
        }

        public static string AddandEditATGScheduler
        {
            get
            {
                return ResourceManager.GetString("AddandEditATGScheduler", resourceCulture);
            }
        }

        public static string AddandEditATGScheduler1
        {
            get
            {
                return ResourceManager.GetString("AddandEditATGScheduler1", resourceCulture);
            }
        }

        public static string AddandEditCardConfiguration
        {
            get
            {
                return ResourceManager.GetString("AddandEditCardConfiguration", resourceCulture);
            }
        }

        public static string AddandEditCardConfiguration1
        {
            get
            {
                return ResourceManager.GetString("AddandEditCardConfiguration1", resourceCulture);
            }
        }

        public static string AddandEditFSCScheduler
        {
            get
            {
                return ResourceManager.GetString("AddandEditFSCScheduler", resourceCulture);
            }
        }

        public static string AddandEditFSCScheduler1
        {
            get
            {
                return ResourceManager.GetString("AddandEditFSCScheduler1", resourceCulture);
            }
        }

        public static string AddandEditGroupConfiguration
        {
            get
            {
                return ResourceManager.GetString("AddandEditGroupConfiguration", resourceCulture);
            }
        }

        public static string AddandEditGroupConfiguration1
        {
            get
            {
                return ResourceManager.GetString("AddandEditGroupConfiguration1", resourceCulture);
            }
        }

        public static string AddandEditScheduler
        {
            get
            {
                return ResourceManager.GetString("AddandEditScheduler", resourceCulture);
            }
        }

        public static string AddandEditScheduler1
        {
            get
            {
                return ResourceManager.GetString("AddandEditScheduler1", resourceCulture);
            }
        }

        public static string AddandEditSiteConfiguration
        {
            get
            {
                return ResourceManager.GetString("AddandEditSiteConfiguration", resourceCulture);
            }
        }

        public static string AddandEditSiteConfiguration1
        {
            get
            {
                return ResourceManager.GetString("AddandEditSiteConfiguration1", resourceCulture);
            }
        }

        public static string AddandEditTransactions
        {
            get
            {
                return ResourceManager.GetString("AddandEditTransactions", resourceCulture);
            }
        }

        public static string AddandEditTransactions1
        {
            get
            {
                return ResourceManager.GetString("AddandEditTransactions1", resourceCulture);
            }
        }

        public static string ADDandEDITUSERInfoConfig
        {
            get
            {
                return ResourceManager.GetString("ADDandEDITUSERInfoConfig", resourceCulture);
            }
        }

        public static string ADDandEDITUSERInfoConfig1
        {
            get
            {
                return ResourceManager.GetString("ADDandEDITUSERInfoConfig1", resourceCulture);
            }
        }

        public static string AddATGData
        {
            get
            {
                return ResourceManager.GetString("AddATGData", resourceCulture);
            }
        }

        public static string AddATGData1
        {
            get
            {
                return ResourceManager.GetString("AddATGData1", resourceCulture);
            }
        }

        public static string AddATGScheduler
        {
            get
            {
                return ResourceManager.GetString("AddATGScheduler", resourceCulture);
            }
        }

        public static string AddATGScheduler1
        {
            get
            {
                return ResourceManager.GetString("AddATGScheduler1", resourceCulture);
            }
        }

        public static string AddEditTransactions
        {
            get
            {
                return ResourceManager.GetString("AddEditTransactions", resourceCulture);
            }
        }

        public static string AddEditTransactions1
        {
            get
            {
                return ResourceManager.GetString("AddEditTransactions1", resourceCulture);
            }
        }

        public static string AddEditZone
        {
            get
            {
                return ResourceManager.GetString("AddEditZone", resourceCulture);
            }
        }

        public static string AddEditZone1
        {
            get
            {
                return ResourceManager.GetString("AddEditZone1", resourceCulture);
            }
        }

        public static string AddFSCScheduler
        {
            get
            {
                return ResourceManager.GetString("AddFSCScheduler", resourceCulture);
            }
        }

        public static string AddFSCScheduler1
        {
            get
            {
                return ResourceManager.GetString("AddFSCScheduler1", resourceCulture);
            }
        }

        public static string AddFuelProvider
        {
            get
            {
                return ResourceManager.GetString("AddFuelProvider", resourceCulture);
            }
        }

        public static string AddFuelProvider1
        {
            get
            {
                return ResourceManager.GetString("AddFuelProvider1", resourceCulture);
            }
        }

        public static string AddFuelProviderConfig
        {
            get
            {
                return ResourceManager.GetString("AddFuelProviderConfig", resourceCulture);
            }
        }

        public static string AddFuelProviderConfig1
        {
            get
            {
                return ResourceManager.GetString("AddFuelProviderConfig1", resourceCulture);
            }
        }

        public static string AddFuelSupplier
        {
            get
            {
                return ResourceManager.GetString("AddFuelSupplier", resourceCulture);
            }
        }

        public static string AddFuelSupplier1
        {
            get
            {
                return ResourceManager.GetString("AddFuelSupplier1", resourceCulture);
            }
        }

        public static string AddGroupConfiguration
        {
            get
            {
                return ResourceManager.GetString("AddGroupConfiguration", resourceCulture);
            }
        }

        public static string AddGroupConfiguration1
        {
            get
            {
                return ResourceManager.GetString("AddGroupConfiguration1", resourceCulture);
            }
        }

        public static string AdditionalOptions
        {
            get
            {
                return ResourceManager.GetString("AdditionalOptions", resourceCulture);
            }
        }

        public static string AdditionalOptions1
        {
            get
            {
                return ResourceManager.GetString("AdditionalOptions1", resourceCulture);
            }
        }

        public static string AddPermission
        {
            get
            {
                return ResourceManager.GetString("AddPermission", resourceCulture);
            }
        }

        public static string AddPermission1
        {
            get
            {
                return ResourceManager.GetString("AddPermission1", resourceCulture);
            }
        }

        public static string AddPump
        {
            get
            {
                return ResourceManager.GetString("AddPump", resourceCulture);
            }
        }

        public static string AddPump1
        {
            get
            {
                return ResourceManager.GetString("AddPump1", resourceCulture);
            }
        }

        public static string AddReport
        {
            get
            {
                return ResourceManager.GetString("AddReport", resourceCulture);
            }
        }

        public static string AddReport1
        {
            get
            {
                return ResourceManager.GetString("AddReport1", resourceCulture);
            }
        }

        public static string Address
        {
            get
            {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }

        public static string Address01
        {
            get
            {
                return ResourceManager.GetString("Address01", resourceCulture);
            }
        }

        public static string Address011
        {
            get
            {
                return ResourceManager.GetString("Address011", resourceCulture);
            }
        }

        public static string Address02
        {
            get
            {
                return ResourceManager.GetString("Address02", resourceCulture);
            }
        }

        public static string Address021
        {
            get
            {
                return ResourceManager.GetString("Address021", resourceCulture);
            }
        }

        public static string Address1
        {
            get
            {
                return ResourceManager.GetString("Address1", resourceCulture);
            }
        }

        public static string Address11
        {
            get
            {
                return ResourceManager.GetString("Address11", resourceCulture);
            }
        }

        public static string Address2
        {
            get
            {
                return ResourceManager.GetString("Address2", resourceCulture);
            }
        }

        public static string Address21
        {
            get
            {
                return ResourceManager.GetString("Address21", resourceCulture);
            }
        }

        public static string Address3
        {
            get
            {
                return ResourceManager.GetString("Address3", resourceCulture);
            }
        }

        public static string AddressBook
        {
            get
            {
                return ResourceManager.GetString("AddressBook", resourceCulture);
            }
        }

        public static string AddressBook1
        {
            get
            {
                return ResourceManager.GetString("AddressBook1", resourceCulture);
            }
        }

        public static string AddressBookLastName
        {
            get
            {
                return ResourceManager.GetString("AddressBookLastName", resourceCulture);
            }
        }

        public static string AddressBookLastName1
        {
            get
            {
                return ResourceManager.GetString("AddressBookLastName1", resourceCulture);
            }
        }

        public static string AddressBookUser
        {
            get
            {
                return ResourceManager.GetString("AddressBookUser", resourceCulture);
            }
        }

        public static string AddressBookUser1
        {
            get
            {
                return ResourceManager.GetString("AddressBookUser1", resourceCulture);
            }
        }

        public static string AddressConfirmDelete
        {
            get
            {
                return ResourceManager.GetString("AddressConfirmDelete", resourceCulture);
            }
        }

        public static string AddressConfirmDelete1
        {
            get
            {
                return ResourceManager.GetString("AddressConfirmDelete1", resourceCulture);
            }
        }

        public static string AddsBookEntryDelMsg
        {
            get
            {
                return ResourceManager.GetString("AddsBookEntryDelMsg", resourceCulture);
            }
        }

        public static string AddsBookEntryDelMsg1
        {
            get
            {
                return ResourceManager.GetString("AddsBookEntryDelMsg1", resourceCulture);
            }
        }

        public static string AddSite
        {
            get
            {
                return ResourceManager.GetString("AddSite", resourceCulture);
            }
        }

        public static string AddSite1
        {
            get
            {
                return ResourceManager.GetString("AddSite1", resourceCulture);
            }
        }

        public static string AddSiteZone
        {
            get
            {
                return ResourceManager.GetString("AddSiteZone", resourceCulture);
            }
        }

        public static string AddSiteZone1
        {
            get
            {
                return ResourceManager.GetString("AddSiteZone1", resourceCulture);
            }
        }

        public static string AddTank
        {
            get
            {
                return ResourceManager.GetString("AddTank", resourceCulture);
            }
        }

        public static string AddTank1
        {
            get
            {
                return ResourceManager.GetString("AddTank1", resourceCulture);
            }
        }

        public static string AddTransaction
        {
            get
            {
                return ResourceManager.GetString("AddTransaction", resourceCulture);
            }
        }

        public static string AddTransaction1
        {
            get
            {
                return ResourceManager.GetString("AddTransaction1", resourceCulture);
            }
        }

        public static string AddTransactions
        {
            get
            {
                return ResourceManager.GetString("AddTransactions", resourceCulture);
            }
        }

        public static string AddTransactions1
        {
            get
            {
                return ResourceManager.GetString("AddTransactions1", resourceCulture);
            }
        }

        public static string AddUserInfo
        {
            get
            {
                return ResourceManager.GetString("AddUserInfo", resourceCulture);
            }
        }

        public static string AddUserInfo1
        {
            get
            {
                return ResourceManager.GetString("AddUserInfo1", resourceCulture);
            }
        }

        public static string Administration
        {
            get
            {
                return ResourceManager.GetString("Administration", resourceCulture);
            }
        }

        public static string Administration1
        {
            get
            {
                return ResourceManager.GetString("Administration1", resourceCulture);
            }
        }

        public static string Administrator
        {
            get
            {
                return ResourceManager.GetString("Administrator", resourceCulture);
            }
        }

        public static string Administrator1
        {
            get
            {
                return ResourceManager.GetString("Administrator1", resourceCulture);
            }
        }

        public static string Administrators
        {
            get
            {
                return ResourceManager.GetString("Administrators", resourceCulture);
            }
        }

        public static string Administrators1
        {
            get
            {
                return ResourceManager.GetString("Administrators1", resourceCulture);
            }
        }

        public static string AdminReports
        {
            get
            {
                return ResourceManager.GetString("AdminReports", resourceCulture);
            }
        }

        public static string AdminReports1
        {
            get
            {
                return ResourceManager.GetString("AdminReports1", resourceCulture);
            }
        }

        public static string AffectsMPG
        {
            get
            {
                return ResourceManager.GetString("AffectsMPG", resourceCulture);
            }
        }

        public static string AffectsMPG1
        {
            get
            {
                return ResourceManager.GetString("AffectsMPG1", resourceCulture);
            }
        }

        public static string Air
        {
            get
            {
                return ResourceManager.GetString("Air", resourceCulture);
            }
        }

        public static string Air1
        {
            get
            {
                return ResourceManager.GetString("Air1", resourceCulture);
            }
        }

        public static string Alarm
        {
            get
            {
                return ResourceManager.GetString("Alarm", resourceCulture);
            }
        }

        public static string Alarm1
        {
            get
            {
                return ResourceManager.GetString("Alarm1", resourceCulture);
            }
        }

        public static string AlarmEventsLog
        {
            get
            {
                return ResourceManager.GetString("AlarmEventsLog", resourceCulture);
            }
        }

        public static string AlarmEventsLog1
        {
            get
            {
                return ResourceManager.GetString("AlarmEventsLog1", resourceCulture);
            }
        }

        public static string Alarms
        {
            get
            {
                return ResourceManager.GetString("Alarms", resourceCulture);
            }
        }

        public static string Alarms1
        {
            get
            {
                return ResourceManager.GetString("Alarms1", resourceCulture);
            }
        }

        public static string AlarmsAlarmTime
        {
            get
            {
                return ResourceManager.GetString("AlarmsAlarmTime", resourceCulture);
            }
        }

        public static string AlarmsAlarmTime1
        {
            get
            {
                return ResourceManager.GetString("AlarmsAlarmTime1", resourceCulture);
            }
        }

        public static string AlarmsDateTime
        {
            get
            {
                return ResourceManager.GetString("AlarmsDateTime", resourceCulture);
            }
        }

        public static string AlarmsDateTime1
        {
            get
            {
                return ResourceManager.GetString("AlarmsDateTime1", resourceCulture);
            }
        }

        public static string AlarmsDescription
        {
            get
            {
                return ResourceManager.GetString("AlarmsDescription", resourceCulture);
            }
        }

        public static string AlarmsDescription1
        {
            get
            {
                return ResourceManager.GetString("AlarmsDescription1", resourceCulture);
            }
        }

        public static string AlarmsHistory
        {
            get
            {
                return ResourceManager.GetString("AlarmsHistory", resourceCulture);
            }
        }

        public static string AlarmsHistory1
        {
            get
            {
                return ResourceManager.GetString("AlarmsHistory1", resourceCulture);
            }
        }

        public static string AlarmsSiteID
        {
            get
            {
                return ResourceManager.GetString("AlarmsSiteID", resourceCulture);
            }
        }

        public static string AlarmsSiteID1
        {
            get
            {
                return ResourceManager.GetString("AlarmsSiteID1", resourceCulture);
            }
        }

        public static string AlarmsTankID
        {
            get
            {
                return ResourceManager.GetString("AlarmsTankID", resourceCulture);
            }
        }

        public static string AlarmsTankID1
        {
            get
            {
                return ResourceManager.GetString("AlarmsTankID1", resourceCulture);
            }
        }

        public static string AlarmStatus
        {
            get
            {
                return ResourceManager.GetString("AlarmStatus", resourceCulture);
            }
        }

        public static string AlarmStatus1
        {
            get
            {
                return ResourceManager.GetString("AlarmStatus1", resourceCulture);
            }
        }

        public static string Alcohol
        {
            get
            {
                return ResourceManager.GetString("Alcohol", resourceCulture);
            }
        }

        public static string Alcohol1
        {
            get
            {
                return ResourceManager.GetString("Alcohol1", resourceCulture);
            }
        }

        public static string All
        {
            get
            {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }

        public static string All1
        {
            get
            {
                return ResourceManager.GetString("All1", resourceCulture);
            }
        }

        public static string AllAccounts
        {
            get
            {
                return ResourceManager.GetString("AllAccounts", resourceCulture);
            }
        }

        public static string AllAccounts1
        {
            get
            {
                return ResourceManager.GetString("AllAccounts1", resourceCulture);
            }
        }

        public static string AllCards
        {
            get
            {
                return ResourceManager.GetString("AllCards", resourceCulture);
            }
        }

        public static string AllCards1
        {
            get
            {
                return ResourceManager.GetString("AllCards1", resourceCulture);
            }
        }

        public static string AllCardsinaccount
        {
            get
            {
                return ResourceManager.GetString("AllCardsinaccount", resourceCulture);
            }
        }

        public static string AllCardsinaccount1
        {
            get
            {
                return ResourceManager.GetString("AllCardsinaccount1", resourceCulture);
            }
        }

        public static string AllEvents
        {
            get
            {
                return ResourceManager.GetString("AllEvents", resourceCulture);
            }
        }

        public static string AllEvents1
        {
            get
            {
                return ResourceManager.GetString("AllEvents1", resourceCulture);
            }
        }

        public static string AllowMiscEntry
        {
            get
            {
                return ResourceManager.GetString("AllowMiscEntry", resourceCulture);
            }
        }

        public static string AllowMiscEntry1
        {
            get
            {
                return ResourceManager.GetString("AllowMiscEntry1", resourceCulture);
            }
        }

        public static string AllowOdometerEntry
        {
            get
            {
                return ResourceManager.GetString("AllowOdometerEntry", resourceCulture);
            }
        }

        public static string AllowOdometerEntry1
        {
            get
            {
                return ResourceManager.GetString("AllowOdometerEntry1", resourceCulture);
            }
        }

        public static string AllSites
        {
            get
            {
                return ResourceManager.GetString("AllSites", resourceCulture);
            }
        }

        public static string AllSites1
        {
            get
            {
                return ResourceManager.GetString("AllSites1", resourceCulture);
            }
        }

        public static string Allthereportsfortheweek
        {
            get
            {
                return ResourceManager.GetString("Allthereportsfortheweek", resourceCulture);
            }
        }

        public static string Allthereportsfortheweek1
        {
            get
            {
                return ResourceManager.GetString("Allthereportsfortheweek1", resourceCulture);
            }
        }

        public static string and
        {
            get
            {
                return ResourceManager.GetString("and", resourceCulture);
            }
        }

        public static string and1
        {
            get
            {
                return ResourceManager.GetString("and1", resourceCulture);
            }
        }

        public static string Api
        {
            get
            {
                return ResourceManager.GetString("Api", resourceCulture);
            }
        }

        public static string Api1
        {
            get
            {
                return ResourceManager.GetString("Api1", resourceCulture);
            }
        }

        public static string Apply
        {
            get
            {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }

        public static string Apply1
        {
            get
            {
                return ResourceManager.GetString("Apply1", resourceCulture);
            }
        }

        public static string ApplyToAll
        {
            get
            {
                return ResourceManager.GetString("ApplyToAll", resourceCulture);
            }
        }

        public static string ApplyToAll1
        {
            get
            {
                return ResourceManager.GetString("ApplyToAll1", resourceCulture);
            }
        }

        public static string AssignTo
        {
            get
            {
                return ResourceManager.GetString("AssignTo", resourceCulture);
            }
        }

        public static string AssignTo1
        {
            get
            {
                return ResourceManager.GetString("AssignTo1", resourceCulture);
            }
        }

        public static string AssignToAccount
        {
            get
            {
                return ResourceManager.GetString("AssignToAccount", resourceCulture);
            }
        }

        public static string AssignToAccount1
        {
            get
            {
                return ResourceManager.GetString("AssignToAccount1", resourceCulture);
            }
        }

        public static string AssociatedCards
        {
            get
            {
                return ResourceManager.GetString("AssociatedCards", resourceCulture);
            }
        }

        public static string AssociatedCards1
        {
            get
            {
                return ResourceManager.GetString("AssociatedCards1", resourceCulture);
            }
        }

        public static string ATG
        {
            get
            {
                return ResourceManager.GetString("ATG", resourceCulture);
            }
        }

        public static string ATG1
        {
            get
            {
                return ResourceManager.GetString("ATG1", resourceCulture);
            }
        }

        public static string ATGConfiguration
        {
            get
            {
                return ResourceManager.GetString("ATGConfiguration", resourceCulture);
            }
        }

        public static string ATGConfiguration1
        {
            get
            {
                return ResourceManager.GetString("ATGConfiguration1", resourceCulture);
            }
        }

        public static string ATGConfiguredSite
        {
            get
            {
                return ResourceManager.GetString("ATGConfiguredSite", resourceCulture);
            }
        }

        public static string ATGConfiguredSite1
        {
            get
            {
                return ResourceManager.GetString("ATGConfiguredSite1", resourceCulture);
            }
        }

        public static string ATgConfiguredSiteAdd
        {
            get
            {
                return ResourceManager.GetString("ATgConfiguredSiteAdd", resourceCulture);
            }
        }

        public static string ATgConfiguredSiteAdd1
        {
            get
            {
                return ResourceManager.GetString("ATgConfiguredSiteAdd1", resourceCulture);
            }
        }

        public static string ATGConnMethod
        {
            get
            {
                return ResourceManager.GetString("ATGConnMethod", resourceCulture);
            }
        }

        public static string ATGConnMethod1
        {
            get
            {
                return ResourceManager.GetString("ATGConnMethod1", resourceCulture);
            }
        }

        public static string ATGData
        {
            get
            {
                return ResourceManager.GetString("ATGData", resourceCulture);
            }
        }

        public static string ATGData1
        {
            get
            {
                return ResourceManager.GetString("ATGData1", resourceCulture);
            }
        }

        public static string ATGDataSelect
        {
            get
            {
                return ResourceManager.GetString("ATGDataSelect", resourceCulture);
            }
        }

        public static string ATGDataSelect1
        {
            get
            {
                return ResourceManager.GetString("ATGDataSelect1", resourceCulture);
            }
        }

        public static string ATGDelivery
        {
            get
            {
                return ResourceManager.GetString("ATGDelivery", resourceCulture);
            }
        }

        public static string ATGDelivery1
        {
            get
            {
                return ResourceManager.GetString("ATGDelivery1", resourceCulture);
            }
        }

        public static string ATGInventory
        {
            get
            {
                return ResourceManager.GetString("ATGInventory", resourceCulture);
            }
        }

        public static string ATGInventory1
        {
            get
            {
                return ResourceManager.GetString("ATGInventory1", resourceCulture);
            }
        }

        public static string ATGIPAdds
        {
            get
            {
                return ResourceManager.GetString("ATGIPAdds", resourceCulture);
            }
        }

        public static string ATGIPAdds1
        {
            get
            {
                return ResourceManager.GetString("ATGIPAdds1", resourceCulture);
            }
        }

        public static string ATGMiscellaneous
        {
            get
            {
                return ResourceManager.GetString("ATGMiscellaneous", resourceCulture);
            }
        }

        public static string ATGMiscellaneous1
        {
            get
            {
                return ResourceManager.GetString("ATGMiscellaneous1", resourceCulture);
            }
        }

        public static string ATGPleaseSelect
        {
            get
            {
                return ResourceManager.GetString("ATGPleaseSelect", resourceCulture);
            }
        }
    }
}
