/*
 * Reads and writes user accounts, address-book entries and related records, with most methods
 * calling one named stored procedure through SqlHelper and a connection string held in a static
 * field. The constructor must run before any data method, because it loads and decrypts the
 * connection string that those methods read. Reader-based lookups pass the open SqlDataReader to
 * one of three Load...Array helpers, which build one UserInfo per row through the matching
 * Assign... mapper; the caller then returns the first element or null and closes the reader. Write
 * methods build SqlParameter arrays by hand and read results back from output or return-value
 * parameters, or from ExecuteScalar. Save chooses between Insert and Update, and both send the
 * parameter set produced by BuildParameterObject.
 */
using System;

using System.Data;

using System.Data.SqlClient;

using System.Collections;

using System.Configuration;


using PhoenixNextGen.PhoenixDAL;

namespace PhoenixNextGen.CommonServices
{
    /// <summary>
    /// Summary description for UserBL.
    /// </summary>
    public class UserBL
    {
        #region Constructors

        /// <summary>
        /// Static, so one value is shared by every UserBL instance, and each constructor call
        /// overwrites it. Until a constructor has run it holds string.Empty, so a UserBL must be
        /// constructed before any data method is called.
        /// </summary>
        public static string _ConnString = string.Empty;
        public UserBL()
        {
            // Passes the ConnectionString app setting through CommonBL.Decrypt, so the configured
            // value must be in the form Decrypt accepts. If the key is missing, AppSettings
            // returns null and ToString throws NullReferenceException, so construction fails
            // before any query runs.
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }

        ~UserBL()
        {
        }

        #endregion

        /// <summary>
        /// This method will return the user detail of a perticular user.
        /// </summary>
        /// <param name="userName">Userid of the user</param>
        /// <returns>If the detail exist then returns a UserInfo otherwise null</returns>
        public UserInfo GetUserData(string userName)
        {
            // Declared outside the try so the finally block can close the reader whether the
            // lookup returns a user, finds nothing or throws.
            SqlDataReader sqlDataReader = null;
            UserInfo[] userInfo = null;


            try
            {
                SqlParameter sqlparam = new SqlParameter("@vUserName", userName);

                // Runs stp_AuthenticateUser with the user name as its only parameter. The reader
                // stays open until LoadArray has consumed it and is closed only in the finally
                // block.
                sqlDataReader = SqlHelper.ExecuteReader(_ConnString, CommandType.StoredProcedure, "stp_AuthenticateUser", sqlparam);


                // HasRows is false when no account matches. The method then returns null instead
                // of indexing into an empty array.
                if (sqlDataReader != null && sqlDataReader.HasRows)
                {
                    // LoadArray maps every row through AssignData, so the result set must carry
                    // every column AssignData reads. If several rows come back, only the first
                    // user is returned.
                    userInfo = LoadArray(sqlDataReader);
                    return (userInfo[0]);
                }
                return null;
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace intact, and
                // the finally block still closes the reader.
                throw;
            }
            finally
            {
                // Closing here releases the reader on every exit path, including both early
                // returns above.
                if (sqlDataReader != null)
                    sqlDataReader.Close();
            }
        }

        /// <summary>
        /// To get the details of the user to be edited
        /// </summary>
        /// <param name="userName">username</param>
        /// <returns>UserInfo</returns>
        public UserInfo GetUserToEdit(string userName)
        {
            SqlDataReader sqlDataReader = null;
            UserInfo[] userInfo = null;


            try
            {
                SqlParameter sqlparam = new SqlParameter("@vUserName", userName);

                // Same flow as GetUserData, but it runs stp_GetUserToEdit and maps rows through
                // LoadUserArray and AssignUserData. Those do not read AccountAccess or SiteAccess,
                // so the returned UserInfo keeps its defaults for them.
                sqlDataReader = SqlHelper.ExecuteReader(_ConnString, CommandType.StoredProcedure, "stp_GetUserToEdit", sqlparam);


                // When no rows match, the method returns null rather than an empty UserInfo.
                if (sqlDataReader != null && sqlDataReader.HasRows)
                {
                    userInfo = LoadUserArray(sqlDataReader);
                    return (userInfo[0]);
                }
                return null;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Closes the reader on every exit path, as in GetUserData.
                if (sqlDataReader != null)
                    sqlDataReader.Close();
            }
        }

