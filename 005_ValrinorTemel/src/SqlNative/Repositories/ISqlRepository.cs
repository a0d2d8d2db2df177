/*
 * Contract for direct SQL Server access through ADO.NET: command timeout, explicit connection open
 * and close, transactions, a parameter list that can be changed or cleared, and execution
 * returning a DataTable, nothing or one value.
 */
using System.Data.SqlClient;
using System.Data;
namespace Valrinor.Temel.SqlNative.Repositories
{
    public interface ISqlRepository
    {
        void SetCommandTimeOut(int timeout);

        void OpenConnection();
        void CloseConnection();

        void ClearParameters();

        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();

        void SetSqlCommand(string query);

        void AddParameter(SqlParameter parameter);
        void DeleteParameter(SqlParameter parameter);

        DataTable ExecuteQuery(string query);
        void ExecuteNonQuery(string query);
        object ExecuteScalar(string query);
    }
}
