namespace PSQLCardImport.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>The card-import tool's strings (Resources.resx).</summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PSQLCardImport.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string CardImportAccountNotfound
        {
            get { return ResourceManager.GetString("CardImportAccountNotfound", Culture); }
        }

        internal static string CardImportCardNo
        {
            get { return ResourceManager.GetString("CardImportCardNo", Culture); }
        }

        internal static string CardImportCardStatus
        {
            get { return ResourceManager.GetString("CardImportCardStatus", Culture); }
        }

        internal static string CardImportCloseTemplate
        {
            get { return ResourceManager.GetString("CardImportCloseTemplate", Culture); }
        }

        internal static string CardImportDailyAlloc
        {
            get { return ResourceManager.GetString("CardImportDailyAlloc", Culture); }
        }

        internal static string CardImportDownload
        {
            get { return ResourceManager.GetString("CardImportDownload", Culture); }
        }

        internal static string CardImportEstimatedMPG
        {
            get { return ResourceManager.GetString("CardImportEstimatedMPG", Culture); }
        }

        internal static string CardImportExpDate
        {
            get { return ResourceManager.GetString("CardImportExpDate", Culture); }
        }

        internal static string CardImportFailToDownLoad
        {
            get { return ResourceManager.GetString("CardImportFailToDownLoad", Culture); }
        }

        internal static string CardImportMPGRange
        {
            get { return ResourceManager.GetString("CardImportMPGRange", Culture); }
        }

        internal static string CardImportMicrosoftNotInstalled
        {
            get { return ResourceManager.GetString("CardImportMicrosoftNotInstalled", Culture); }
        }

        internal static string CardImportMonthlyAlloc
        {
            get { return ResourceManager.GetString("CardImportMonthlyAlloc", Culture); }
        }

        internal static string CardImportNoFuel
        {
            get { return ResourceManager.GetString("CardImportNoFuel", Culture); }
        }

        internal static string CardImportPin
        {
            get { return ResourceManager.GetString("CardImportPin", Culture); }
        }

        internal static string CardImportSelectList
        {
            get { return ResourceManager.GetString("CardImportSelectList", Culture); }
        }

        internal static string CardImportWarningLimit
        {
            get { return ResourceManager.GetString("CardImportWarningLimit", Culture); }
        }

        internal static string ConfPhoenixSQLLite
        {
            get { return ResourceManager.GetString("ConfPhoenixSQLLite", Culture); }
        }
    }
}
