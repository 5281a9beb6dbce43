/*
 * All jobs share one Table and the static PlayerLoop clock, so the call order matters. Jobs 2 to 5
 * reuse one card, and job 6 builds on whatever the pile already holds. Tweens, coroutines and
 * delayed Destroy calls take effect only inside Run. Face and Selected turn a component's Image,
 * position and Outline into the short text printed for each job.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Plays Unity's part: builds the table, calls the scripts as the UI, the game and the animation events
// would, runs the clock between them and prints one line a job.
Table t = new Table();
CardController _dealt = t.NewCard();
_dealt.DrawCardToHand(t.Hand, "5", new Vector2(60, 80));
CardController _back = t.NewCard();
// The two deal calls take their arguments in different orders, and "-1" is the value the tests
// expect to leave the card on its card_default back.
_back.DrawCardToHand2(new Vector2(60, 80), "-1", 1, t.Hand, new Vector3(40, -200, 0));
PlayerLoop.Run(1.5f);
Console.WriteLine($"1 deal: {Face(_dealt)} in {_dealt.transform.parent.gameObject.name} at {_dealt.transform.position}; face down {Face(_back)} at {_back.transform.position}");

CardController _card = t.NewCard();
_card.OpenCard("7");
string _log = Face(_card);
_card.FadeCard();
_log += "; fade " + Face(_card);
_card.OffCard();
_log += "; off " + Face(_card);
_card.OpenCardWithAnimation("9");
// The tests expect the back to still show 0.1 s into the flip and the new face by 0.5 s, so 0.5 s
// covers it.
PlayerLoop.Run(0.5f);
Console.WriteLine($"2 face: open {_log}; animated {Face(_card)}");

_card.selectCard();
_log = Selected(_card);
_card.selectCard();
_log += "; again " + Selected(_card);
_card.DrawForcusCard();
Console.WriteLine($"3 select: {_log}; focus {Selected(_card)}");

// The test expects the resort to end on the face stored in _cardValue (Card/c10 for 10), so the
// value is set before the call.
_card._cardValue = 10;
_card.ResortPostionCard(new Vector3(80, 0, 0));
PlayerLoop.Run(0.6f);
Console.WriteLine($"4 resort: at {_card.transform.localPosition}, {Face(_card)}, turn {_card.transform.localEulerAngles.y}");

Console.Write("5 rank (value, type):");
foreach (int _value in new[] { 1, 2, 12, 13, 14, 0 })
{
    _card._cardValue = _value;
    Console.Write($" {_value}: {_card.GetCardByValue()}, {_card.GetCardByType()};");
}

Console.Write("\n6 pile:");
// Each entry is one play: '#' separates the cards of one group, as TienLenCardPlaying splits them,
// and null is passed as a play as well.
foreach (string _play in new[] { "9", null, "3#4", "5#5#5" })
{
    t.Center.SetPlayingCard(_play, null, new Vector3());
    PlayerLoop.Run(0.5f);
}

foreach (Transform _group in new[] { 0, 1, 2 }.Select(t.Center.transform.GetChild))
{
    Console.Write($" y {_group.localPosition.y} [{string.Join(" ", new int[_group.childCount].Select((_, j) => Face(_group.GetChild(j))))}]");
}

t.Center.RemoveCardTLMN();
PlayerLoop.Run(0.5f);
_log = $"; remove leaves {t.Center.transform.childCount} after 0.5 s";
PlayerLoop.Run(0.6f);
_log += $", {t.Center.transform.childCount} after 1.1 s";
t.Center.SetPlayingCard("6", null, new Vector3());
t.Center.ResetCardPlay();
PlayerLoop.Run(0.1f);
Console.WriteLine($"{_log}; reset leaves {t.Center.transform.childCount}");

t.Bubble.ShowChatMsg("Hi all");
_log = $"{t.Bubble.GetComponent<Text>().text}, turn {t.Bubble.transform.localEulerAngles.y}";
PlayerLoop.Run(0.3f);
_log += $", then {t.Bubble.transform.localEulerAngles.y}";
PlayerLoop.Run(3f);
Console.WriteLine($"7 bubble: {_log}; destroyed {t.Bubble == null}");

t.ChatField.text = "hello";
t.Chat.SendChatAction();
// Receive blocks up to two seconds and reads datagrams in arrival order, so each send must be read
// before the next one is made.
_log = "typed " + t.Server.Receive();
// The first send leaves the field empty, and an empty field is expected to send nothing, so the
// next datagram read is the quick chat.
t.Chat.SendChatAction();
EventSystem.current.currentSelectedGameObject = t.QuickChat;
t.Chat.ChatNhanh();
_log += "; empty field, then quick " + t.Server.Receive();
t.Chat.ChatEmojiAction(3);
Console.WriteLine($"8 send: {_log}; emoji {t.Server.Receive()}");

t.Chat.EmojiSelect();
_log = $"emoji shown {t.ListEmoji.activeSelf}";
t.Chat.CloseEmojiPopup();
t.Chat.FormChatSelect();
Console.WriteLine($"9 panels: {_log}, then {t.ListEmoji.activeSelf}; text forms shown {t.ListTextForm.activeSelf}");

t.Chat.UpdateChat(new RoomChatModel { UserName = "Lan", Message = "nice hand" });
PlayerLoop.Run(0.15f);
Console.WriteLine($"10 received: \"{t.ListChat.transform.GetChild(0).GetComponent<Text>().text}\", scrollbar {t.ChatScroll.value}");

t.Chip.setChipImage(3, 500);
t.Chip.setChipImage(9, 2000);
t.Chip.moveChipFromPointToPoint(new Vector3(0, -300, 0), new Vector3(0, 0, 0), 7);
PlayerLoop.Run(0.3f);
_log = $"{Face(t.Chip)} kept for id 9, money {t.Chip.Money}; on table at {t.Chip.transform.position}";
t.Chip.CancelBet(new UserModel());
PlayerLoop.Run(0.6f);
Console.WriteLine($"11 chip: {_log}; back at {t.Chip.transform.position}, destroyed {t.Chip == null}");

t.Dealer.GetComponent<DealerPokerControler>().updateText("Dealer: Lan");
Console.WriteLine($"12 dealer: {t.Dealer.GetComponent<Text>().text}");

static string Face(Component component)
{
    Image _image = component.GetComponent<Image>();
    // sprite?.name prints an empty name when no sprite is set; Color is a record struct, so "gray"
    // means all four channels equal Color.gray exactly.
    return $"{_image.sprite?.name} {(_image.color == Color.gray ? "gray" : "white")}";
}

static string Selected(Component card)
{
    return $"y {card.transform.localPosition.y} outline {card.GetComponent<Outline>().enabled}";
}
