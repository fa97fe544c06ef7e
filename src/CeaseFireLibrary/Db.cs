/*
 * Runs parameterised SQL for the library and manages transactions that own their connection.
 * Query, Scalar and Execute all build their command through Command, which binds arguments by
 * position to @p0, @p1 and so on. Without a transaction, each call opens a connection from Open
 * and disposes it when done. To group writes, a caller wraps a connection from Open in an
 * OwnedTransaction, passes it to Scalar or Execute, and then calls Commit or Rollback, which also
 * closes that connection.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Runs SQL against the "EMS" connection string. Values travel as parameters @p0, @p1, ...
    /// </summary>
    internal static class Db
    {
        internal static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["EMS"].ConnectionString);
            connection.Open();
            return connection;
        }

        private static NpgsqlCommand Command(NpgsqlConnection connection, DbTransaction transaction, string sql, object[] args)
        {
            OwnedTransaction owned = transaction as OwnedTransaction;
            // With a transaction, callers pass a null connection, so the command borrows the inner
            // transaction's connection and is enlisted in that transaction. Without one, it runs
            // on the given connection with no transaction.
            NpgsqlCommand command = new NpgsqlCommand(sql, connection ?? owned.Inner.Connection, owned == null ? null : owned.Inner);
            for (int i = 0; i < args.Length; i++)
            {
                // The name p plus the index matches the @pN placeholder, so the first argument
                // fills @p0. A null argument becomes DBNull, so it is sent as SQL NULL.
                command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            }
            return command;
        }

        internal static DataSet Query(string sql, params object[] args)
        {
            DataSet dataSet = new DataSet();
            using (NpgsqlConnection connection = Open())
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(Command(connection, null, sql, args)))
            {
                adapter.Fill(dataSet);
            }
            return dataSet;
        }

        internal static object Scalar(DbTransaction transaction, string sql, params object[] args)
        {
            if (transaction != null)
            {
                return Command(null, transaction, sql, args).ExecuteScalar();
            }
            using (NpgsqlConnection connection = Open())
            {
                return Command(connection, null, sql, args).ExecuteScalar();
            }
        }

        internal static int Execute(DbTransaction transaction, string sql, params object[] args)
        {
            if (transaction != null)
            {
                return Command(null, transaction, sql, args).ExecuteNonQuery();
            }
            using (NpgsqlConnection connection = Open())
            {
                return Command(connection, null, sql, args).ExecuteNonQuery();
            }
        }

        internal static Guid ScalarGuid(string sql, params object[] args)
        {
            object value = Scalar(null, sql, args);
            // This covers both no matching row (ExecuteScalar returns null) and a NULL column
            // (DBNull); each gives Guid.Empty.
            return value is Guid ? (Guid)value : Guid.Empty;
        }
    }

    /// <summary>
    /// A transaction that owns its connection and closes it when committed or rolled back; Connection is null after.
    /// </summary>
    internal sealed class OwnedTransaction : DbTransaction
    {
        internal readonly NpgsqlTransaction Inner;
        private NpgsqlConnection connection;

        internal OwnedTransaction(NpgsqlConnection connection)
        {
            this.connection = connection;
            Inner = connection.BeginTransaction();
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            Inner.Commit();
            // Closing here releases the connection as soon as the transaction ends, so callers
            // never dispose it themselves.
            Close();
        }

        public override void Rollback()
        {
            Inner.Rollback();
            Close();
        }

        private void Close()
        {
            connection.Close();
            connection = null;
        }
    }
}
