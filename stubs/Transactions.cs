// Stand-in for the platform's transactions (VALRELIO.Runtime.Core.Transactions), which can't be had.
using System;
using System.Data;
using Microsoft.Data.Sqlite;
using VALRELIO.Services.GSqlWraper;

namespace VALRELIO.Runtime.Core.Transactions
{
    public enum PropagationOption
    {
        RequiresNew
    }

    /// <summary>
    /// While a scope is open, every DB call on its thread runs on the scope's own connection and
    /// transaction. Complete commits; Dispose without Complete rolls back; a second Dispose does
    /// nothing.
    /// </summary>
    public class DefaultTransactionScope : IDisposable
    {
        [ThreadStatic]
        private static DefaultTransactionScope current;

        private readonly DefaultTransactionScope outer;
        private bool disposed;

        internal static DefaultTransactionScope Current
        {
            get { return current; }
        }

        internal SqliteConnection Connection { get; private set; }

        internal SqliteTransaction Transaction { get; private set; }

        public DefaultTransactionScope(PropagationOption option, IsolationLevel isolationLevel)
        {
            Connection = DB.Open();
            Transaction = Connection.BeginTransaction(isolationLevel);
            outer = current;
            current = this;
        }

        public void Complete()
        {
            Transaction.Commit();
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            current = outer;
            Transaction.Dispose();
            Connection.Dispose();
        }
    }
}
