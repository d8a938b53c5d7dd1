using System.Windows.Forms;

namespace PhoenixNextGen3Patch
{
    // Pages of other versions of the setup that only SEUpdatePatch, SelectP4wAccessDBFrm and Common
    // name; nothing in this program opens them.

    /// <summary>The property update patch page (other version): its saved instance.</summary>
    public class PGUpdatePatch : Form
    {
        public static PGUpdatePatch objSingleton;
    }

    /// <summary>The migration utility's database server page (other version): 1 local, 2 remote.</summary>
    public class MUtilityDBServerLocation : Form
    {
        public static int iDBServerLocation;
    }

    /// <summary>The migration utility's migration page (other version).</summary>
    public class MigrateP4wDB : Form
    {
    }
}
