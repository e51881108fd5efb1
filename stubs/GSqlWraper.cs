// Stand-in for the platform's data wrapper (VALRELIO.Services.GSqlWraper), which can't be had.
// It hands the SQL, with its :NAME markers, on to SQLite through Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.Sqlite;
using VALRELIO.Runtime.Core.Transactions;

namespace VALRELIO.Services.GSqlWraper
{
    /// <summary>
    /// The parameters of one command, bound by name to the :NAME markers of its SQL.
    /// </summary>
    public interface IParameterSet
    {
        void AddWithValue(string name, DbType type, object value);
    }

    /// <summary>
    /// Runs SQL on the database named by the FILEEXCHANGE_CONNECTION setting, or on
    /// FileExchange.db in the working folder; inside a DefaultTransactionScope it runs on the
    /// scope's connection and transaction.
    /// </summary>
    public static class DB
    {
        private class ParameterSet : IParameterSet
        {
            public SqliteCommand Command;

            public void AddWithValue(string name, DbType type, object value)
            {
                if (value is Enum)
                {
                    value = Convert.ToInt64(value);
                }
                Command.Parameters.Add(new SqliteParameter(name, value ?? DBNull.Value) { DbType = type });
            }
        }

        private static string ConnectionString
        {
            get { return Environment.GetEnvironmentVariable("FILEEXCHANGE_CONNECTION") ?? "Data Source=FileExchange.db"; }
        }

        public static int ExecuteNonQuery(string sql, Action<IParameterSet> setParameters)
        {
            return Execute(sql, setParameters, command => command.ExecuteNonQuery());
        }

        public static List<T> ExecuteAndGetInstanceList<T>(string sql, Action<IDataReader, T> fill, Action<IParameterSet> setParameters) where T : new()
        {
            return Execute(sql, setParameters, command =>
            {
                var list = new List<T>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var instance = new T();
                        fill(reader, instance);
                        list.Add(instance);
                    }
                }
                return list;
            });
        }

        public static T ExecuteAndGetInstance<T>(string sql, Action<IDataReader, T> fill, Action<IParameterSet> setParameters) where T : class, new()
        {
            List<T> list = ExecuteAndGetInstanceList(sql, fill, setParameters);
            return list.Count > 0 ? list[0] : null;
        }

        public static DataSet ExecuteDataSet(string sql, Action<IParameterSet> setParameters)
        {
            return Execute(sql, setParameters, command =>
            {
                var table = new DataTable();
                using (var reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add(reader.GetName(i), typeof(object));
                    }
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                }
                var dataSet = new DataSet();
                dataSet.Tables.Add(table);
                return dataSet;
            });
        }

        private static TResult Execute<TResult>(string sql, Action<IParameterSet> setParameters, Func<SqliteCommand, TResult> run)
        {
            DefaultTransactionScope scope = DefaultTransactionScope.Current;
            SqliteConnection connection = scope != null ? scope.Connection : Open();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.Transaction = scope != null ? scope.Transaction : null;
                    if (setParameters != null)
                    {
                        setParameters(new ParameterSet { Command = command });
                    }
                    return run(command);
                }
            }
            finally
            {
                if (scope == null)
                {
                    connection.Dispose();
                }
            }
        }

        internal static SqliteConnection Open()
        {
            var connection = new SqliteConnection(ConnectionString);
            connection.Open();
            return connection;
        }
    }

    /// <summary>
    /// Named sequences, kept in the T_SEQUENCE table of the same database.
    /// </summary>
    public class SequenceGenerator
    {
        public static readonly SequenceGenerator Default = new SequenceGenerator();

        public long GetNextSequence(string name)
        {
            DataSet result = DB.ExecuteDataSet("INSERT INTO T_SEQUENCE (F_NAME, F_VALUE) VALUES (:F_NAME, 1) " +
                "ON CONFLICT (F_NAME) DO UPDATE SET F_VALUE = F_VALUE + 1 RETURNING F_VALUE", p =>
            {
                p.AddWithValue("F_NAME", DbType.String, name);
            });
            return Convert.ToInt64(result.Tables[0].Rows[0][0]);
        }
    }
}
