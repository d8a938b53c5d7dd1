using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using PhoenixNextGen.PhoenixDAL;
using PhoenixNextGen.CommonServices;
namespace PhoenixNextGen.PhoenixCore
{
    /// <summary>
    /// This clslass facilitates the retrieval of data pertaining to Card, Product, Restriction Details
    /// </summary>
    public class StatusAndRestrictionConfig
    {
        /// <summary>
        /// Static and shared by every instance; each constructor call replaces it.
        /// </summary>
        public static string _ConnString = string.Empty;

        /// <summary>
        /// Sets the Connection string
        /// </summary>
        public StatusAndRestrictionConfig()
        {
            // The app setting must exist and hold an encrypted value; if it is missing, ToString
            // throws.
            _ConnString = CommonBL.Decrypt(ConfigurationManager.AppSettings["ConnectionString"].ToString());
        }

        /// <summary>
        /// Destructor method
        /// </summary>
        ~StatusAndRestrictionConfig()
        {

        }

        /// <summary>
        /// To Retrieve Table Details
        /// </summary>
        /// <param name="ModuleName"></param>
        /// <returns></returns>
        public DataSet GetData(string ModuleName)
        {
            try
            {
                // The module name is passed by position and is used as the table selector for
                // stp_GetTableDatas.
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_GetTableDatas", ModuleName));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Insert Card Status
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet InsertCardStatus(SqlParameter[] arParms)
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_InsertCardStatus", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Delete Card Status
        /// </summary>
        /// <param name="StatCode"></param>
        /// <returns></returns>
        public int DeleteCardStatus(string StatCode)
        {
            try
            {
                // The status code is passed by position, and the first cell of the result is
                // turned into the int this method returns.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteCardStatus", StatCode)));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Delete Product
        /// </summary>
        /// <param name="ProdId"></param>
        /// <returns></returns>
        public int DeleteProducts(string ProdId)
        {
            try
            {
                // Same pattern by position: the procedure's first cell becomes the int result.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteProducts", ProdId)));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Retrieve Products
        /// </summary>
        /// <returns></returns>
        public DataSet GetProduct()
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_GetAllProducts"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Update Card Status
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateCardStatus(SqlParameter[] arParms)
        {
            try
            {
                // The caller supplies every parameter, with names that must match
                // stp_UpdateCardStatus.
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateCardStatus", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Update Product Details
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateProducts(SqlParameter[] arParms)
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateProducts", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Insert Product Details
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet InsertProduct(SqlParameter[] arParms)
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_InsertProduct", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Delete Restriction Details
        /// </summary>
        /// <param name="ProdRestrictCode"></param>
        /// <returns></returns>
        public int DeleteProdRestriction(string ProdRestrictCode)
        {
            try
            {
                // The restriction code is passed by position; the result comes from the first
                // scalar cell.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteProdRestriction", ProdRestrictCode)));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Insert Restriction Details
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet InsertProdRestrict(SqlParameter[] arParms)
        {

            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_InsertProdRestrict", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Update Restriction Details
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateProdRestrict(SqlParameter[] arParms)
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateProdRestrict", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Insert Qual Restrict Details
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet InsertQtyRestrict(SqlParameter[] arParms)
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_InsertQtyRestrictions", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Delete Qty Restrict
        /// </summary>
        /// <param name="QtyRestrictCode"></param>
        /// <returns></returns>
        public int DeleteQtyRestriction(string QtyRestrictCode)
        {
            try
            {
                // The quantity restriction code is passed by position; the first cell is converted
                // to int.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteQtyRestriction", QtyRestrictCode)));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Update Qty Retrict
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateQtyRestrict(SqlParameter[] arParms)
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateQtyRestrict", arParms));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Insert Reasonability
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet InsertReasonability(SqlParameter[] arParms)
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_InsertReasonability", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Delete Reasonability
        /// </summary>
        /// <param name="Reasonability"></param>
        /// <returns></returns>
        public int DeleteReasonability(string Reasonability)
        {
            try
            {
                // The reasonability code is passed by position; the first cell is converted to
                // int.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteReasonability", Reasonability)));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Update Reasonability
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateReasonability(SqlParameter[] arParms)
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateReasonability", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Retrieve ChipKey Limits
        /// </summary>
        /// <returns></returns>
        public DataSet GetChipKeyDailyLimits()
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_GetChipKeyDailyLimits"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Delete ChipKey Daily
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        public int DeleteChipKeyDaily(string Code)
        {
            try
            {
                // The chip key code is passed by position; the first cell of the result becomes
                // the return value.
                return (CommonBL.GetInt(SqlHelper.ExecuteScalar(_ConnString, "stp_DeleteChipKeyDaily", Code)));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Update ChipKeyLimit
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet UpdateChipKeyLimit(SqlParameter[] arParms)
        {
            try
            {
                // Uses the overload without a CommandType; the names in the caller's array must
                // match stp_UpdateChipKeyDailyLimits.
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_UpdateChipKeyDailyLimits", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Insert Chipkey Limit
        /// </summary>
        /// <param name="arParms"></param>
        /// <returns></returns>
        public DataSet InsertChipKeyLimits(SqlParameter[] arParms)
        {
            try
            {
                // Inserts run through ExecuteDataset, so any rows the procedure selects come back
                // to the caller.
                return (SqlHelper.ExecuteDataset(_ConnString, CommandType.StoredProcedure, "stp_InsertChipKeyDailyLimits", arParms));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// To Retrieve OdoLimits
        /// </summary>
        /// <returns></returns>
        public DataSet GetChipKeyOdoLimits()
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_GetChipKeyOdoLimits"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// To Retrieve OdoLimits High
        /// </summary>
        /// <returns></returns>
        public DataSet GetChipKeyOdoHighLimits()
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_GetChipKeyOdoHigh"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// To Retrieve ChipKeyMethod
        /// </summary>
        /// <returns></returns>
        public DataSet GetChipKeyMethods()
        {
            try
            {
                return (SqlHelper.ExecuteDataset(_ConnString, "stp_GetChipKeyMethod"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
