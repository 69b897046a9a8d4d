// Stand-in for Firebase's Firebase.DependencyStatus.
namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }
}
