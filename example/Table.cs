/*
 * Builds the scene the scripts expect: a Canvas with named child objects, a card template, and
 * each script's private serialized fields filled by name through Inspector.Set. The constructor
 * also points UDPConnection at this table's GameServer. NewCard clones the template as a fresh
 * face-down card.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;

/// <summary>
/// What the scene and its prefabs would hold: the scripts of src/ on their objects, their serialized
/// fields set as the Inspector would, and the game server stand-in that UDPConnection points at.
/// </summary>
public class Table
{
    public readonly GameServer Server = new GameServer();
    public readonly GameObject Canvas = new GameObject("Canvas");
    /// <summary>
    /// Like every GameObject in the stub, the template is registered with PlayerLoop, so its own
    /// scripts also get Update calls.
    /// </summary>
    public readonly GameObject CardPrefab = new GameObject("Card");
    public readonly GameObject Hand;
    public readonly CenterCardPlaying Center;
    public readonly ChatBubbleController Bubble;
    public readonly ChatInGameController Chat;
    public readonly InputField ChatField;
    public readonly GameObject ListChat;
    public readonly GameObject ListEmoji;
    public readonly GameObject ListTextForm;
    public readonly Scrollbar ChatScroll;
    public readonly GameObject QuickChat;
    public readonly ChipMoveController Chip;
    public readonly GameObject Dealer;

    public Table()
    {
        // Port is static, so each new Table (one per test) redirects all later sends to its own
        // server, bound to a free loopback port.
        UDPConnection.Port = Server.Port;
        // The stub names the loaded sprite by its path, so the tests compare sprite names with
        // "Card/card_default".
        CardPrefab.AddComponent<Image>().sprite = (Sprite)Resources.Load("Card/card_default", typeof(Sprite));
        CardPrefab.AddComponent<Outline>().enabled = false;
        CardPrefab.AddComponent<CardController>();
        Hand = Make("Hand");
        Hand.transform.localPosition = new Vector3(0, -200, 0);

        // This group template stays off the Canvas; Center only receives it as a field value.
        GameObject _group = new GameObject("TienLenCardPlaying");
        Inspector.Set(_group.AddComponent<TienLenCardPlaying>(), "_CardPrefab", CardPrefab);
        Center = Make("Center").AddComponent<CenterCardPlaying>();
        Inspector.Set(Center, "_TienLenCardPlaying", _group);

        Bubble = Make("Bubble").AddComponent<ChatBubbleController>();
        Inspector.Set(Bubble, "ChatText", Bubble.gameObject.AddComponent<Text>());

        GameObject _chatItem = new GameObject("RoomChatItem");
        // When the stub copies this item, ChatText is remapped to the copy's own Text, because the
        // reference points inside the copied object.
        Inspector.Set(_chatItem.AddComponent<RoomChatItemController>(), "ChatText", _chatItem.AddComponent<Text>());
        Chat = Make("Chat").AddComponent<ChatInGameController>();
        Chat._matchID = "m1";
        ChatField = Make("ChatField").AddComponent<InputField>();
        Inspector.Set(Chat, "_txtChat", ChatField);
        Inspector.Set(Chat, "ListChat", ListChat = Make("ListChat"));
        Inspector.Set(Chat, "ListEmoji", ListEmoji = Make("ListEmoji"));
        Inspector.Set(Chat, "ListTextForm", ListTextForm = Make("ListTextForm"));
        ListEmoji.SetActive(false);
        ListTextForm.SetActive(false);
        Inspector.Set(Chat, "RoomChatItem", _chatItem);
        Inspector.Set(Chat, "_scrollChat", ChatScroll = Make("ScrollChat").AddComponent<Scrollbar>());
        // Starts at 1 so that a move of the scrollbar to 0 can be seen.
        ChatScroll.value = 1;

        QuickChat = Make("QuickChat");
        QuickChat.AddComponent<Text>().text = "Good game";

        GameObject _chip = Make("Chip");
        _chip.AddComponent<Image>();
        Chip = _chip.AddComponent<ChipMoveController>();
        for (int i = 1; i <= 6; i++)
        {
            Inspector.Set(Chip, "chip" + i, new Sprite { name = "chip" + i });
        }

        Dealer = Make("Dealer");
        Inspector.Set(Dealer.AddComponent<DealerPokerControler>(), "data", Dealer.AddComponent<Text>());
    }

    // A card from the deck, face down on the canvas.
    public CardController NewCard()
    {
        GameObject _card = Object.Instantiate(CardPrefab);
        _card.transform.SetParent(Canvas.transform);
        // Instantiate leaves the copy without a parent, and SetParent keeps its world position.
        // With the Canvas at the origin, the card sits at (0, 300, 0).
        _card.transform.localPosition = new Vector3(0, 300, 0);
        return _card.GetComponent<CardController>();
    }

    GameObject Make(string name)
    {
        GameObject _obj = new GameObject(name);
        _obj.transform.SetParent(Canvas.transform);
        return _obj;
    }
}
