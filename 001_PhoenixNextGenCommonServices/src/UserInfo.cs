/*
 * Holds one user's profile, access flags and display or session preferences as plain get/set
 * properties with fixed defaults. Constructing any instance reads the "ConnectionString" app
 * setting, passes it through CommonBL.Decrypt and stores the result in the static _ConnString, so
 * every instance shares that one value. Name and password text is trimmed on the way in and out.
 * GetTechGroupID uses no instance state.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
namespace PhoenixNextGen.CommonServices
{
 public class UserInfo
 {
  /// <summary>
  /// If the "ConnectionString" key is absent, the AppSettings indexer yields null and the ToString
  /// call throws NullReferenceException, so the object cannot be built.
  /// </summary>
  public UserInfo()
  {
   _ConnString= CommonBL.Decrypt(System.Configuration.ConfigurationManager.AppSettings["ConnectionString"].ToString());
  }
  ~UserInfo()
  {
  }
  /// <summary>
  /// Static and public, so the value is shared across all instances and threads. Each constructor
  /// call overwrites it with a freshly decrypted copy.
  /// </summary>
  public static string _ConnString=String.Empty;

  #region "MemberVariables"
   private bool _Status=false;
   /// <summary>
   /// Defaults to 20 and is exposed through the SessionTime property, not a property named after
   /// the field.
   /// </summary>
   private int _SessionTimeout=20;
   private int _LanguageId=0;
   private bool _Manager=false;
   private bool _MainCont=false;
   /// <summary>
   /// Defaults to 50 until a caller sets PageSize.
   /// </summary>
   private int _PageSize=50;
   private bool _siteadmin = false;
   private bool _Memo = false;
   private string _UserName=String.Empty;
   private int _GroupID=0;
   private string _FirstName=String.Empty;
   private string _LastName=String.Empty;
   private string _Password=String.Empty;
   private int _SiteId=0;
   private long _TimeStamp=0;
   private string _EmpID=String.Empty;
   private string _SSN=String.Empty;
   private string _Address1=String.Empty;
   private string _Address2=String.Empty;
   private string _City=String.Empty;
   private string _State=String.Empty;
   private string _ZipCode=String.Empty;
   private string _Phone=String.Empty;
   private string _CellPhone=String.Empty;
   private string _HireDate=String.Empty;
   private string _UserType=String.Empty;
   private string _Fax=String.Empty;
   private string _Sms=String.Empty;
   private string _Email=String.Empty;
   private string _accountaccess=String.Empty;
   private string _siteaccess=String.Empty;
  #endregion

  #region "Properties"
   public bool Memo
   {
    get { return _Memo; }
    set { _Memo = value; }
   }

   public bool MainCont
   {
    get { return _MainCont; }
    set { _MainCont = value; }
   }

   public bool Manager
   {
    get { return _Manager; }
    set { _Manager = value; }
   }

   public string HireDate
   {
    get { return _HireDate; }
    set { _HireDate = value; }
   }

   public string CellPhone
   {
    get { return _CellPhone; }
    set { _CellPhone = value; }
   }

   public string Phone
   {
    get { return _Phone; }
    set { _Phone = value; }
   }

   public string ZipCode
   {
    get { return _ZipCode; }
    set { _ZipCode = value; }
   }

   public string State
   {
    get { return _State; }
    set { _State = value; }
   }

   public string City
   {
    get { return _City; }
    set { _City = value; }
   }

   public string Address2
   {
    get { return _Address2; }
    set { _Address2 = value; }
   }

   public string Address1
   {
    get { return _Address1; }
    set { _Address1 = value; }
   }

   public string SSN
   {
    get { return _SSN; }
    set { _SSN = value; }
   }

   public string EmpID
   {
    get { return _EmpID; }
    set { _EmpID = value; }
   }

   public string UserName
   {
    get { return _UserName; }
    set { _UserName = value; }
   }

   public string SMS
   {
    get { return _Sms; }
    set { _Sms = value; }
   }

   public string Fax
   {
    get { return _Fax; }
    set { _Fax = value; }
   }

   public string Email
   {
    get { return _Email; }
    set { _Email = value; }
   }

   public int GroupID
   {
    get { return _GroupID; }
    set { _GroupID = value; }
   }

   public long TimeStamp
   {
    get { return _TimeStamp; }
    set { _TimeStamp = value; }
   }

   public int SiteId
   {
    get { return _SiteId; }
    set { _SiteId = value; }
   }

   public string FirstName
   {
    get { return _FirstName.Trim(); }
    // Trimming on set means assigning null throws NullReferenceException. Assigning "  Ann "
    // stores "Ann", so the trim in the getter only repeats work on an already trimmed value.
    set { _FirstName = value.Trim(); }
   }

   public string LastName
   {
    get { return _LastName.Trim(); }
    // Same rule as FirstName: null throws, and surrounding spaces are removed before storage.
    set { _LastName = value.Trim(); }
   }

   public string Password
   {
    get { return _Password.Trim(); }
    // The password is trimmed too, so " secret " and "secret" are stored identically, and leading
    // or trailing spaces can never be part of a stored password.
    set { _Password = value.Trim(); }
   }

   public bool siteadmin
   {
    get { return _siteadmin; }
    set { _siteadmin = value; }
   }

   public string AccountAccess
   {
    get { return _accountaccess; }
    set { _accountaccess = value; }
   }

   public string SiteAccess
   {
    get { return _siteaccess; }
    set { _siteaccess = value; }
   }

   public string UserType
   {
    get { return _UserType; }
    set { _UserType = value; }
   }

   public bool Status
   {
    get { return _Status; }
    set { _Status = value; }
   }

   public int PageSize
   {
    get{ return _PageSize;}
    set{ _PageSize=value;}
   }

   public int LanguageId
   {
    get{ return _LanguageId;}
    set{ _LanguageId=value;}
   }

   public int SessionTime
   {
    get{ return _SessionTimeout;}
    set{ _SessionTimeout=value;}
   }
   #endregion

   #region "Methods"
  public string GetTechGroupID(string sGroupID)
   {
    // Only the exact string "2" is remapped, to "1". Any other input, including null, " 2" or
    // "02", is returned unchanged, so "3" gives "3".
    if (sGroupID == "2") return "1"; else return sGroupID;
   }
  #endregion
 }
}
