// Stand-in for Firebase's Firebase.Database.DataSnapshot: a copy of the data at a location when it was read
// (Dictionary<string, object>, List<object>, long, double, string or bool, as the real SDK gives).
namespace Firebase.Database
{
    public class DataSnapshot
    {
        private readonly object value;

        internal DataSnapshot(object value)
        {
            this.value = value;
        }

        public object Value
        {
            get { return value; }
        }
    }
}
