namespace DataBaseLayer
{
    /// <summary>The data-access helper under the name the service engine uses: 001's SqlHelper.</summary>
    public class SqlHelper : PhoenixNextGen.PhoenixDAL.SqlHelper
    {
    }
}