        /// <summary>
        /// This method gets all the names of the employees for the Address Book filter drop down
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAddressBookFilterData()
        {
            try
            {
                // Returns the procedure's whole result set as a DataSet, with no parameters;
                // exceptions are rethrown unchanged.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetAddressBookFilterData");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up one address-book entry by user id. It returns the entry mapped through
        /// AssignAddressBookData, or null when the procedure returns no rows.
        /// </summary>
        public UserInfo GetAddressBookUserData(string pUserID)
        {
            SqlParameter[] sqlparam = null;
            SqlDataReader sqlDataReader = null;
            UserInfo[] userInfo = null;

            try
            {
                sqlparam = new SqlParameter[1];

                // The id is sent as a Text-typed parameter, unlike the VarChar user names used
                // elsewhere in this class.
                sqlparam[0] = new SqlParameter("@nvUserID", SqlDbType.Text);
                sqlparam[0].Value = pUserID;
                // This ExecuteReader overload receives no CommandType argument, unlike the reader
                // calls in GetUserData and GetUserToEdit.
                sqlDataReader = SqlHelper.ExecuteReader(_ConnString, "stp_GetAddressBookUserDetail", sqlparam);
                // Init user object and set property values

                userInfo = LoadAddressBookArray(sqlDataReader);
                // No HasRows check comes first here. An empty reader gives a zero-length array,
                // and the Length test turns that into null.
                return (userInfo.Length > 0 ? userInfo[0] : null);

            }
            finally
            {
                // There is no catch block, so exceptions propagate directly once the finally has
                // closed the reader.
                sqlparam = null;
                if (sqlDataReader != null)
                    sqlDataReader.Close();
                sqlDataReader = null;
            }



        }


        /// <summary>
        /// Gets the group type names for the given group
        /// </summary>
        /// <param name="sGroupID"></param>
        /// <returns></returns>

        public DataSet SelectGroupTypes(string sGroupID)
        {
            try
            {
                DataSet dsGroupRead;
                SqlParameter parmGroupID = new SqlParameter("@vGroupID", sGroupID);
                // Sends the group id as a string to stp_GroupTypeNames and returns all result
                // tables. The parameter's SQL type is inferred from the string value.
                dsGroupRead = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GroupTypeNames", parmGroupID);
                return dsGroupRead;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }


        /// <summary>
        /// Load the company name from the table
        /// </summary>
        /// <returns></returns>
        public string LoadCompanyName()
        {
            try
            {
                // Convert.ToString turns both a null scalar (no rows) and DBNull into an empty
                // string, so callers get "" rather than null when no company name is stored.
                return Convert.ToString(SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_GetCompanyName"));
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetUserNames(string sUserName)
        {
            try
            {
                DataSet dsGroupRead;
                SqlParameter parmUserName = new SqlParameter("@UserName", sUserName);
                // Sends the name as @UserName to stp_GetUserNames and returns every table the
                // procedure produces; any matching or filtering on that value is done inside the
                // procedure.
                dsGroupRead = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetUserNames", parmUserName);
                return dsGroupRead;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Create a new user
        /// </summary>        
        /// <param name="userName"></param>
        /// <param name="type"></param>
        /// <param name="password"></param>
        /// <param name="groupId"></param>
        /// <param name="status"></param>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <param name="LoginName"></param>
        /// <returns></returns>

        public bool CreateUserName(string userName, string userType, string password, int groupId, int status, string name, Guid id, string LoginName, int PageSize,int LanguageId, int SessionTimeOut) {

            try
            {

                // Twelve parameters are sent to stp_createnewuser. The array positions matter only
                // for reading results back below, since each parameter carries its own name.
                SqlParameter[] sqlparam = new SqlParameter[12];
                sqlparam[0] = new SqlParameter("@Password", SqlDbType.VarChar);
                sqlparam[0].Value = password;

                sqlparam[1] = new SqlParameter("@GroupId", SqlDbType.Int);
                sqlparam[1].Value = groupId;

                sqlparam[2] = new SqlParameter("@UserName", SqlDbType.VarChar);
                sqlparam[2].Value = userName;

                sqlparam[3] = new SqlParameter("@UserType", SqlDbType.NVarChar);
                sqlparam[3].Value = userType;

                // The int status is sent as a Bit, so 0 is sent as false and any non-zero value as
                // true.
                sqlparam[4] = new SqlParameter("@Status", SqlDbType.Bit);
                sqlparam[4].Value = status;

                sqlparam[5] = new SqlParameter("@vName", SqlDbType.VarChar);
                sqlparam[5].Value = name;

                // The caller supplies the new user's Guid, so the key is fixed before the insert
                // runs.
                sqlparam[6] = new SqlParameter("@UserId", SqlDbType.UniqueIdentifier);
                sqlparam[6].Value = id;

                // This is the only output parameter, with size 1. After execution its Value holds
                // the procedure's created flag, which is read below.
                sqlparam[7] = new SqlParameter("IsUserCreated", SqlDbType.Bit, 1);
                sqlparam[7].Direction = ParameterDirection.Output;

                sqlparam[8] = new SqlParameter("@LoginName", SqlDbType.VarChar);
                sqlparam[8].Value = LoginName;

                sqlparam[9] = new SqlParameter("@PageSize", SqlDbType.Int);
                sqlparam[9].Value = PageSize;

                sqlparam[10] = new SqlParameter("@LanguageId", SqlDbType.Int);
                sqlparam[10].Value = LanguageId;

                sqlparam[11] = new SqlParameter("@SessionTime", SqlDbType.Int);
                sqlparam[11].Value = SessionTimeOut;


                // The scalar result of the call is discarded. The outcome comes only through the
                // output parameter at index 7, which ADO.NET fills once execution completes.
                SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_createnewuser", sqlparam);


                if (sqlparam[6].Value != DBNull.Value && sqlparam[6].Value != DBNull.Value)
                {
                    // Returns true only when the output flag converts to true. A false flag makes
                    // the method return false.
                    if (Convert.ToBoolean(sqlparam[7].Value))
                        return true;
                    else
                        return false;
                }
                else
                    return false;


            }
            catch (Exception ex)
            {
                throw ex;
            }



        }


        /// <summary>
        /// Update the user details
        /// </summary>       
        /// <param name="password"></param>
        /// <param name="groupId"></param>
        /// <param name="status"></param>
        /// <param name="userName"></param>
        /// <param name="LoginName"></param>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public string UpdateUserDetails(string password, int groupId, int status, string userName, string LoginName, string timeStamp,int PageSize, int languageindex,int SessionTimeOut)
        {
            try
            {
                // Ten parameters are sent to stp_updateuser, identifying the user by @UserName and
                // recording the change under @LoginName.
                SqlParameter[] sqlparam = new SqlParameter[10];

                sqlparam[0] = new SqlParameter("@Password", SqlDbType.VarChar);
                sqlparam[0].Value = password;

                sqlparam[1] = new SqlParameter("@GroupId", SqlDbType.Int);
                sqlparam[1].Value = groupId;

                // Here the int status is sent as VarChar, whereas CreateUserName sends it as Bit.
                sqlparam[2] = new SqlParameter("@Status", SqlDbType.VarChar);
                sqlparam[2].Value = status;

                sqlparam[3] = new SqlParameter("@UserName", SqlDbType.VarChar);
                sqlparam[3].Value = userName;

                sqlparam[4] = new SqlParameter("@LoginName", SqlDbType.VarChar);
                sqlparam[4].Value = LoginName;

                // timeStamp arrives as a string but is bound as BigInt, so it must hold a numeric
                // value. The conversion happens when the command executes, and a non-numeric
                // string fails at that point.
                sqlparam[5] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                sqlparam[5].Value = timeStamp;

                sqlparam[6] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                sqlparam[6].Direction = ParameterDirection.ReturnValue;

                sqlparam[7] = new SqlParameter("@PageSize", SqlDbType.Int);
                sqlparam[7].Value = PageSize;

                sqlparam[8] = new SqlParameter("@LanguageId", SqlDbType.Int);
                sqlparam[8].Value = languageindex;

                sqlparam[9] = new SqlParameter("@SessionTime", SqlDbType.Int);
                sqlparam[9].Value = SessionTimeOut;

                // The result is the first column of the first row returned by stp_updateuser, as
                // text. Callers interpret that string.
                return SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_updateuser", sqlparam).ToString();

            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Add User to the Address Book
        /// </summary>
        /// <param name="address1"></param>
        /// <param name="address2"></param>
        /// <param name="cellPhone"></param>
        /// <param name="city"></param>
        /// <param name="company"></param>
        /// <param name="country"></param>
        /// <param name="email"></param>
        /// <param name="empId"></param>
        /// <param name="fax"></param>
        /// <param name="firstName"></param>
        /// <param name="hireDate"></param>
        /// <param name="lastName"></param>
        /// <param name="phone"></param>
        /// <param name="sms"></param>
        /// <param name="state"></param>
        /// <param name="zip"></param>
        /// <param name="id"></param>
        /// <param name="LoginName"></param>
        /// <returns></returns>
        public string AddUserToAddressBook(string address1, string address2, string cellPhone, string city,
                                         string company, string country, string email, string empId, string fax, string firstName,
                                         string hireDate, string lastName, string phone, string sms, string state, string zip, Guid id, string LoginName,string title,string TitleforAudit)
        {
            try
            {
                // Twenty-one parameters, one of which (index 18) is a return-value slot that takes
                // no input.
                SqlParameter[] sqlparam = new SqlParameter[21];
                sqlparam[0] = new SqlParameter("@FirstName", SqlDbType.VarChar);
                sqlparam[0].Value = firstName;

                sqlparam[1] = new SqlParameter("@LastName", SqlDbType.VarChar);
                sqlparam[1].Value = lastName;

                sqlparam[2] = new SqlParameter("@Address1", SqlDbType.VarChar);
                sqlparam[2].Value = address1;

                sqlparam[3] = new SqlParameter("@Address2", SqlDbType.VarChar);
                sqlparam[3].Value = address2;

                sqlparam[4] = new SqlParameter("@City", SqlDbType.VarChar);
                sqlparam[4].Value = city;

                sqlparam[5] = new SqlParameter("@State", SqlDbType.VarChar);
                sqlparam[5].Value = state;

                sqlparam[6] = new SqlParameter("@Zip", SqlDbType.VarChar);
                sqlparam[6].Value = zip;

                sqlparam[7] = new SqlParameter("@Country", SqlDbType.VarChar);
                sqlparam[7].Value = country;

                sqlparam[8] = new SqlParameter("@Company", SqlDbType.VarChar);
                sqlparam[8].Value = company;

                sqlparam[9] = new SqlParameter("@EmpId", SqlDbType.VarChar);
                sqlparam[9].Value = empId;

                sqlparam[10] = new SqlParameter("@Email", SqlDbType.VarChar);
                sqlparam[10].Value = email;

                // The hire date is passed through as text, so any date parsing is left to the
                // procedure.
                sqlparam[11] = new SqlParameter("@HireDate", SqlDbType.VarChar);
                sqlparam[11].Value = hireDate;

                sqlparam[12] = new SqlParameter("@Phone", SqlDbType.VarChar);
                sqlparam[12].Value = phone;

                sqlparam[13] = new SqlParameter("@Cell", SqlDbType.VarChar);
                sqlparam[13].Value = cellPhone;

                sqlparam[14] = new SqlParameter("@Fax", SqlDbType.VarChar);
                sqlparam[14].Value = fax;

                sqlparam[15] = new SqlParameter("@Sms", SqlDbType.VarChar);
                sqlparam[15].Value = sms;

                // The caller-supplied Guid ties the address-book row to a user id.
                sqlparam[16] = new SqlParameter("@UserId", SqlDbType.UniqueIdentifier);
                sqlparam[16].Value = id;

                sqlparam[17] = new SqlParameter("@LoginName", SqlDbType.VarChar);
                sqlparam[17].Value = LoginName;

                sqlparam[18] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                // This slot receives the integer the procedure returns with RETURN, once execution
                // completes.
                sqlparam[18].Direction = ParameterDirection.ReturnValue;
                sqlparam[19] = new SqlParameter("@Title", SqlDbType.VarChar);
                sqlparam[19].Value = title;

                // The title is sent twice, once as @Title and once, possibly in a different form,
                // as @TitleForAuditTrail, so the procedure can record each separately.
                sqlparam[20] = new SqlParameter("@TitleForAuditTrail", SqlDbType.VarChar);
                sqlparam[20].Value = TitleforAudit;
                
                // The scalar result is ignored; the procedure's return value is what this method
                // reports.
                SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_addressbookuser", sqlparam);

                // Converts the return code to text, so a RETURN of 1 comes back as "1". Callers
                // compare the string.
                return Convert.ToString(sqlparam[18].Value);


            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void CreateNewUser()
        {
        }

        /// <summary>
        /// Returns true when stp_RetrievePassword yields at least one row for the given user name
        /// and password, and false when it yields none. No user data is read from the rows.
        /// </summary>
        public bool GPassword(string username, string password)
        {
            SqlParameter[] sqlparam = null;

            try
            {
                sqlparam = new SqlParameter[2];
                // Both values are sent as Text parameters, and the procedure does the actual
                // matching.
                sqlparam[0] = new SqlParameter("@UserName", SqlDbType.Text);
                sqlparam[0].Value = username;

                sqlparam[1] = new SqlParameter("@OldPassword", SqlDbType.Text);
                sqlparam[1].Value = password;

                // The using block disposes the reader on both return paths, so no separate close
                // is needed in the finally.
                using (SqlDataReader sqlDataReader = SqlHelper.ExecuteReader(_ConnString, CommandType.StoredProcedure, "stp_RetrievePassword", sqlparam))
                {
                    if (sqlDataReader.HasRows)
                        return true;
                    else
                        return false;
                }
            }
            finally
            {
                sqlparam = null;
            }
        }

        /// <summary>
        /// Reads the reader forward to its end and creates one UserInfo per row through AssignData,
        /// keeping row order. With no rows it returns a zero-length array, not null. It does not
        /// close the reader; the caller does.
        /// </summary>
        private UserInfo[] LoadArray(IDataReader pDataReader)
        {
            ArrayList userInfoList = null;
            UserInfo userinfo = null;

            try
            {
                userInfoList = new ArrayList();

                // Read advances one row at a time, and once it returns false the reader cannot be
                // rewound, so each result set can be loaded only once.
                while (pDataReader.Read())
                {
                    userinfo = new UserInfo();
                    AssignData(pDataReader, userinfo);
                    userInfoList.Add(userinfo);
                }

                // ToArray with typeof(UserInfo) builds a typed UserInfo array that the cast
                // accepts, because every element added above is a UserInfo.
                return ((UserInfo[])userInfoList.ToArray(typeof(UserInfo)));
            }
            finally
            {
                userInfoList = null;
                userinfo = null;
            }
        }

        /// <summary>
        /// Same loop as LoadArray, but rows are mapped with AssignUserData for results from
        /// stp_GetUserToEdit.
        /// </summary>
        private UserInfo[] LoadUserArray(IDataReader pDataReader)
        {
            ArrayList userInfoList = null;
            UserInfo userinfo = null;

            try
            {
                userInfoList = new ArrayList();

                while (pDataReader.Read())
                {
                    userinfo = new UserInfo();
                    AssignUserData(pDataReader, userinfo);
                    userInfoList.Add(userinfo);
                }

                return ((UserInfo[])userInfoList.ToArray(typeof(UserInfo)));
            }
            finally
            {
                userInfoList = null;
                userinfo = null;
            }
        }

        /// <summary>
        /// Same loop as LoadArray, but rows are mapped with AssignAddressBookData, for results that
        /// carry only contact columns.
        /// </summary>
        private UserInfo[] LoadAddressBookArray(IDataReader pDataReader)
        {
            ArrayList userInfoList = null;
            UserInfo userinfo = null;

            try
            {
                userInfoList = new ArrayList();

                while (pDataReader.Read())
                {
                    userinfo = new UserInfo();
                    AssignAddressBookData(pDataReader, userinfo);
                    userInfoList.Add(userinfo);
                }

                return ((UserInfo[])userInfoList.ToArray(typeof(UserInfo)));
            }
            finally
            {
                userInfoList = null;
                userinfo = null;
            }
        }

        /// <summary>
        /// Copies the reader's current row into pUserInfo one column at a time. Every column named
        /// below must exist in the result set, because the name indexer throws on an unknown column
        /// and that exception propagates to the caller.
        /// </summary>
        private void AssignData(IDataReader pDataReader, UserInfo pUserInfo)
        {
            try
            {
                if (pDataReader["UserName"] != null)
                    pUserInfo.UserName = CommonBL.GetString(pDataReader["UserName"]);

                // The group id goes through CommonBL.GetInt straight from the raw column value.
                pUserInfo.GroupID = CommonBL.GetInt(pDataReader["GroupID"]);

                #region Assign Address details

                // ToString on a DBNull column yields an empty string, so NULL text columns reach
                // GetString as "".
                pUserInfo.FirstName       =   CommonBL.GetString(pDataReader["FirstName"].ToString());
                pUserInfo.LastName        =   CommonBL.GetString(pDataReader["LastName"].ToString());
                pUserInfo.Password        =   CommonBL.GetString(pDataReader["Password"].ToString());
                pUserInfo.SiteId          =   CommonBL.GetInt(pDataReader["SiteId"]);
                pUserInfo.EmpID           =   CommonBL.GetString(pDataReader["EmpID"]);
                // SiteAdmin is passed as the raw column value, while Status below is converted to
                // text first; both go through CommonBL.GetBool.
                pUserInfo.siteadmin       =   CommonBL.GetBool(pDataReader["SiteAdmin"]);
                pUserInfo.UserType        =   CommonBL.GetString(pDataReader["UserType"].ToString());
                pUserInfo.SMS             =   CommonBL.GetString(pDataReader["SMS"].ToString());
                pUserInfo.Fax             =   CommonBL.GetString(pDataReader["Fax"].ToString());
                pUserInfo.Email           =   CommonBL.GetString(pDataReader["Email"].ToString());
                pUserInfo.Phone           =   CommonBL.GetString(pDataReader["Phone"].ToString());
                pUserInfo.CellPhone       =   CommonBL.GetString(pDataReader["CellPhone"].ToString());
                pUserInfo.Address1        =   CommonBL.GetString(pDataReader["Address1"].ToString());
                pUserInfo.Address2        =   CommonBL.GetString(pDataReader["Address2"].ToString());
                pUserInfo.Status          =   CommonBL.GetBool(pDataReader["Status"].ToString());
                // TimeStamp is read as a 64-bit value here, while AssignUserData reads the same
                // column with GetInt.
                pUserInfo.TimeStamp       =   CommonBL.GetInt64(pDataReader["TimeStamp"]);
                // The PageSize property is filled from the udPageSize column, not from a column
                // named PageSize.
                pUserInfo.PageSize        =   CommonBL.GetInt(pDataReader["udPageSize"]);
                // AccountAccess and SiteAccess are filled only by this mapper, so only GetUserData
                // results carry them.
                pUserInfo.AccountAccess   =   CommonBL.GetString(pDataReader["AccountAccess"].ToString());
                pUserInfo.SiteAccess      =   CommonBL.GetString(pDataReader["SiteAccess"].ToString());
                pUserInfo.LanguageId      =   CommonBL.GetInt(pDataReader["LanguageId"]);
                pUserInfo.SessionTime     =   CommonBL.GetInt(pDataReader["SessionTime"]);
                #endregion
               
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps the same columns as AssignData for the edit lookup, except AccountAccess and
        /// SiteAccess, and with a different reader for TimeStamp.
        /// </summary>
        private void AssignUserData(IDataReader pDataReader, UserInfo pUserInfo)
        {
            try
            {
                if (pDataReader["UserName"] != null)
                    pUserInfo.UserName = CommonBL.GetString(pDataReader["UserName"]);

                pUserInfo.GroupID = CommonBL.GetInt(pDataReader["GroupID"]);

                #region Assign Address details
                pUserInfo.FirstName       =    CommonBL.GetString(pDataReader["FirstName"].ToString());
                pUserInfo.LastName        =    CommonBL.GetString(pDataReader["LastName"].ToString());
                pUserInfo.Password        =    CommonBL.GetString(pDataReader["Password"].ToString());
                pUserInfo.SiteId          =    CommonBL.GetInt(pDataReader["SiteId"]);
                pUserInfo.EmpID           =    CommonBL.GetString(pDataReader["EmpID"]);
                pUserInfo.siteadmin       =    CommonBL.GetBool(pDataReader["SiteAdmin"]);
                pUserInfo.UserType        =    CommonBL.GetString(pDataReader["UserType"].ToString());
                pUserInfo.SMS             =    CommonBL.GetString(pDataReader["SMS"].ToString());
                pUserInfo.Fax             =    CommonBL.GetString(pDataReader["Fax"].ToString());
                pUserInfo.Email           =    CommonBL.GetString(pDataReader["Email"].ToString());
                pUserInfo.Phone           =    CommonBL.GetString(pDataReader["Phone"].ToString());
                pUserInfo.CellPhone       =    CommonBL.GetString(pDataReader["CellPhone"].ToString());
                pUserInfo.Address1        =    CommonBL.GetString(pDataReader["Address1"].ToString());
                pUserInfo.Address2        =    CommonBL.GetString(pDataReader["Address2"].ToString());
                pUserInfo.Status          =    CommonBL.GetBool(pDataReader["Status"].ToString());
                // TimeStamp goes through GetInt here, unlike the GetInt64 call in AssignData.
                pUserInfo.TimeStamp       =    CommonBL.GetInt(pDataReader["TimeStamp"]);
                pUserInfo.PageSize        =    CommonBL.GetInt(pDataReader["udPageSize"]);
                pUserInfo.LanguageId  =        CommonBL.GetInt(pDataReader["LanguageId"]);
                pUserInfo.SessionTime     =    CommonBL.GetInt(pDataReader["SessionTime"]);


                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills only the name, employee id and contact or address fields, so the other UserInfo
        /// properties keep their defaults. City, State and ZipCode are read only by this mapper.
        /// </summary>
        private void AssignAddressBookData(IDataReader pDataReader, UserInfo pUserInfo)
        {
            try
            {
                    #region Assign Address details
                pUserInfo.FirstName       =   CommonBL.GetString(pDataReader["FirstName"].ToString());
                pUserInfo.LastName        =   CommonBL.GetString(pDataReader["LastName"].ToString());
                pUserInfo.EmpID           =   CommonBL.GetString(pDataReader["EmpID"]);
                pUserInfo.SMS             =   CommonBL.GetString(pDataReader["SMS"].ToString());
                pUserInfo.Fax             =   CommonBL.GetString(pDataReader["Fax"].ToString());
                pUserInfo.Email           =   CommonBL.GetString(pDataReader["Email"].ToString());
                pUserInfo.Phone           =   CommonBL.GetString(pDataReader["Phone"].ToString());
                pUserInfo.CellPhone       =   CommonBL.GetString(pDataReader["CellPhone"].ToString());
                pUserInfo.Address1        =   CommonBL.GetString(pDataReader["Address1"].ToString());
                pUserInfo.Address2        =   CommonBL.GetString(pDataReader["Address2"].ToString());
                pUserInfo.City            =   CommonBL.GetString(pDataReader["City"].ToString());
                pUserInfo.State           =   CommonBL.GetString(pDataReader["State"].ToString());
                // The zip code comes from a column named ZipCode.
                pUserInfo.ZipCode         =   CommonBL.GetString(pDataReader["ZipCode"].ToString());
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet GetSystemName()
        {
            try
            {
                // Returns the system type table. UpdateAddressBook reads the SYSTEM_TYPE column of
                // its first row to choose which procedure to call.
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_getSystemType");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Update the address on the address book
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="address1"></param>
        /// <param name="address2"></param>
        /// <param name="city"></param>
        /// <param name="state"></param>
        /// <param name="zipcode"></param>
        /// <param name="country"></param>
        /// <param name="company"></param>
        /// <param name="empId"></param>
        /// <param name="hireDate"></param>
        /// <param name="email"></param>
        /// <param name="phone"></param>
        /// <param name="CellPhone"></param>
        /// <param name="fax"></param>
        /// <param name="sms"></param>
        /// <param name="id"></param>
        /// <param name="LoginName"></param>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public string UpdateAddressBook(string firstName, string lastName, string address1, string address2, string city, string state, string zipcode,
                                         string country, string company, string empId, string hireDate, string email, string phone, string CellPhone,
                                         string fax, string sms, Guid id, string LoginName, string timeStamp,string title)
        {
            try
            {
                // The system type is fetched on every call, before any parameter is built, which
                // adds one round trip to each update.
                DataSet ds=new DataSet();
                ds=GetSystemName();
                SqlParameter[] sqlparam=new SqlParameter[0];
                // SYSTEM_TYPE is compared exactly, including case. PHOENIXSQLLITE needs a 21st
                // slot for the return-value parameter, and PHOENIXSQL uses 20. The first table
                // must have at least one row, or Rows[0] throws.
                if (ds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                    sqlparam = new SqlParameter[21];
                else if (ds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                    sqlparam = new SqlParameter[20];


               
               // Types here differ from AddUserToAddressBook: several fields are NVarChar or Text
               // rather than VarChar.
               sqlparam[0] = new SqlParameter("@FirstName", SqlDbType.NVarChar);
                sqlparam[0].Value = firstName;

                sqlparam[1] = new SqlParameter("@LastName", SqlDbType.VarChar);
                sqlparam[1].Value = lastName;

                sqlparam[2] = new SqlParameter("@Address1", SqlDbType.Text);
                sqlparam[2].Value = address1;

                sqlparam[3] = new SqlParameter("@Address2", SqlDbType.Text);
                sqlparam[3].Value = address2;

                sqlparam[4] = new SqlParameter("@City", SqlDbType.Text);
                sqlparam[4].Value = city;

                sqlparam[5] = new SqlParameter("@State", SqlDbType.Text);
                sqlparam[5].Value = state;

                // This call names the zip parameter @ZipCode, while stp_addressbookuser takes
                // @Zip.
                sqlparam[6] = new SqlParameter("@ZipCode", SqlDbType.Text);
                sqlparam[6].Value = zipcode;

                sqlparam[7] = new SqlParameter("@Country", SqlDbType.NVarChar);
                sqlparam[7].Value = country;

                sqlparam[8] = new SqlParameter("@Company", SqlDbType.NVarChar);
                sqlparam[8].Value = company;

                sqlparam[9] = new SqlParameter("@EmpId", SqlDbType.NVarChar);
                sqlparam[9].Value = empId;

                sqlparam[10] = new SqlParameter("@HireDate", SqlDbType.NVarChar);
                sqlparam[10].Value = hireDate;

                sqlparam[11] = new SqlParameter("@Email", SqlDbType.NVarChar);
                sqlparam[11].Value = email;

                sqlparam[12] = new SqlParameter("@Phone", SqlDbType.NVarChar);
                sqlparam[12].Value = phone;

                sqlparam[13] = new SqlParameter("@CellPhone", SqlDbType.Text);
                sqlparam[13].Value = CellPhone;

                sqlparam[14] = new SqlParameter("@Fax", SqlDbType.NVarChar);
                sqlparam[14].Value = fax;

                sqlparam[15] = new SqlParameter("@SMS", SqlDbType.NVarChar);
                sqlparam[15].Value = sms;

                sqlparam[16] = new SqlParameter("@UserId", SqlDbType.UniqueIdentifier);
                sqlparam[16].Value = id;

                sqlparam[17] = new SqlParameter("@LoginName", SqlDbType.VarChar);
                sqlparam[17].Value = LoginName;

                // timeStamp is bound as BigInt, so the string must be numeric when the command
                // executes.
                sqlparam[18] = new SqlParameter("@inChgTimeStamp", SqlDbType.BigInt);
                sqlparam[18].Value = timeStamp;

                sqlparam[19] = new SqlParameter("@Title", SqlDbType.VarChar);
                sqlparam[19].Value = title;
                // Holds the text result of whichever procedure runs below.
                string ReturnVal=string.Empty ;
                if (ds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQLLITE")
                {
                    // For PHOENIXSQLLITE, the outcome is the RETURN value captured in slot 20
                    // after stp_PLite_UpdateAddressBook runs.
                    sqlparam[20] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                    sqlparam[20].Direction = ParameterDirection.ReturnValue;
                    SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_PLite_UpdateAddressBook", sqlparam);
                    ReturnVal=Convert.ToString(sqlparam[20].Value);
                }
                else if (ds.Tables[0].Rows[0]["SYSTEM_TYPE"].ToString() == "PHOENIXSQL")
                {
                     // For PHOENIXSQL, the outcome is the first column of the first row returned,
                     // as text. The 20-element array has no return-value slot.
                     ReturnVal=SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_UpdateAddressBook", sqlparam).ToString();
                }

                return ReturnVal;
                
             
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void AuthenticateOldPAssword()
        {
            try
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// Updates the password, page size and session time of the user
        /// </summary>
        /// <param name="username"></param>
        /// <param name="newPassword"></param>
        public void UpdatePassword(string username, string newPassword, int PageSize, int SessionTime)
        {
            SqlParameter[] sqlParams = null;

            try
            {

                // The username argument is bound to @UserId.
                sqlParams = new SqlParameter[4];
                sqlParams[0] = new SqlParameter("@UserId", SqlDbType.Text);
                sqlParams[0].Value = username;

                sqlParams[1] = new SqlParameter("@NewPassword", SqlDbType.Text);
                sqlParams[1].Value = newPassword;

                // This constructor overload infers the SQL type from the int value, so page size
                // and session time go as integers.
                sqlParams[2] = new SqlParameter("@PageSize", PageSize);

                sqlParams[3] = new SqlParameter("@SessionTime", SessionTime);
                
                // The call passes no CommandType. The method returns nothing, so callers learn of
                // failure only through exceptions.
                int _iReturnValue = SqlHelper.ExecuteNonQuery(_ConnString, "stp_UpdatePassword", sqlParams);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Gets the users with the selected security group
        /// </summary>
        /// <param name="currentPageIndex">Current Page Index</param>
        /// <param name="pageSize">Page Size to be displayed in the Grid</param>
        /// <param name="totalResults">Total number of results</param>
        /// <param name="sortDirection">Sort Direction</param>
        /// <param name="sortBy">Columns to be sorted by</param>
        /// <returns>Users Dataset</returns>
        public DataSet GetAllUsersDetails(int currentPageIndex, int pageSize, out int totalResults,
                                          string sortDirection, string sortBy)
        {
            DataSet pDataSet        =   null;

            try
            {
                // Turns a zero-based page index into 1-based inclusive row bounds. Index 2 with
                // pageSize 10 gives startRow 21 and endRow 30, and index 0 gives 1 to 10.
                int startRow        =   (currentPageIndex * pageSize) + 1;
                int endRow          =   (currentPageIndex * pageSize) + pageSize;
                // An out parameter must be assigned on every normal return path. The procedure's
                // total replaces this value after the call.
                totalResults        =   0;

                SqlParameter [] sqlparam = new SqlParameter[5];


                #region Parameters Assign


                // Sort column and direction are passed as strings of up to 40 characters each, and
                // the procedure interprets them.
                sqlparam[0]             =   new SqlParameter("@vSortBy",SqlDbType.VarChar,40);
                sqlparam[0].Value       =   sortBy;
                sqlparam[1]             =   new SqlParameter("@vSortDirection",SqlDbType.VarChar,40);
                sqlparam[1].Value       =   sortDirection;
                sqlparam[2]             =   new SqlParameter("@start_Record",startRow);
                sqlparam[3]             =   new SqlParameter("@End_Record",endRow);
                // This output parameter carries the total row count across all pages, not just the
                // rows in the returned page.
                sqlparam[4]             =   new SqlParameter("@no_results_total",SqlDbType.Int);
                sqlparam[4].Direction   =   ParameterDirection.Output;

                #endregion
                // Execute the store procedure
                pDataSet                =   SqlHelper.ExecuteDataset(_ConnString,CommandType.StoredProcedure,"stp_GetAllUsersList",
                                                                sqlparam);
                // Output values are available only after the procedure completes, so this read
                // must follow ExecuteDataset.
                totalResults            =   Convert.ToInt32(sqlparam[4].Value);

                return pDataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the local does not affect the DataSet already chosen as the return
                // value.
                pDataSet    =   null;
            }
        }

        /// <summary>
        /// checks the group to be edited before going to edit
        /// </summary>
        /// <param name="sUserName">User Name</param>
        /// <param name="sGroupID">Groupid</param>
        /// <returns>returns an int with the result</returns>
        public int CheckGroupsToEdit(string sUserName, string sGroupID)
        {
            try
            {
                // Three parameters: user name and group id go in, and @iResult comes back out.
                SqlParameter[] pParmData        =   new SqlParameter[3];

                pParmData[0]                    =   new SqlParameter("@vUserName", SqlDbType.VarChar);
                pParmData[0].Value              =   sUserName;
                pParmData[1]                    =   new SqlParameter("@vGroupID", SqlDbType.VarChar);
                pParmData[1].Value              =   sGroupID;
                pParmData[2]                    =   new SqlParameter("@iResult", SqlDbType.Int);
                pParmData[2].Direction          =   ParameterDirection.Output;
                // The row count from ExecuteNonQuery is not used; only the output parameter
                // carries the result.
                SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure, "stp_CheckGroupsToEdit", pParmData);

                // Convert.ToInt16 limits the result to the 16-bit range and throws
                // OverflowException beyond it, before the value widens back to int.
                return Convert.ToInt16(pParmData[2].Value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }


        /// <summary>
        /// Deletes the user name selected
        /// </summary>
        /// <param name="pUserName">loginname</param>
        /// <param name="userName">User who will delete the user</param>
        /// <param name="GroupId"></param>
        /// <returns></returns>
        public int DeleteUsers(string pUserName, string userName, string GroupId)
        {


            int iResult = 0;
            try
            {
                // Four parameters: the user to delete, the acting user, a return-value slot and
                // the group id.
                SqlParameter[] sqlparam = new SqlParameter[4];

                // The user to delete, sent as VarChar(30) like the other two string parameters;
                // longer values are truncated to that size.
                sqlparam[0] = new SqlParameter("@nvUserName", SqlDbType.VarChar, 30);
                sqlparam[0].Value = pUserName;

                sqlparam[1] = new SqlParameter("@UserName", SqlDbType.VarChar, 30);
                sqlparam[1].Value = userName;

                sqlparam[2] = new SqlParameter("@ReturnValue", SqlDbType.Int);
                // The procedure's RETURN code becomes this method's result.
                sqlparam[2].Direction = ParameterDirection.ReturnValue;
                sqlparam[3] = new SqlParameter("@vGroupID", SqlDbType.VarChar, 30);
                sqlparam[3].Value = GroupId;

                // The scalar result is ignored; only the return-value parameter is read
                // afterwards.
                SqlHelper.ExecuteScalar(_ConnString, CommandType.StoredProcedure, "stp_DeleteNewUsers", sqlparam);

                // Convert.ToInt32 turns the filled return value into the int result.
                return Convert.ToInt32(sqlparam[2].Value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iResult = 0;
            }
        }

        /// <summary>
        /// Deletes the selected transactions
        /// </summary>
        /// <param name="siteID">transation id of the trans to be deleted</param>
        /// <param name="transType">type of the transaction</param>
        /// <param name="transID">transaction id</param>
        /// <returns>returns an integer with the number of rows affected</returns>
        public int DeleteTrans(string siteID, bool transType, string transID)
        {
            int iResult = 0;
            try
            {
                SqlParameter[] sqlparam = new SqlParameter[3];

                sqlparam[0] = new SqlParameter("@SiteId", SqlDbType.VarChar);
                sqlparam[0].Value = siteID;

                // transType is bound to @bIsIncomplete, so true asks the procedure to act on
                // incomplete transactions.
                sqlparam[1] = new SqlParameter("@bIsIncomplete", SqlDbType.Bit);
                sqlparam[1].Value = transType;

                sqlparam[2] = new SqlParameter("@TransID", SqlDbType.VarChar);
                sqlparam[2].Value = transID;


                // The result is whatever the procedure selects, passed through CommonBL.GetInt.
                // This overload takes no CommandType argument.
                return CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteTransactions", sqlparam));

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iResult = 0;
            }
        }

        /// <summary>
        /// Deletes the selected site
        /// </summary>
        /// <param name="pSiteid">site id of the site</param>
        /// <param name="userName">User who will delete the site</param>
        /// <returns>returns an integer with the number of rows affected</returns>
        public int DeleteSite(string pSiteid, string userName)
        {
            int iResult = 0;
            try
            {

                // Site id and user name are passed as plain values, not named SqlParameter
                // objects, so their order here is what links them to the procedure's parameters.
                return CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteSites", pSiteid,userName));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iResult = 0;
            }
        }

        /// <summary>
        /// Deletes the selected company
        /// </summary>
        /// <param name="pSiteid">site id of company</param>
        /// <returns>returns an integer with the number of rows affected</returns>
        public int DeleteCom(string pSiteid)
        {
            int iResult = 0;
            try
            {

                // A single plain value is passed, with no parameter name, and the scalar result is
                // converted by CommonBL.GetInt.
                return CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteCom", pSiteid));


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iResult = 0;
            }
        }

        /// <summary>
        /// Deletes the selected fuel provider
        /// </summary>
        /// <param name="Name">provider name of the fuel</param>
        /// <param name="sLoginName">logged on username</param>
        /// <returns>returns an integer with the number of rows affected</returns>
        public int DeleteFuelProviders(string Name, string sLoginName)
        {
            int iResult = 0;
            try
            {
                SqlParameter[] sqlparam = new SqlParameter[2];

                // The Name argument is sent as @FProvId, with the acting login name as the second
                // parameter.
                sqlparam[0] = new SqlParameter("@FProvId", SqlDbType.NVarChar);
                sqlparam[0].Value = Name;

                sqlparam[1] = new SqlParameter("@LoginName", SqlDbType.NVarChar);
                sqlparam[1].Value = sLoginName;

                // Returns the procedure's scalar result through CommonBL.GetInt.
                return CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteFuelProvider", sqlparam));


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iResult = 0;
            }
        }

        /// <summary>
        /// Deletes the selected Group
        /// </summary>
        /// <param name="ID">id of group</param>
        /// <returns>returns an integer with the number of rows affected</returns>
        public int DeleteGroup(string ID)
        {
            int iResult = 0;
            try
            {

                // The group id is passed as a plain value, and the scalar result is converted by
                // CommonBL.GetInt.
                return CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteGroups", ID));


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iResult = 0;
            }
        }

        /// <summary>
        /// Save the user information into the DataBase
        /// </summary>
        /// <returns> Returns an int ID. if new record return 0, if old record return 1
        /// and salve id , if input parameters are wrong return -1</returns>
        public int Save(UserInfo pUserInfo, string pUserName)
        {
            int iResult = 0;

            try
            {
                // A blank or whitespace-only pUserName means a new record, so Insert runs with an
                // empty updater name. pUserName must not be null, because Trim is called on it.
                if (pUserName.ToString().Trim().Equals(string.Empty))
                {
                    // Insert sends string.Empty as @nvupdateUserName through BuildParameterObject.
                    iResult = Insert(pUserInfo,string.Empty);
                }
                else
                {
                    // Any non-blank name runs Update, with pUserName recorded as the updating
                    // user.
                    iResult = Update(pUserInfo, pUserName);
                }

                // Passes on the procedure's scalar result as converted by CommonBL.GetInt.
                return iResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update the user information into the DataBase
        /// </summary>
        /// <param name="pUserInfo">UserInfo</param>
        /// <returns>returns the control id</returns>
        private int Update(UserInfo pUserInfo, string pUserName)
        {
            SqlParameter[] pParmData = null;
            int iResult = 0;
            try
            {
                pParmData = new SqlParameter[18];
                // BuildParameterObject returns its own 18-element array, which replaces the one
                // allocated on the line above.
                pParmData = BuildParameterObject(pUserInfo, pUserName);

                // Runs stp_UpdateNewUsers with the same parameter set that Insert uses, and
                // converts the scalar result through CommonBL.GetInt.
                iResult = CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_UpdateNewUsers", pParmData));

                return iResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                pParmData = null;
                iResult = 0;
            }
        }

        /// <summary>
        /// Insert the user information into the DataBase
        /// </summary>
        /// <param name="pUserInfo">UserInfo</param>
        /// <returns>returns the control id</returns>
        private int Insert(UserInfo pUserInfo, string pUserName)
        {
            SqlParameter[] pParmData = null;
            int iResult = 0;
            try
            {
                pParmData = new SqlParameter[18];
                pParmData = BuildParameterObject(pUserInfo, pUserName);
                // Runs stp_InsertNewUser, and the scalar result becomes the return value of Save.
                iResult = CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_InsertNewUser", pParmData));

                return iResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                pParmData = null;
                iResult = 0;
            }
        }

        /// <summary>
        /// Returns an Array of Sql Parameters
        /// </summary>
        /// <param name="pUserInfo">User Info Object</param>
        /// <returns>Array of Sql Parameters</returns>
        public SqlParameter[] BuildParameterObject(UserInfo pUserInfo, string pUserName)
        {
            // Builds the 18 named parameters shared by Insert and Update. Every string field is
            // sent as NVarChar(50), so longer values are truncated to 50 characters.
            SqlParameter[] pParmData = null;
            try
            {
                pParmData = new SqlParameter[18];

                // UserName, EmpID, SSN, FirstName, LastName, Address1 and Address2 are passed
                // through unchanged, including empty strings.
                pParmData[0] = new SqlParameter("@nvUserName", SqlDbType.NVarChar, 50);
                pParmData[0].Value = pUserInfo.UserName;

                pParmData[1] = new SqlParameter("@nvEmpID", SqlDbType.NVarChar, 50);
                pParmData[1].Value = pUserInfo.EmpID;

                pParmData[2] = new SqlParameter("@nvSSN", SqlDbType.NVarChar, 50);
                pParmData[2].Value = pUserInfo.SSN;

                pParmData[3] = new SqlParameter("@nvFirstName", SqlDbType.NVarChar, 50);
                pParmData[3].Value = pUserInfo.FirstName;

                pParmData[4] = new SqlParameter("@nvLastName", SqlDbType.NVarChar, 50);
                pParmData[4].Value = pUserInfo.LastName;
                // Password must not be null, because ToString is called on it. Both branches send
                // NVarChar(50), and an empty password goes as an empty string rather than NULL.
                if (pUserInfo.Password.ToString().Equals(string.Empty))
                {
                    pParmData[5] = new SqlParameter("@nvPassword", SqlDbType.NVarChar, 50);
                    pParmData[5].Value = string.Empty;
                }
                else
                {
                    pParmData[5] = new SqlParameter("@nvPassword", SqlDbType.NVarChar, 50);
                    pParmData[5].Value = pUserInfo.Password;
                }

                pParmData[6] = new SqlParameter("@nvAddress1", SqlDbType.NVarChar, 50);
                pParmData[6].Value = pUserInfo.Address1;

                pParmData[7] = new SqlParameter("@nvAddress2", SqlDbType.NVarChar, 50);
                pParmData[7].Value = pUserInfo.Address2;

                // An empty City becomes a database NULL, and State, ZipCode, Phone, CellPhone and
                // HireDate follow the same rule below. For example, City "" sends NULL for
                // @nvCity, while a non-empty State is sent as given. Each of these must be
                // non-null, because ToString is called on it.
                if (pUserInfo.City.ToString().Equals(string.Empty))
                {
                    pParmData[8] = new SqlParameter("@nvCity", SqlDbType.NVarChar, 50);
                    pParmData[8].Value = DBNull.Value;
                }
                else
                {
                    pParmData[8] = new SqlParameter("@nvCity", SqlDbType.NVarChar, 50);
                    pParmData[8].Value = pUserInfo.City;
                }

                if (pUserInfo.State.ToString().Equals(string.Empty))
                {
                    pParmData[9] = new SqlParameter("@nvState", SqlDbType.NVarChar, 50);
                    pParmData[9].Value = DBNull.Value;
                }
                else
                {
                    pParmData[9] = new SqlParameter("@nvState", SqlDbType.NVarChar, 50);
                    pParmData[9].Value = pUserInfo.State;
                }
                if (pUserInfo.ZipCode.ToString().Equals(string.Empty))
                {
                    pParmData[10] = new SqlParameter("@nvZipCode", SqlDbType.NVarChar, 50);
                    pParmData[10].Value = DBNull.Value;
                }
                else
                {
                    pParmData[10] = new SqlParameter("@nvZipCode", SqlDbType.NVarChar, 50);
                    pParmData[10].Value = pUserInfo.ZipCode;
                }

                if (pUserInfo.Phone.ToString().Equals(string.Empty))
                {
                    pParmData[11] = new SqlParameter("@nvPhone", SqlDbType.NVarChar, 50);
                    pParmData[11].Value = DBNull.Value;
                }
                else
                {
                    pParmData[11] = new SqlParameter("@nvPhone", SqlDbType.NVarChar, 50);
                    pParmData[11].Value = pUserInfo.Phone;
                }

                if (pUserInfo.CellPhone.ToString().Equals(string.Empty))
                {
                    pParmData[12] = new SqlParameter("@nvCellPhone", SqlDbType.NVarChar, 50);
                    pParmData[12].Value = DBNull.Value;
                }
                else
                {
                    pParmData[12] = new SqlParameter("@nvCellPhone", SqlDbType.NVarChar, 50);
                    pParmData[12].Value = pUserInfo.CellPhone;
                }
                if (pUserInfo.HireDate.ToString().Equals(string.Empty))
                {
                    // The hire date is sent as NVarChar text, not as a date type.
                    pParmData[13] = new SqlParameter("@dtHireDate", SqlDbType.NVarChar, 50);
                    pParmData[13].Value = DBNull.Value;
                }
                else
                {
                    pParmData[13] = new SqlParameter("@dtHireDate", SqlDbType.NVarChar, 50);
                    pParmData[13].Value = pUserInfo.HireDate;
                }
                // The Manager, MainCont and Memo flags each map directly to a Bit parameter, true
                // or false.
                if (pUserInfo.Manager)
                {
                    pParmData[14] = new SqlParameter("@btManager", SqlDbType.Bit);
                    pParmData[14].Value = true;
                }
                else
                {
                    pParmData[14] = new SqlParameter("@btManager", SqlDbType.Bit);
                    pParmData[14].Value = false;
                }
                if (pUserInfo.MainCont)
                {
                    pParmData[15] = new SqlParameter("@btMainCont", SqlDbType.Bit);
                    pParmData[15].Value = true;
                }
                else
                {
                    pParmData[15] = new SqlParameter("@btMainCont", SqlDbType.Bit);
                    pParmData[15].Value = false;
                }
                if (pUserInfo.Memo)
                {
                    pParmData[16] = new SqlParameter("@btMemo", SqlDbType.Bit);
                    pParmData[16].Value = true;
                }
                else
                {
                    pParmData[16] = new SqlParameter("@btMemo", SqlDbType.Bit);
                    pParmData[16].Value = false;
                }

                // The updater name is the last parameter, and Insert passes an empty string here.
                pParmData[17] = new SqlParameter("@nvupdateUserName", SqlDbType.NVarChar, 50);
                pParmData[17].Value = pUserName;

                return pParmData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the local does not affect the array already chosen as the return value.
                pParmData = null;
            }
        }

        /// <summary>
        /// Returns the 1-based number of the first record on a page for a zero-based PageIndex,
        /// using a fixed page size of 10 that does not depend on any pageSize argument.
        /// </summary>
        public int Recordcount(int PageIndex)
        {
            try
            {
                int StartRecords = 0;
                // EndRecords is the page's last record number, so PageIndex 3 gives 40.
                int EndRecords = (PageIndex + 1) * 10;
                // Index 0 gives 1 directly, and any other index gives EndRecords minus 9, so
                // PageIndex 3 gives 31. The else formula would also yield 1 for index 0. There is
                // no range check, so PageIndex -1 gives -9.
                if (PageIndex == 0)
                    StartRecords = PageIndex + 1;
                else
                    StartRecords = EndRecords - 9;
                return StartRecords;
            }
            catch
            {
                throw;
            }
        }
    }
}
