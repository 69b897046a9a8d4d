/*
 * Transport kinds Http, Udp and Tcp, numbered 0 to 2.
 */
namespace BraroTo
{
    public enum MsType
    {
        Http,
        Udp,
        Tcp
    }
}
