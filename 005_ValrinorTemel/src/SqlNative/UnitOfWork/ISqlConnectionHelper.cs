/*
 * Produces a SqlConnectionStringBuilder for SQL Server connections.
 */
using System.Data.SqlClient;

namespace Valrinor.Temel.SqlNative.UnitOfWork
{
    public interface ISqlConnectionHelper
    {
        SqlConnectionStringBuilder CreateConnectionString();
    }
}
