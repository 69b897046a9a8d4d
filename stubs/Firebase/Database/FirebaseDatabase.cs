// Stand-in for Firebase's Firebase.Database.FirebaseDatabase: the entry point to the in-memory database.
namespace Firebase.Database
{
    public sealed class FirebaseDatabase
    {
        private static readonly FirebaseDatabase defaultInstance = new FirebaseDatabase();

        private FirebaseDatabase()
        {
        }

        public static FirebaseDatabase DefaultInstance
        {
            get { return defaultInstance; }
        }

        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(DatabaseStore.SplitPath(path));
        }
    }
}
