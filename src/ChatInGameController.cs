/*
 * Runs the in-game chat panel. Typed text, quick-chat phrases and emoji codes are each sent as a
 * UserChat request for _matchID over the UDP connection. Incoming messages arrive through
 * UpdateChat, which adds an item to the chat list and scrolls it. Sending adds nothing to the list
 * here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SimpleJSON;
using Ext;
using Utility;

public class ChatInGameController : MonoBehaviour
{
    [SerializeField]
    private GameObject ListChat;
    [SerializeField]
    private GameObject ListEmoji;
    [SerializeField]
    private GameObject ListTextForm;
    [SerializeField]
    private InputField _txtChat;
    [SerializeField]
    public string _matchID;
    [SerializeField]
    private GameObject RoomChatItem;
    [SerializeField]
    private Scrollbar _scrollChat;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SendChatAction()
    {
        // Empty input sends nothing, and the field is cleared only after a send.
        if (_txtChat.text.Length > 0)
        {
            UDPConnection.getInstance().sendRequest(RequestDataModel.UserChat(_matchID, _txtChat.text));
            _txtChat.text = string.Empty;
        }
    }

    public void ChatNhanh()
    {
        // Reads the text of the currently selected UI object, so the clicked button must carry a
        // Text component.
        string _strChat = EventSystem.current.currentSelectedGameObject.GetComponent<Text>().text;
        UDPConnection.getInstance().sendRequest(RequestDataModel.UserChat(_matchID,
            _strChat));
    }

    public void EmojiSelect()
    {
        ListEmoji.SetActive(true);
    }

    public void FormChatSelect()
    {
        ListTextForm.SetActive(true);
    }

    public void ChatEmojiAction(int idEmotion)
    {
        // Emoji id 3 becomes the message "[emoticon3]".
        string msg = "[emoticon" + idEmotion + "]";

        UDPConnection.getInstance().sendRequest(RequestDataModel
            .UserChat(_matchID,msg));
    }

    public void CloseEmojiPopup()
    {
        ListEmoji.SetActive(false);
    }

    public void UpdateChat(RoomChatModel chatdata)
    {
        GameObject go = Instantiate(RoomChatItem, RoomChatItem.transform.position, Quaternion.identity);
        go.GetComponent<RoomChatItemController>().SetDataChat2(chatdata);
        // SetParent keeps the template's world position; the scale is then reset to 1.
        go.transform.SetParent(ListChat.transform);
        go.transform.localScale = new Vector3(1, 1, 1);
        StartCoroutine(UpdateScrollBarChat());
    }

    IEnumerator UpdateScrollBarChat()
    {
        // The short wait lets the new item be laid out before the bar is moved to 0.
        yield return new WaitForSeconds(0.1f);
        _scrollChat.value = 0f;
    }
}
