/*
 * An ADO.NET helper that runs SQL text against one SQL Server database through a single reused
 * SqlCommand, connection and optional transaction. OpenConnection builds the connection lazily
 * from SqlConnectionHelper. ExecuteQuery opens the connection itself, but ExecuteNonQuery,
 * ExecuteScalar and BeginTransaction expect it to be open already. SetSqlCommand binds the query
 * text, the connection and any transaction to the shared command before each run.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Valrinor.Temel.Araclar;
using Valrinor.Temel.SqlNative.Connection;

namespace Valrinor.Temel.SqlNative.Repositories
{
    public class SqlRepository : ISqlRepository
    {
        #region Private Field
        private SqlConnection _sqlConnection;
        /// <summary>
        /// One command object serves every query, so parameters added with AddParameter stay
        /// attached across calls until ClearParameters or DeleteParameter removes them.
        /// </summary>
        private readonly SqlCommand _sqlCommand;
        private SqlTransaction _sqlTransaction;

        private readonly string _veriTabani;

        /// <summary>
        /// A value of -1 means no timeout was ever set, which leaves the adapter's default in
        /// ExecuteQuery.
        /// </summary>
        private int _commandTimeOut = -1;
        #endregion

        public SqlRepository(string veriTabani)
        {
            _veriTabani = veriTabani;
            _sqlCommand = new SqlCommand();
        }

        #region Interface Methods
        public void AddParameter(SqlParameter parameter)
        {
            _sqlCommand.Parameters.Add(parameter);
        }

        public void BeginTransaction()
        {
            // _sqlConnection stays null until OpenConnection runs, so the connection must be
            // opened first.
            _sqlTransaction = _sqlConnection.BeginTransaction();
        }

        public void ClearParameters()
        {
            _sqlCommand.Parameters.Clear();
        }

        public void CloseConnection()
        {
            try
            {
                // Closing is skipped when the connection is already closed, and the connection
                // object is kept for a later OpenConnection.
                if (_sqlConnection.State != ConnectionState.Closed)
                    _sqlConnection.Close();
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message + ex.MetodAdi());
                throw;
            }

        }

        public void CommitTransaction()
        {
            if (_sqlTransaction != null)
                _sqlTransaction.Commit();
        }

        public void DeleteParameter(SqlParameter parameter)
        {
            _sqlCommand.Parameters.Remove(parameter);
        }

        public void ExecuteNonQuery(string query)
        {
            SetSqlCommand(query);
            _sqlCommand.ExecuteNonQuery();
        }
        
        public DataTable ExecuteQuery(string query)
        {
            try
            {
                OpenConnection();
                SetSqlCommand(query);
                var adapter = new SqlDataAdapter(_sqlCommand);
                // The adapter's SelectCommand is _sqlCommand itself, so this repeats the timeout
                // that SetCommandTimeOut already set; without that call, the command default
                // applies.
                if (_commandTimeOut > -1)
                    adapter.SelectCommand.CommandTimeout = _commandTimeOut;
                var dataTable = new DataTable();
                adapter.Fill(dataTable);
                return dataTable;
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message + ex.MetodAdi());
                throw;
            }
        }
        
        public object ExecuteScalar(string query)
        {
            SetSqlCommand(query);
            return _sqlCommand.ExecuteScalar();
        }

        public void OpenConnection()
        {
            try
            {
                if (_sqlConnection == null)
                {
                    var helper = new SqlConnectionHelper(_veriTabani);
                    SqlConnectionStringBuilder builder = helper.CreateConnectionString();
                    // The connection is created once per repository; later calls reuse it and
                    // reopen it only when its state is not Open.
                    _sqlConnection = new SqlConnection(builder.ConnectionString);
                }

                if (_sqlConnection.State != ConnectionState.Open)
                    _sqlConnection.Open();
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message + ex.MetodAdi());
                throw;
            }

        }

        public void RollbackTransaction()
        {
            if (_sqlTransaction != null)
                _sqlTransaction.Rollback();
        }

        public void SetCommandTimeOut(int timeout)
        {
            _sqlCommand.CommandTimeout = timeout;
            // The timeout is also stored separately so that ExecuteQuery can tell whether one was
            // ever chosen.
            _commandTimeOut = timeout;
        }

        public void SetSqlCommand(string query)
        {
            _sqlCommand.CommandText = query;
            _sqlCommand.Connection = _sqlConnection;
            // Once a transaction exists, it is attached to every later command, and neither commit
            // nor rollback clears _sqlTransaction.
            if (_sqlTransaction != null)
                _sqlCommand.Transaction = _sqlTransaction;
        }
        #endregion

    }
}
