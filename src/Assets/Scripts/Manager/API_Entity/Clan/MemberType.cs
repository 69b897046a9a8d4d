/*
 * Holds an empty enumeration, MemberType, inside the Clan namespace, with no named values.
 */
namespace Clan
{
    public enum MemberType
    {
    }
}
