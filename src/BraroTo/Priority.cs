/*
 * Request priority values passed with PostRequest.
 */
namespace BraroTo
{
    public enum Priority
    {
        High,
        Normal
    }
}
