// Stand-in for Firebase's Firebase.Database.DatabaseReference: reads, writes and transactions on the in-memory tree.
// Tasks come back completed, as the real SDK's do once the server answers; continuations run on the thread pool.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class DatabaseReference
    {
        private readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            // Path segments are not checked here, unlike Firebase, which rejects a path containing
            // '.', '#', '$', '[' or ']'.
            return new DatabaseReference(path.Concat(DatabaseStore.SplitPath(pathString)).ToArray());
        }

        public Task SetValueAsync(object value)
        {
            try
            {
                DatabaseStore.Write(path, DatabaseStore.Normalize(value));
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            try
            {
                DatabaseStore.Write(path, DatabaseStore.ParseJson(jsonValue));
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(new DatabaseException("Invalid JSON: " + e.Message));
            }
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            return Task.FromResult(new DataSnapshot(DatabaseStore.ToValue(DatabaseStore.Read(path))));
        }

        public Task<DataSnapshot> RunTransaction(Func<MutableData, TransactionResult> transaction)
        {
            try
            {
                lock (DatabaseStore.Sync)
                {
                    MutableData data = new MutableData(DatabaseStore.Read(path));
                    // The function runs exactly once, under the store lock, and sees the current
                    // stored value; Firebase may call it several times, running it again whenever
                    // the server's value differs from the one it guessed.
                    TransactionResult result = transaction(data);
                    if (result == null || !result.IsSuccess)
                    {
                        return Task.FromException<DataSnapshot>(new DatabaseException("The transaction was aborted, because the transaction function returned Abort."));
                    }
                    DatabaseStore.Write(path, result.Data.Node);
                    return Task.FromResult(new DataSnapshot(DatabaseStore.ToValue(DatabaseStore.Read(path))));
                }
            }
            catch (Exception e)
            {
                return Task.FromException<DataSnapshot>(e);
            }
        }
    }
}
