namespace PacketModel {
    /// <summary>
    /// The user's achievement packet; it carries no fields.
    /// </summary>
    public class CUserAchiveData {
    }
}
