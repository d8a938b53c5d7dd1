/*
 * Converts database cell values to typed values and back into command parameters, and encrypts or
 * decrypts strings with a fixed-key AES (Rijndael) cipher. It also loads license data from the
 * SystemSettings table into static fields. The license web service is probed by ping and HTTP GET,
 * with fallback addresses, and the URL that answered is reported as "true;<url>". The static
 * fields are shared by every caller in the process: GetLicenseDetails fills the license fields,
 * GetServerDateTime sets _ConnString, and the two service probes pass tempURL and isdomainURL
 * between calls. Decrypt can undo Encrypt only while both use the same passphrase, salt, hash,
 * iteration count, IV and key size.
 */
#define TRACE
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SYVELOREncryptDecrypt;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using System.Security.AccessControl;
using System.Data.SqlClient;
using System.Management;
using Microsoft.Win32;
using System.Reflection;
using System.Net;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.Mail;
using System.Diagnostics;

namespace PhoenixNextGen.CommonServices
{
    /// <summary>
    /// CommonBL holds shared helpers for data conversion,
    /// encryption, license details and license server checks.
    /// </summary>
    public sealed class CommonBL
    {
        #region program variables

        /// <summary>
        /// Holds the connection string that GetServerDateTime decrypts from the ConnectionString
        /// app setting; each call overwrites it for every user of the class.
        /// </summary>
        public static String _ConnString = string.Empty;

        /// <summary>
        /// License values that GetLicenseDetails decrypts from SystemSettings columns 0 to 5; a
        /// field keeps its earlier value when its cell is null or empty.
        /// </summary>
        public static string sLicenseType = string.Empty;
        public static string sDemoPeriod = string.Empty;
        public static string sNoOfSites = string.Empty;
        public static string sGroupFeature = string.Empty;
        public static string sProdEdition = string.Empty;
        public static string sSerialNo = string.Empty;

        /// <summary>
        /// Shared by ServiceExists and ServiceExists_old: tempURL is the URL last requested, and
        /// isdomainURL, when true, makes the next probe request its Domainurl argument instead of
        /// url; the flag is cleared as soon as it is read.
        /// </summary>
        public static string tempURL = string.Empty;
        public static bool isdomainURL = false;

        /// <summary>
        /// Date strings set by GetLicenseDetails, already formatted by SQL Server style 101 as
        /// mm/dd/yyyy; they stay text and are never parsed here.
        /// </summary>
        public static string sInstalledDate = string.Empty;
        public static string sActivatedDate = string.Empty;
        public static string sTechSuppStartDate = string.Empty;
        public static string sTechSupportEndDate = string.Empty;
        public static string sMaintenStartDate = string.Empty;
        public static string sMaintenEndDate = string.Empty;

        /// <summary>
        /// Instance DataSet that GetLicenseDetails fills; the values read from it go to the static
        /// fields, not to this instance.
        /// </summary>
        private DataSet ds = new DataSet();
        #endregion

        public CommonBL()
        {
        }

        ~CommonBL()
        {
        }

        #region Data Methods

