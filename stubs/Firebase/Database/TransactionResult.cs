// Stand-in for Firebase's Firebase.Database.TransactionResult: the outcome a transaction function returns.
namespace Firebase.Database
{
    public class TransactionResult
    {
        private TransactionResult(bool isSuccess, MutableData data)
        {
            IsSuccess = isSuccess;
            Data = data;
        }

        internal bool IsSuccess { get; }

        internal MutableData Data { get; }

        public static TransactionResult Success(MutableData resultData)
        {
            return new TransactionResult(true, resultData);
        }

        public static TransactionResult Abort()
        {
            return new TransactionResult(false, null);
        }
    }
}
