/*
 * Shows one received chat line in its Text as the user name, a colon and the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomChatItemController : MonoBehaviour
{
    [SerializeField]
    private Text ChatText;

    public void SetDataChat2(RoomChatModel chatdata)
    {
        ChatText.text = chatdata.UserName + ": " + chatdata.Message;
    }
}
