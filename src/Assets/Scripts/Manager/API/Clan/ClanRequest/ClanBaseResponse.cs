/*
 * Root of clan replies, giving each one an integer status field.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class ClanBaseResponse
    {
        public ClanBaseResponse() {

        }

        public int status { get; set; }
    }
}
