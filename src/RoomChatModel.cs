/// <summary>
/// One received chat line: who sent it and what it says.
/// </summary>
public class RoomChatModel
{
    public string UserName;

    public string Message;
}
