// The wider pharmacy system's data-access helper: SQL Server commands for its stored procedures.
using System.Data.SqlClient;

namespace GARLADOR.DAL
{
    public static class DBAccess
    {
        /// <summary>
        /// A command for the named stored procedure; ClsGeneral.SetData runs it.
        /// </summary>
        public static SqlCommand GetCommand(string ProcedureName)
        {
            return new SqlCommand(ProcedureName);
        }
    }
}
