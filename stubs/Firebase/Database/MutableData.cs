// Stand-in for Firebase's Firebase.Database.MutableData: the data a transaction reads and changes.
namespace Firebase.Database
{
    public class MutableData
    {
        internal MutableData(object node)
        {
            Node = node;
        }

        internal object Node { get; private set; }

        public object Value
        {
            get { return DatabaseStore.ToValue(Node); }
            set { Node = DatabaseStore.Normalize(value); }
        }

        public long ChildrenCount
        {
            get { return DatabaseStore.CountChildren(Node); }
        }
    }
}
