using System.Collections.Generic;

namespace PacketModel {
    /// <summary>
    /// The user's mails, sent with a save type.
    /// </summary>
    public class CMailPacket {
        public int _saveType;
        public List<CMailData> mailList = new List<CMailData>();
    }
}
