using System.Linq;
using System.Data.SqlClient;

using System.Data.OleDb;

namespace ServiceEngine
{
    /// <summary>
    /// Class to deal with commands from Database
    /// </summary>
    public class ConsoleMessage
    {
        

    }

}