        /// <summary>
        /// Maps null or DBNull to Guid.Empty; any other value must be a boxed Guid, so a Guid held
        /// as a string throws InvalidCastException.
        /// </summary>
        public static Guid GetGuid(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)))
                return Guid.Empty;
            else
                return (Guid)o;
        }

        /// <summary>
        /// Returns a new empty array for null or DBNull, so callers can read Length without a null
        /// check; anything else must already be a byte array.
        /// </summary>
        public static byte[] GetBytes(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)))
                return new byte[0];
            else
                return (byte[])o;
        }

        /// <summary>
        /// Accepts only "true" in any letter case or "1"; null, DBNull, "yes", "0" and every other
        /// value give false, so this never throws.
        /// </summary>
        public static bool GetBool(object o)
        {
            string stream = string.Empty;
            stream = GetString(o);
            switch (stream.ToLower())
            {
                case ("true"):
                    return true;
                case ("1"):
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Null and DBNull become an empty string, which GetBool then treats as false.
        /// </summary>
        public static string GetString(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)))
                return string.Empty;
            else
                return o.ToString();
        }

        /// <summary>
        /// Unlike GetInt64, this does not map an empty string to 0: "" reaches Convert.ToInt64,
        /// which throws FormatException.
        /// </summary>
        public static long GetLong(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)))
                return 0;
            else
                return System.Convert.ToInt64(o);
        }

        /// <summary>
        /// Null, DBNull and "" give 0; other strings are parsed, so " " or "12.5" throw
        /// FormatException and a value beyond Int32 range throws OverflowException.
        /// </summary>
        public static int GetInt(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)) || (o.Equals("")))
                return 0;
            else
                return System.Convert.ToInt32(o);
        }

        public static Int64 GetInt64(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)) || (o.Equals("")))
                return 0;
            else
                return System.Convert.ToInt64(o);
        }

        /// <summary>
        /// Returns DateTime.MinValue for a missing value; GetDateString and GetParamValue(DateTime)
        /// treat MinValue as no date, so an empty column round-trips through all three.
        /// </summary>
        public static DateTime GetDateTime(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)) || (o.Equals("")))
                return DateTime.MinValue;
            else
                return System.Convert.ToDateTime(o);
        }

        /// <summary>
        /// Same rules as GetInt narrowed to Int16, so 40000 throws OverflowException.
        /// </summary>
        public static Int16 GetShort(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)) || (o.Equals("")))
                return 0;
            else
                return System.Convert.ToInt16(o);
        }

        public static string YorN(bool pValue)
        {
            return pValue ? "Y" : "N";
        }

        public static int OneorZero(bool pValue)
        {
            return pValue ? 1 : 0;
        }

        /// <summary>
        /// string.Empty here is the same check as "" in the other helpers; a boxed double such as
        /// 2.5 converts to 2.5m.
        /// </summary>
        public static decimal GetDecimal(object o)
        {
            if ((o == null) || (o.Equals(System.DBNull.Value)) || (o.Equals(string.Empty)))
                return 0;
            else
                return System.Convert.ToDecimal(o);
        }

        /// <summary>
        /// MinValue, the no-date marker from GetDateTime, becomes an empty string; any other date
        /// is formatted with pDateFormat, e.g. "MM/dd/yyyy" gives "03/07/2020".
        /// </summary>
        public static string GetDateString(DateTime pDateTime, string pDateFormat)
        {
            if (pDateTime.Equals(DateTime.MinValue))
                return string.Empty;
            else
                return pDateTime.ToString(pDateFormat);
        }

        /// <summary>
        /// The GetParamValue overloads undo the Get helpers for SQL parameters: MinValue, an empty
        /// string or zero become DBNull.Value, so a real 0 or empty string cannot be stored through
        /// them; GetParamValue(0) gives DBNull.Value while GetParamValue(5) gives boxed 5.
        /// </summary>
        public static object GetParamValue(DateTime dt)
        {
            if (dt.Equals(DateTime.MinValue))
                return DBNull.Value;
            else
                return dt;
        }

        /// <summary>
        /// A null string throws NullReferenceException on Length; only a zero-length string maps to
        /// DBNull.
        /// </summary>
        public static object GetParamValue(string s)
        {
            if (s.Length == 0)
                return DBNull.Value;
            else
                return s;
        }

        public static object GetParamValue(int i)
        {
            if (i == 0)
                return DBNull.Value;
            else
                return i;
        }

        public static object GetParamValue(long l)
        {
            if (l == 0)
                return DBNull.Value;
            else
                return l;
        }

        public static object GetParamValue(decimal d)
        {
            if (d == 0)
                return DBNull.Value;
            else
                return d;
        }

        public static object GetParamValue(double d)
        {
            if (d == 0)
                return DBNull.Value;
            else
                return d;
        }

        /// <summary>
        /// All three arguments are trimmed first, so Replace(" a-b ", "-", "+") gives "a+b"; a
        /// search string that trims to empty makes String.Replace throw ArgumentException, and a
        /// null argument throws NullReferenceException.
        /// </summary>
        public static string Replace(string pOriginalString, string pSearchString, string pReplaceString)
        {
            return pOriginalString.ToString().Trim().Replace(pSearchString.ToString().Trim(), pReplaceString.ToString().Trim());
        }

        #endregion

        #region ENC_DEC

        /// <summary>
        /// Encrypts UTF-8 text with AES-256 in CBC mode and returns Base64; any exception,
        /// including the one from null input, is swallowed and gives an empty string.
        /// </summary>
        public static String Encrypt(String pTextToEncrypt)
        {
            string g_key = string.Empty;
            string g_saltValue;
            string g_hashAlgorithm = string.Empty;
            string g_initVector = string.Empty;
            int g_passwordIterations = 0;
            int g_keySize = 0;

            byte[] g_initVectorBytes;
            byte[] g_saltValueBytes;
            byte[] g_plainTextBytes;
            byte[] g_keyBytes;

            PasswordDeriveBytes g_password = null;
            RijndaelManaged g_symmetricKey = null;
            ICryptoTransform g_encryptor = null;
            CryptoStream g_cryptoStream = null;
            MemoryStream g_memoryStream = null;

            try
            {
                // These six values must match the ones in Decrypt exactly, or stored ciphertext
                // can no longer be decrypted; the IV string must encode to 16 ASCII bytes to fit
                // the 128-bit block.
                g_key = "<ENCRYPTION_PASSPHRASE>";
                g_saltValue = "<ENCRYPTION_SALT>";
                g_hashAlgorithm = "SHA1";
                g_passwordIterations = 27;
                g_initVector = "IV_PLACEHOLDER16";
                g_keySize = 256;

                g_initVectorBytes = Encoding.ASCII.GetBytes(g_initVector);
                g_saltValueBytes = Encoding.ASCII.GetBytes(g_saltValue);
                // Key material is ASCII-encoded but the plaintext is UTF-8, so non-ASCII text
                // survives, and Decrypt decodes with UTF-8 to match.
                g_plainTextBytes = Encoding.UTF8.GetBytes(pTextToEncrypt);

                // First, create password from which the key will be generated
                // This password will be generated from the specified passphrase and 
                // salt value. The password will be created using the specified hash 
                // algorithm. Password creation can be done in several iterations.
                g_password = new PasswordDeriveBytes(g_key, g_saltValueBytes, g_hashAlgorithm, g_passwordIterations);

                // Use the password to generate pseudo-random bytes for the encryption
                // key. Specify the size of the key in bytes (instead of bits).
                g_keyBytes = g_password.GetBytes(g_keySize / 8);

                // Create uninitialized Rijndael encryption object.
                g_symmetricKey = new RijndaelManaged();

                // It is reasonable to set encryption mode to Cipher Block Chaining.
                g_symmetricKey.Mode = CipherMode.CBC;

                // Generate encryptor from the existing key bytes and initialization  vector. 
                // Key size will be defined based on the number of the key bytes.
                g_encryptor = g_symmetricKey.CreateEncryptor(g_keyBytes, g_initVectorBytes);

                // Define memory stream that will be used for encryption.
                g_memoryStream = new MemoryStream();

                // Define cryptographic stream (Write mode for encryption).
                g_cryptoStream = new CryptoStream(g_memoryStream, g_encryptor, CryptoStreamMode.Write);

                // Start encrypting.
                g_cryptoStream.Write(g_plainTextBytes, 0, g_plainTextBytes.Length);

                // Finish encrypting.
                g_cryptoStream.FlushFinalBlock();

                // Convert our encrypted data from a memory stream to a byte array.
                byte[] cipherTextBytes = g_memoryStream.ToArray();

                // ToArray has already copied the bytes out, so closing now loses nothing; setting
                // both to null stops the finally block from closing them again.
                g_memoryStream.Close();
                g_memoryStream = null;
                g_cryptoStream.Close();
                g_cryptoStream = null;


                // Base64 output can contain '+', '/' and '='; Decrypt also accepts the token
                // "~`~`~" in place of '+'.
                String cipherText = Convert.ToBase64String(cipherTextBytes);


                // Return encrypted string.
                return cipherText.Trim();
            }
            catch (Exception)
            {

                // Encrypting "" still yields one padded block (24 Base64 characters), so an empty
                // return always means a failure.
                return string.Empty;
            }
            finally
            {
                #region Free allocations

                // Only streams left open by an exception inside try are closed here; the other
                // references are just dropped.
                if (g_password != null)
                {
                    g_password = null;
                }
                if (g_symmetricKey != null)
                {
                    g_symmetricKey = null;
                }
                if (g_encryptor != null)
                {
                    g_encryptor = null;
                }
                if (g_cryptoStream != null)
                {
                    g_cryptoStream.Close();
                    g_cryptoStream = null;
                }
                if (g_memoryStream != null)
                {
                    g_memoryStream.Close();
                    g_memoryStream = null;
                }
                #endregion
            }
        }

        /// <summary>
        /// Reverses Encrypt: turns "~`~`~" back into '+', Base64-decodes, and decrypts with the
        /// same derived key and IV; null input, bad Base64, or a wrong key or padding all give an
        /// empty string, the same result as an empty plaintext.
        /// </summary>
        public static String Decrypt(String pTextToDecrypt)
        {
            string g_key = string.Empty;
            string g_saltValue = string.Empty;
            string g_hashAlgorithm = string.Empty;
            string g_initVector = string.Empty;
            string g_cipherText = string.Empty;
            string g_plainText = string.Empty;
            int g_passwordIterations = 0;
            int g_keySize = 0;
            int decryptedByteCount = 0;

            byte[] g_initVectorBytes, g_saltValueBytes, g_cipherTextBytes, g_keyBytes, g_plainTextBytes;

            PasswordDeriveBytes g_password = null;
            RijndaelManaged g_symmetricKey = null;
            ICryptoTransform g_decryptor = null;
            CryptoStream g_cryptoStream = null;
            MemoryStream g_memoryStream = null;

            try
            {
                // Replace also trims; Base64 never contains '~' or '`', so ordinary ciphertext
                // passes through unchanged.
                pTextToDecrypt = Replace(pTextToDecrypt.Trim(), "~`~`~", "+");

                // Must stay identical to the constants in Encrypt.
                g_key = "<ENCRYPTION_PASSPHRASE>";
                g_saltValue = "<ENCRYPTION_SALT>";
                g_hashAlgorithm = "SHA1";
                g_passwordIterations = 27;
                g_initVector = "IV_PLACEHOLDER16";
                g_keySize = 256;

                // Convert strings defining encryption key characteristics into byte arrays.
                g_initVectorBytes = Encoding.ASCII.GetBytes(g_initVector);
                g_saltValueBytes = Encoding.ASCII.GetBytes(g_saltValue);

                // Convert our ciphertext into a byte array.
                g_cipherTextBytes = Convert.FromBase64String(pTextToDecrypt);


                // First, create password from which the key will be derived.
                // This password will be generated from the specified passphrase and 
                // salt value. The password will be created using the specified hash 
                // algorithm. Password creation can be done in several iterations.
                g_password = new PasswordDeriveBytes(g_key, g_saltValueBytes, g_hashAlgorithm, g_passwordIterations);

                // Use the password to generate pseudo-random bytes for the encrypt key. 
                // Specify the size of the key in bytes (instead of bits).
                g_keyBytes = g_password.GetBytes(g_keySize / 8);

                // Create uninitialized Rijndael encryption object.
                g_symmetricKey = new RijndaelManaged();

                // It is reasonable to set encrypt mode to cipher block chaining.
                g_symmetricKey.Mode = CipherMode.CBC;

                // Generate decryptor from the existing key bytes and initialization vector. 
                // Key size will be defined based on the number of the key bytes.
                g_decryptor = g_symmetricKey.CreateDecryptor(g_keyBytes, g_initVectorBytes);

                // Define memory stream which will be used to hold encrypted data.
                g_memoryStream = new MemoryStream(g_cipherTextBytes);

                // Define cryptographic stream (Read mode for decryption).
                g_cryptoStream = new CryptoStream(g_memoryStream, g_decryptor, CryptoStreamMode.Read);

                // Since at this point we don't know what the size of decrypted data
                // will be, allocate the buffer long enough to hold ciphertext;
                // plaintext is never longer than ciphertext.
                g_plainTextBytes = new byte[g_cipherTextBytes.Length];

                // Start decrypting.
                decryptedByteCount = g_cryptoStream.Read(g_plainTextBytes, 0, g_plainTextBytes.Length);
                // decryptedByteCount from the single Read marks where the plaintext ends inside
                // the ciphertext-sized buffer; e.g. 32 cipher bytes may hold 20 plaintext bytes,
                // and only those 20 are decoded below.
                g_memoryStream.Close();
                g_memoryStream = null;
                g_cryptoStream.Close();
                g_cryptoStream = null;

                // Convert decrypted data into a string. 
                g_plainText = Encoding.UTF8.GetString(g_plainTextBytes, 0, decryptedByteCount);

                // Return decrypted string.   
                return g_plainText;
            }
            catch (Exception err)
            {
                // The exception text is kept nowhere; every failure returns an empty string.
                string s = err.ToString();
                s = s.ToString();
                return string.Empty;
            }
            finally
            {
                #region Free allocations

                // Same cleanup as in Encrypt: only streams left open by an exception are closed
                // here.
                if (g_password != null)
                {
                    g_password = null;
                }
                if (g_symmetricKey != null)
                {
                    g_symmetricKey = null;
                }
                if (g_decryptor != null)
                {
                    g_decryptor = null;
                }
                if (g_cryptoStream != null)
                {
                    g_cryptoStream.Close();
                    g_cryptoStream = null;
                }
                if (g_memoryStream != null)
                {
                    g_memoryStream.Close();
                    g_memoryStream = null;
                }
                #endregion
            }
        }

        #endregion

        #region Version And ServerDateTime
        /// <summary>
        /// Returns the full display name of the executing assembly (name, Version, Culture,
        /// PublicKeyToken), not just the version number.
        /// </summary>
        public string AssemblyVersion()
        {
            Assembly iAssembly = Assembly.GetExecutingAssembly();
            return iAssembly.FullName.ToString();
        }

        /// <summary>
        /// Decrypts the ConnectionString app setting into the shared _ConnString and returns SQL
        /// Server's GETDATE() as text in the current thread culture; a missing setting throws
        /// NullReferenceException, and a failed Decrypt leaves an empty connection string, so Open
        /// throws.
        /// </summary>
        public string GetServerDateTime()
        {
            string iDate = string.Empty;
            _ConnString = Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
            SqlConnection iConn = new SqlConnection(_ConnString);
            SqlCommand iCmd = new SqlCommand("Select GetDate()", iConn);
            iConn.Open();
            iDate = iCmd.ExecuteScalar().ToString();
            iConn.Close();
            return iDate;
        }

        /// <summary>
        /// Although the parameter is named fileName, the path is opened as a DirectoryInfo and must
        /// name a directory; one rule covers the directory itself and an inherit-only rule covers
        /// its subfolders and files, so together the account gets the rights on the whole tree.
        /// </summary>
        public void AddFileSecurity(string fileName, string useraccount, FileSystemRights rights, AccessControlType controlType)
        {
            try
            {
                FileSystemRights XrightType = rights;
                bool XselectionResult;
                InheritanceFlags fInheritFlag = InheritanceFlags.None;
                fInheritFlag = InheritanceFlags.None;

                FileSystemAccessRule xAccessRule = new FileSystemAccessRule(useraccount,
                XrightType, fInheritFlag, PropagationFlags.NoPropagateInherit,
                controlType);

                DirectoryInfo xInfo = new DirectoryInfo(fileName);
                DirectorySecurity XSecurity = xInfo.GetAccessControl();
                // Set replaces any existing rules for this account and control type with this one,
                // which has no inheritance and so applies only to the directory.
                XSecurity.ModifyAccessRule(AccessControlModification.Set, xAccessRule, out XselectionResult);

                InheritanceFlags fIFlag = InheritanceFlags.None;
                fIFlag = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

                // ContainerInherit plus ObjectInherit with InheritOnly makes this rule apply to
                // child folders and files but not to the directory; Add merges it with the rule
                // set above.
                FileSystemAccessRule Xrule = new FileSystemAccessRule(useraccount,
                XrightType, fIFlag, PropagationFlags.InheritOnly, controlType);

                XSecurity.ModifyAccessRule(AccessControlModification.Add, Xrule, out XselectionResult);
                // The changes exist only in memory until SetAccessControl writes them.
                xInfo.SetAccessControl(XSecurity);
            }
            catch (Exception)
            {
                // Rethrows unchanged, so callers see the original exception.
                throw; 
            }
        }

        #endregion

        #region License Details

        /// <summary>
        /// Copies the first SystemSettings row into the static license fields, so every caller sees
        /// these values afterwards; columns 0 to 5 are decrypted with the EncryptDecrypt class, not
        /// with this class's Decrypt, and columns 6 to 11 are dates converted by SQL Server.
        /// </summary>
        public void GetLicenseDetails(string Connectionstring)
        {
            EncryptDecrypt EnDe = new EncryptDecrypt();
            // Fields are read by index, so the column order here decides the mapping: indexes 8
            // and 9 are the technical support and maintenance start dates, and 10 and 11 their end
            // dates; style 101 gives mm/dd/yyyy, which fits in varchar(11).
            SqlDataAdapter da = new SqlDataAdapter("select PSQL_LT,PSQL_PDP,PSQL_PNS,PSQL_PG,PSQL_PLV,PSQL_PLS,convert(varchar(11), PSQL_INS , 101),convert(varchar(11),PSQL_ACT, 101),convert(varchar(11),PSQL_TSSTDate,101),convert(varchar(11),PSQL_SMSTDate,101),convert(varchar(11),PSQL_TSEXP,101),convert(varchar(11),PSQL_SMEXP,101) from SystemSettings", Connectionstring);
            da.Fill(ds);
            // With no table or no row, every static field keeps the value it had.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // A DBNull cell is not null, but its ToString is empty, so NULL columns are
                    // skipped and the field keeps its earlier value.
                    if ((ds.Tables[0].Rows[0][0]) != null && (ds.Tables[0].Rows[0][0]).ToString() != string.Empty)
                    {
                        sLicenseType = ds.Tables[0].Rows[0][0].ToString();
                        sLicenseType = EnDe.Decrypt(sLicenseType).ToString();
                    }

                    if ((ds.Tables[0].Rows[0][1]) != null && (ds.Tables[0].Rows[0][1]).ToString() != string.Empty)
                    {
                        sDemoPeriod = ds.Tables[0].Rows[0][1].ToString();
                        sDemoPeriod = EnDe.Decrypt(sDemoPeriod).ToString();
                    }
                    if ((ds.Tables[0].Rows[0][2]) != null && (ds.Tables[0].Rows[0][2]).ToString() != string.Empty)
                    {
                        sNoOfSites = ds.Tables[0].Rows[0][2].ToString();
                        sNoOfSites = EnDe.Decrypt(sNoOfSites).ToString();

                    }

                    if ((ds.Tables[0].Rows[0][3]) != null && (ds.Tables[0].Rows[0][3]).ToString() != string.Empty)
                    {
                        sGroupFeature = ds.Tables[0].Rows[0][3].ToString();
                        sGroupFeature = EnDe.Decrypt(sGroupFeature).ToString();
                    }

                    if ((ds.Tables[0].Rows[0][4]) != null && (ds.Tables[0].Rows[0][4]).ToString() != string.Empty)
                    {
                        sProdEdition = ds.Tables[0].Rows[0][4].ToString();
                        sProdEdition = EnDe.Decrypt(sProdEdition).ToString();
                    }

                    if ((ds.Tables[0].Rows[0][5]) != null && (ds.Tables[0].Rows[0][5]).ToString() != string.Empty)
                    {
                        sSerialNo = ds.Tables[0].Rows[0][5].ToString();
                        sSerialNo = EnDe.Decrypt(sSerialNo).ToString();
                    }

                    // Date columns are stored as returned, without decryption.
                    if ((ds.Tables[0].Rows[0][6]) != null && (ds.Tables[0].Rows[0][6]).ToString() != string.Empty)
                    {
                        sInstalledDate = ds.Tables[0].Rows[0][6].ToString();
                    }
                    if ((ds.Tables[0].Rows[0][7]) != null && (ds.Tables[0].Rows[0][7]).ToString() != string.Empty)
                    {
                        sActivatedDate = ds.Tables[0].Rows[0][7].ToString();
                    }
                    if ((ds.Tables[0].Rows[0][8]) != null && (ds.Tables[0].Rows[0][8]).ToString() != string.Empty)
                    {
                        sTechSuppStartDate = ds.Tables[0].Rows[0][8].ToString();
                    }
                    if ((ds.Tables[0].Rows[0][9]) != null && (ds.Tables[0].Rows[0][9]).ToString() != string.Empty)
                    {
                        sMaintenStartDate = ds.Tables[0].Rows[0][9].ToString();
                    }
                    if ((ds.Tables[0].Rows[0][10]) != null && (ds.Tables[0].Rows[0][10]).ToString() != string.Empty)
                    {
                        sTechSupportEndDate = ds.Tables[0].Rows[0][10].ToString();
                    }
                    if ((ds.Tables[0].Rows[0][11]) != null && (ds.Tables[0].Rows[0][11]).ToString() != string.Empty)
                    {
                        sMaintenEndDate = ds.Tables[0].Rows[0][11].ToString();
                    }
                }
            }
        }

        #endregion

        #region version

        /// <summary>
        /// Reads a value with a fixed name under HKEY_LOCAL_MACHINE\SOFTWARE\Document and decrypts
        /// it with this class's Decrypt; a missing key gives an empty string, while a missing value
        /// makes GetValue return null and ToString throw NullReferenceException.
        /// </summary>
        public string GetVersion()
        {
            RegistryKey rkey = Registry.LocalMachine;
            string strRegPath = @"SOFTWARE\Document";
            RegistryKey fKey = rkey.OpenSubKey(strRegPath);
            string VersionInfo = string.Empty;
            if (fKey != null && fKey.ToString() != "")
            {
                VersionInfo = fKey.GetValue("JACSfmIfGeyAT3f2WZUQhg==").ToString();
                return Decrypt(VersionInfo.ToString());
            }
            else
                return string.Empty;
        }


        #endregion Version

        #region web service url change
        /// <summary>
        /// wininet import used by IsConnected.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// True when Windows reports an internet connection state; the Description flags are
        /// discarded, and the license server itself is not contacted.
        /// </summary>
        public static bool IsConnected()
        {
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }

        /// <summary>
        /// Pings a host, then requests the license service with HTTP GET, and returns
        /// "true;&lt;url&gt;" for the URL that answered, "false" when the ping fails and no
        /// fallback answers, or an error message. When Domainurl and Domainipadress are both given,
        /// the domain address is pinged and a successful ping sets isdomainURL so that Domainurl is
        /// requested; otherwise ipadress is pinged and url is requested. Fallbacks go through
        /// ServiceExists.
        /// </summary>
        public static string ServiceExists_old(string Domainurl, string Domainipadress, string url, string ipadress)
        {
            bool returnError = true;
            string error;
            try
            {
                Ping pingSender = new Ping();
                PingReply pingReader;
                if (Domainurl != "" && Domainipadress != "")
                {
                    // A ping that gets no reply within 2000 ms gives a non-Success status rather
                    // than an exception.
                    pingReader = pingSender.Send(Domainipadress, 2000);
                    if (pingReader.Status.ToString() == "Success")
                    {
                        isdomainURL = true;
                    }
                }
                else
                {
                    pingReader = pingSender.Send(ipadress, 2000);

                }


                // When the ping fails, no HTTP request is sent from this method: it tries url
                // through ServiceExists if a distinct domain address was given, or else the fixed
                // fallback service, and otherwise returns "false".
                if (pingReader.Status.ToString() != "Success")
                {
                    if (Domainipadress != ipadress && Domainurl != "")
                    {
                        // ServiceExists runs before the right-hand side is built, so "true;" +
                        // tempURL reads the tempURL that call just set, and the test holds exactly
                        // when that call reported success.
                        if (ServiceExists("", "", url, ipadress) == "true;" + tempURL)
                        {
                            tempURL = url;
                            return "true;" + tempURL;

                        }
                    }
                    else if (ipadress != "203.0.113.10")
                    {
                        // The fixed fallback service is tried unless ipadress is already its host,
                        // so the host whose ping just failed is not requested again.
                        if (ServiceExists("", "", "http://203.0.113.10:5050/PhoenixLicense/Service.asmx", "203.0.113.10") == "true;" + tempURL)
                        {
                            tempURL = "http://203.0.113.10:5050/PhoenixLicense/Service.asmx";
                            return "true;" + tempURL;

                        }
                    }

                    return "false";

                }
                else
                {
                    error = string.Empty;
                    // isdomainURL is true only if the domain ping succeeded; reading it here
                    // clears it for the next probe.
                    if (isdomainURL)
                    {
                        tempURL = Domainurl;
                        isdomainURL = false;
                    }
                    else
                    {
                        tempURL = url;
                    }
                    var request = WebRequest.Create(tempURL) as HttpWebRequest;

                    // With a 30-second timeout, HttpWebRequest reports a timeout as a WebException
                    // from GetResponse.
                    request.Timeout = 30000;


                    try
                    {
                        var response = request.GetResponse() as HttpWebResponse;

                        if (response.StatusCode != HttpStatusCode.OK)
                            throw new Exception("Lic. Server is down, try again later.");

                    }
                    catch (Exception ex)
                    {
                        // A timeout is rethrown as a plain Exception naming ipadress; that
                        // exception has no InnerException, so the outer catch skips its fallbacks
                        // and returns this message, while other exceptions go unchanged to the
                        // matching catch below.
                        if (ex.Message == "The operation has timed out")
                        {
                            throw new Exception("The operation has timed out for " + ipadress + " ");
                        }
                        throw;
                    }
                }

            }
            catch (WebException e)
            {

                // Fallbacks are tried only when the WebException wraps another exception whose
                // text does not mention the fixed fallback host, so a failure of the fallback
                // itself is not retried.
                if (e.InnerException != null && !e.InnerException.ToString().Contains("203.0.113.10"))
                {
                    if (Domainipadress != ipadress && Domainurl != "")
                    {
                        if (ServiceExists("", "", url, ipadress) == "true;" + tempURL)
                        {
                            return "true;" + tempURL;

                        }
                    }
                    else if (ServiceExists("", "", "http://203.0.113.10:5050/PhoenixLicense/Service.asmx", "203.0.113.10") == "true;" + tempURL)
                    {
                        return "true;http://203.0.113.10:5050/PhoenixLicense/Service.asmx";

                    }
                }


                error = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, e);
                // Trace.TraceError is compiled in because TRACE is defined at the top of the file.
                Trace.TraceError(error);
                if (returnError)
                    return "Lic. Server is down, try again later.";

            }
            catch (Exception e)
            {
                // Same fallback rule as the WebException branch, but on failure the exception's
                // own message is returned instead of the fixed server-down text.
                if (e.InnerException != null && !e.InnerException.ToString().Contains("203.0.113.10"))
                {
                    if (Domainipadress != ipadress && Domainurl != "")
                    {
                        if (ServiceExists("", "", url, ipadress) == "true;" + tempURL)
                        {
                            return "true;" + tempURL;

                        }
                    }
                    else if (ServiceExists("", "", "http://203.0.113.10:5050/PhoenixLicense/Service.asmx", "203.0.113.10") == "true;" + tempURL)
                    {
                        return "true;http://203.0.113.10:5050/PhoenixLicense/Service.asmx";

                    }
                }
                error = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, e);
                Trace.TraceError(error);
                if (returnError)
                    return e.Message.ToString().Trim();
            }
            // Reached only after an OK response; every failure path above returns earlier.
            return "true;" + tempURL;
        }

        /// <summary>
        /// Requests the license service with HTTP GET and returns "true;&lt;url&gt;" on an OK
        /// response, or "Lic. Server is down, try again later." otherwise. On failure it recurses
        /// at most twice: first to url without the domain arguments, then to the fixed fallback
        /// service, whose own failure ends the recursion because its URL contains the fallback
        /// host. After a failure or a fallback success, isdomainURL is left true, so the next call
        /// requests its Domainurl argument first.
        /// </summary>
        public static string ServiceExists(string Domainurl, string Domainipadress, string url, string ipadress)
        {
            bool returnError = true;
            string error = string.Empty;
            // Reading isdomainURL clears it, so a flag left by the previous call affects only this
            // request.
            if (isdomainURL)
            {
                tempURL = Domainurl;
                isdomainURL = false;
            }
            else
            {
                tempURL = url;
            }
            var request = WebRequest.Create(tempURL) as HttpWebRequest;

            request.Timeout = 30000;

            try
            {
                // The response body is never read; only whether GetResponse returns with an OK
                // status matters.
                var response = request.GetResponse() as HttpWebResponse;

                if (response.StatusCode != HttpStatusCode.OK)
                    throw new Exception("Lic. Server is down, try again later.");

            }
            catch (Exception e)
            {
                // e.Message is not null for these exceptions, so recursion depends on whether
                // tempURL is already the fallback host; with Domainipadress different from
                // ipadress and every request failing, url fails, the call with empty domain
                // arguments requests url again, then the fallback fails, and the server-down text
                // is returned up both levels.
                if ((e.Message) != null && !tempURL.Contains("203.0.113.10"))
                {
                    if (Domainipadress != ipadress && Domainurl != "")
                    {
                        // As in ServiceExists_old, the inner call finishes before "true;" +
                        // tempURL is built, so the test holds exactly when it succeeded.
                        if (ServiceExists("", "", url, ipadress) == "true;" + tempURL)
                        {
                            isdomainURL = true;
                            return "true;" + tempURL;

                        }
                    }
                    else if (ServiceExists("", "", "http://203.0.113.10:5050/PhoenixLicense/Service.asmx", "203.0.113.10") == "true;" + tempURL)
                    {
                        isdomainURL = true;
                        return "true;http://203.0.113.10:5050/PhoenixLicense/Service.asmx";

                    }
                }
                error = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, e);
                Trace.TraceError(error);
                if (returnError)
                {
                    // Setting the flag on failure makes the next call start from its Domainurl
                    // argument.
                    isdomainURL = true;
                    return "Lic. Server is down, try again later.";

                }
            }
            // Reached only when GetResponse returned an OK status.
            return "true;" + tempURL;
        }

        /// <summary>
        /// Looks only at the interface named exactly "Local Area Connection"; when it has several
        /// DNS-eligible unicast addresses, the last one listed wins (IPv6 included), and an empty
        /// string means none matched.
        /// </summary>
        public static string GetIpAddressofSytsem()
        {
            string strIpAddress = string.Empty;
            foreach (NetworkInterface IC in NetworkInterface.GetAllNetworkInterfaces())
            {

                if (IC.Name.ToString() == "Local Area Connection")
                {
                    IPInterfaceProperties ipProps = IC.GetIPProperties();

                    foreach (IPAddressInformation x in ipProps.UnicastAddresses)
                        if (x.IsDnsEligible)
                        {

                            strIpAddress = x.Address.ToString();
                        }

                }
            }
            return strIpAddress;
        }

        #endregion

        #region Update SerialNo
        /// <summary>
        /// Encrypts SerialNo with the EncryptDecrypt class, which GetLicenseDetails also uses to
        /// decrypt PSQL_PLS, and writes it to every SystemSettings row because the statement has no
        /// WHERE clause. Any exception is swallowed, so the caller gets no sign of failure, and
        /// sSerialNo changes only when GetLicenseDetails runs again.
        /// </summary>
        public void UpdateSerialNo(string Connectionstring, string SerialNo)
        {
            try
            {
                EncryptDecrypt EnDe = new EncryptDecrypt();
                SqlConnection cnn = new SqlConnection(Connectionstring);
                System.String sSql = "update SystemSettings set PSQL_PLS=@SerialNo";
                System.Data.SqlClient.SqlCommand cmd = new SqlCommand(sSql, cnn);
                cmd.Parameters.AddWithValue("@SerialNo", EnDe.Encrypt(SerialNo));
                cnn.Open();
                cmd.ExecuteNonQuery();
                cnn.Close();

            }
            catch (Exception) { }
        }
        #endregion Update SerialNo
    }
}
