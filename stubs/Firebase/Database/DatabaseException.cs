// Stand-in for Firebase's Firebase.Database.DatabaseException: the error a failed database task carries.
using System;

namespace Firebase.Database
{
    public class DatabaseException : Exception
    {
        public DatabaseException(string message) : base(message)
        {
        }
    }
}
