using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The user's friends, received and sent friend requests.
    /// </summary>
    public class CFriendPacket {
        public int _saveType;
        public int _friendType;
        public List<CFriendData> friendList = new List<CFriendData>();
        public List<CFriendData> receiveList = new List<CFriendData>();
        public List<CFriendData> requestList = new List<CFriendData>();
    }
}
