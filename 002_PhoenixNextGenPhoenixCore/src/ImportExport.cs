/*
 * Wraps stored procedures for a custom export feature and returns their results as ADO.NET tables
 * or datasets. Building an instance decrypts the configured connection string into a static field
 * that every method passes to SqlHelper, so an instance must be created before any query runs.
 * Lookups return the first table of a procedure's result, and keyed lookups pass their argument as
 * one NVarChar parameter. getCustomExportData turns a page number into a record range and reads
 * back a total, and InsertCustomExportInformation sends an XML column list with a mode. Errors are
 * passed on to the caller rather than handled.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

using PhoenixNextGen.PhoenixDAL;
using PhoenixNextGen.CommonServices;

namespace PhoenixNextGen.PhoenixCore
{
    public class ImportExport
    {
        /// <summary>
        /// All instances share this field, so each new instance overwrites it with a freshly
        /// decrypted value. It stays empty until the first constructor has run.
        /// </summary>
        public static string _ConnString = String.Empty;
        /// <summary>
        /// Define connection string 
        /// </summary>
        public ImportExport()
        {
            // If the ConnectionString setting is missing, the indexer returns null and ToString
            // throws, so construction fails before any query can run.
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~ImportExport()
        {
        }
        /// <summary>
        ///  Bind column name
        /// </summary>
        public DataTable getColumnNameBind(string ExportType)
        {
            // The bare throw in the catch rethrows with the original stack trace. The other lookup
            // methods repeat this pattern.
            try
            {
                SqlParameter[] arParams = new SqlParameter[1];
                arParams[0] = new SqlParameter("@ExportTypeId", SqlDbType.NVarChar);
                // A null argument leaves Value null, which ADO.NET treats as an omitted parameter
                // rather than SQL NULL.
                arParams[0].Value = ExportType;
                //Getting dataset by executing stp_GetColumnName
                DataSet cList = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetColumnName", arParams);
                // Only the first result set is kept. If the procedure returns no result set,
                // Tables[0] throws.
                return cList.Tables[0];
            }
            catch (Exception)
            {
                //Throw exception
                throw;
            }
        }
        /// <summary>
        /// Drop down bind.
        /// </summary>
        public DataSet getDropDownBind()
        {
            try
            {
                //Getting dataset by executing SP_GetDropDownBind
                return SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "SP_GetDropDownBind");
            }
            catch (Exception)
            {
                //Throw exception
                throw;
            }
        }
        /// <summary>
        /// Get custom export information
        /// </summary>
        public DataTable getCustomExportInfo()
        {
            try
            {
                //Getting dataset by executing stp_GetCustomExportInfo
                DataSet cExportMaster = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCustomExportInfo");
                return cExportMaster.Tables[0];
            }
            catch (Exception)
            {
                //Throw exception
                throw;
            }
        }
        /// <summary>
        /// Get custom export data
        /// </summary>
        public DataSet getCustomExportData(int currentPageIndex, int pageSize, out int totalResults,
            string sGroupID, string sortDirection, string sortBy, string state)
        {
            try
            {
                DataSet dsResponse = new DataSet();
                // The zero-based page index becomes a one-based inclusive record range. For
                // example, page 2 with pageSize 10 gives records 21 to 30, and page 0 gives 1 to
                // 10.
                int nBegin = (((currentPageIndex * pageSize) + 1));
                int nEnd = ((currentPageIndex * pageSize) + pageSize);

                SqlParameter[] arParams = new SqlParameter[7];
                arParams[0] = new SqlParameter("@vGroupId", SqlDbType.VarChar, 40);
                arParams[0].Value = sGroupID;
                arParams[1] = new SqlParameter("@vSortBy", SqlDbType.VarChar, 40);
                arParams[1].Value = sortBy;
                arParams[2] = new SqlParameter("@vSortDirection", SqlDbType.VarChar, 40);
                arParams[2].Value = sortDirection;
                arParams[3] = new SqlParameter("@vStatus", SqlDbType.VarChar, 40);
                arParams[3].Value = state;
                // These two parameters are built from int values, so their SQL type is inferred
                // instead of being declared like the others.
                arParams[4] = new SqlParameter("@Start_Record", nBegin);
                arParams[5] = new SqlParameter("@End_Record", nEnd);
                // The parameter is declared as output so the procedure can report the total row
                // count separately from the page of rows it returns.
                arParams[6] = new SqlParameter("@no_results_total", SqlDbType.Int);
                arParams[6].Direction = ParameterDirection.Output;
                //Getting dataset by executing stp_GetCustomExportData
                dsResponse = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCustomExportData", arParams);
                // The output value is only filled once the procedure has run, so it is read after
                // ExecuteDataset. If an exception leaves the method, totalResults is never
                // assigned.
                totalResults = Convert.ToInt32(arParams[6].Value);

                // The whole dataset is returned, not just the first table, so callers get every
                // result set the procedure produces.
                return dsResponse;
            }
            catch (Exception ex)
            {
                //Throw exception
                throw ex;
            }
        }
        /// <summary>
        /// Get column list information
        /// </summary>
        public DataTable getColumnListInfo()
        {
            try
            {
                //Getting dataset by executing stp_GetColumnlistInfo
                DataSet cList = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetColumnlistInfo");
                return cList.Tables[0];
            }
            catch (Exception)
            {
                //Throw exception
                throw;
            }
        }
        /// <summary>
        /// Get card no
        /// </summary>
        public DataTable getCardNoInfo()
        {
            try
            {
                //Getting dataset by executing stp_GetCardNoInfo
                DataSet dsPhysical = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardNoInfo");
                return dsPhysical.Tables[0];
            }
            catch (Exception)
            {
                //Throw exception
                throw;
            }
        }
        /// <summary>
        /// Get card no time stamp information
        /// </summary>
        public DataTable getCardNoTimeStampInfo(string CardNumber)
        {
            try
            {
                SqlParameter[] arParams = new SqlParameter[1];
                // Because no size is given, the NVarChar parameter takes its size from the card
                // number value.
                arParams[0] = new SqlParameter("@CardNumber", SqlDbType.NVarChar);
                arParams[0].Value = CardNumber;
                //Getting dataset by executing stp_GetCardNoTimeStampInfo
                DataSet dsPhysical = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetCardNoTimeStampInfo", arParams);
                // As in the other lookups, only the first table is returned, and a procedure that
                // returns no result set makes this indexer throw.
                return dsPhysical.Tables[0];
            }
            catch (Exception)
            {
                //Throw exception
                throw;
            }
        }
        /// <summary>
        /// Get file name count
        /// </summary>
        public DataTable getFileNameCount(string Name)
        {
            try
            {
                SqlParameter[] arParams = new SqlParameter[1];
                // The file name is passed unchanged, so any matching or case handling happens
                // inside the procedure.
                arParams[0] = new SqlParameter("@FileName", SqlDbType.NVarChar);
                arParams[0].Value = Name;
                //Getting dataset by executing stp_GetFileNameCount
                DataSet dsCustomExportfile = SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_GetFileNameCount", arParams);
                return dsCustomExportfile.Tables[0];
            }
            catch (Exception)
            {
                //Throw exception
                throw;
            }
        }
        /// <summary>
        /// Insert custom  export information
        /// </summary>
        public string InsertCustomExportInformation(string Name, string Column, string Type, string ID, string Mode)
        {
            try
            {

                SqlParameter[] arParams = new SqlParameter[5];
                arParams[0] = new SqlParameter("@FileName", SqlDbType.NVarChar);
                arParams[0].Value = Name;
                // The parameter is typed as Xml, so Column must hold well-formed XML or the server
                // rejects the value when converting it.
                arParams[1] = new SqlParameter("@FieldColumn", SqlDbType.Xml);
                arParams[1].Value = Column;
                arParams[2] = new SqlParameter("@FileType", SqlDbType.NVarChar);
                arParams[2].Value = Type;
                arParams[3] = new SqlParameter("@ID", SqlDbType.NVarChar);
                arParams[3].Value = ID;
                arParams[4] = new SqlParameter("@Mode", SqlDbType.NVarChar);
                // The method returns the value from SqlHelper.ExecuteNonQuery converted to text,
                // so rows the procedure selects are not returned to the caller.
                arParams[4].Value = Mode;
                //Updating data by executing stp_InsertCustomExport
                return Convert.ToString(SqlHelper.ExecuteNonQuery(_ConnString, CommandType.StoredProcedure,"stp_InsertCustomExport", arParams));
            }
            catch (Exception ex)
            {
                //Throw exception
                throw ex;
            }
        }
    }
}
