/*
 * Each test drives the scripts as the UI and game would, runs PlayerLoop for set spans, then
 * asserts sprite names, colours, positions, angles, child counts, panel flags or the JSON the
 * GameServer received. Timings are checked as windows: a state is unchanged at one time and
 * reached at a later one. xUnit makes a new instance per test, so each gets its own Table, but
 * PlayerLoop's time, objects and coroutines are static and carry over.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// One class, so that no two tests run the shared clock at once; each builds the table as the start does.
public class JobTests
{
    private readonly Table t = new Table();

    private static string SpriteName(Component component) => component.GetComponent<Image>().sprite.name;

    [Fact]
    public void DealtCardFliesJoinsTheHandAndTurnsToItsFaceUnlessFaceDown()
    {
        CardController card = t.NewCard();
        // The value arguments are swapped relative to the start, so the face-up and face-down
        // cases each go through both deal calls.
        card.DrawCardToHand2(new Vector2(60, 80), "5", 0, t.Hand, new Vector3(40, -200, 0));
        CardController faceDown = t.NewCard();
        faceDown.DrawCardToHand(t.Hand, "-1", new Vector2(60, 80));
        PlayerLoop.Run(0.9f);
        // At 0.9 s the face-up card shows a turn angle above 0, while the face-down one still
        // shows 0.
        Assert.True(card.transform.localEulerAngles.y > 0 && faceDown.transform.localEulerAngles.y == 0);
        PlayerLoop.Run(0.6f);
        Assert.Same(t.Hand.transform, card.transform.parent);
        // == on Vector3 is approximate in the stub, so tween arithmetic within 1e-4 still passes.
        Assert.True(card.transform.position == new Vector3(40, -200, 0));
        Assert.Equal(("Card/c5", 0f), (SpriteName(card), card.transform.localEulerAngles.y));
        Assert.Equal("Card/card_default", SpriteName(faceDown));
    }

    [Fact]
    public void CardFaceShowsHidesAndFades()
    {
        CardController card = t.NewCard();
        Image image = card.GetComponent<Image>();
        card.FadeCard();
        Assert.Equal(Color.gray, image.color);
        card.OpenCard("7");
        Assert.Equal(("Card/c7", Color.white), (image.sprite.name, image.color));
        card.OffCard();
        Assert.Equal(("Card/card_default", -1), (image.sprite.name, card._cardValue));
        card.OpenCardWithAnimation("9");
        PlayerLoop.Run(0.1f);
        // 0.1 s into the animation the back still shows; by 0.5 s the face does.
        Assert.Equal("Card/card_default", image.sprite.name);
        PlayerLoop.Run(0.4f);
        Assert.Equal("Card/c9", image.sprite.name);
    }

    [Fact]
    public void SelectRaisesAndLightsThenLowersAndDarkens()
    {
        CardController card = t.NewCard();
        Outline outline = card.GetComponent<Outline>();
        card.selectCard();
        // NewCard puts the card at local y 300, so the first select lifts it by 15.
        Assert.Equal((315f, true), (card.transform.localPosition.y, outline.enabled));
        card.selectCard();
        Assert.Equal((300f, false), (card.transform.localPosition.y, outline.enabled));
        card.DrawForcusCard();
        Assert.True(outline.enabled);
    }

    [Fact]
    public void ResortMovesTheCardThenTurnsItToItsFace()
    {
        CardController card = t.NewCard();
        card._cardValue = 10;
        card.ResortPostionCard(new Vector3(80, 0, 0));
        PlayerLoop.Run(0.6f);
        Assert.True(card.transform.localPosition == new Vector3(80, 0, 0));
        Assert.Equal(("Card/c10", 0f), (SpriteName(card), card.transform.localEulerAngles.y));
    }

    [Fact]
    public void RanksGiveEachCardItsOwnKey()
    {
        CardController card = t.NewCard();
        int Rank(int value, bool byType)
        {
            card._cardValue = value;
            return byType ? card.GetCardByType() : card.GetCardByValue();
        }

        Assert.Equal(13, Enumerable.Range(1, 13).Select(v => Rank(v, false)).Distinct().Count());
        // Values 13, 1 and 2 must each rank above 12.
        Assert.All(new[] { 13, 1, 2 }, v => Assert.True(Rank(v, false) > Rank(12, false)));
        // Sorted, the type keys of 1..52 must equal 1..52, so each card gets a distinct key in
        // that range.
        Assert.Equal(Enumerable.Range(1, 52), Enumerable.Range(1, 52).Select(v => Rank(v, true)).OrderBy(k => k));
        Assert.Equal(0, Rank(0, true));
    }

    [Fact]
    public void PileStacksThreeGroupsNewestAtTheBottomAndClears()
    {
        Transform pile = t.Center.transform;
        foreach (string play in new[] { "9", null, "3#4", "5" })
        {
            t.Center.SetPlayingCard(play, null, new Vector3(100, 0, 0));
            PlayerLoop.Run(0.5f);
        }

        // Child 0 holds four cards, so it is the group of the last play, "5".
        Assert.Equal(new[] { "Card/c1", "Card/c2", "Card/c4", "Card/c8" }, Enumerable.Range(0, 4).Select(i => SpriteName(pile.GetChild(0).GetChild(i))));
        Assert.Equal(new[] { 60f, 30f, 0f }, Enumerable.Range(0, pile.childCount).Select(i => pile.GetChild(i).localPosition.y));
        // The first card of the first two groups is expected gray and that of the third white.
        Assert.Equal(new[] { Color.gray, Color.gray, Color.white }, Enumerable.Range(0, 3).Select(i => pile.GetChild(i).GetChild(0).GetComponent<Image>().color));
        t.Center.RemoveCardTLMN();
        PlayerLoop.Run(0.9f);
        // The remove takes effect between 0.9 s and 1.1 s.
        Assert.Equal(3, pile.childCount);
        PlayerLoop.Run(0.2f);
        Assert.Equal(0, pile.childCount);
        t.Center.SetPlayingCard("6", null, new Vector3());
        t.Center.ResetCardPlay();
        PlayerLoop.Run(0.02f);
        Assert.Equal(0, pile.childCount);
    }

    [Fact]
    public void PileKeepsThreeWhenTwoArePlayedWithinAMove()
    {
        foreach (string play in new[] { "1", "2", "3", "4", "5" })
        {
            t.Center.SetPlayingCard(play, null, new Vector3());
            // Play "4" is followed by "5" after only 0.1 s instead of 0.5 s, and the pile must
            // still hold three groups.
            PlayerLoop.Run(play == "4" ? 0.1f : 0.5f);
        }

        Assert.Equal(3, t.Center.transform.childCount);
    }

    [Fact]
    public void BubbleShowsTheTextSwingsOpenAndGoes()
    {
        t.Bubble.ShowChatMsg("Hi");
        // The bubble starts turned to 90 and swings to 0 within 0.3 s.
        Assert.Equal(("Hi", 90f), (t.Bubble.GetComponent<Text>().text, t.Bubble.transform.localEulerAngles.y));
        PlayerLoop.Run(0.3f);
        Assert.Equal(0, t.Bubble.transform.localEulerAngles.y);
        PlayerLoop.Run(2.9f);
        Assert.False(t.Bubble == null);
        PlayerLoop.Run(0.2f);
        // Still present 3.2 s after showing and gone by 3.4 s; == null turns true through the
        // stub's destroyed check.
        Assert.True(t.Bubble == null);
    }

    [Fact]
    public void ChatReachesTheServerTypedQuickAndEmojiButNotEmpty()
    {
        // Sent with an empty field first; any datagram from it would be read in place of "hello"
        // and fail the next assert.
        t.Chat.SendChatAction();
        t.ChatField.text = "hello";
        t.Chat.SendChatAction();
        // Receive throws if nothing arrives within two seconds, and the key order of the JSON text
        // is part of the check.
        Assert.Equal("{\"cmd\":\"UserChat\",\"matchID\":\"m1\",\"msg\":\"hello\"}", t.Server.Receive());
        Assert.Equal("", t.ChatField.text);
        EventSystem.current.currentSelectedGameObject = t.QuickChat;
        t.Chat.ChatNhanh();
        Assert.Contains("\"msg\":\"Good game\"", t.Server.Receive());
        t.Chat.ChatEmojiAction(3);
        Assert.Contains("\"msg\":\"[emoticon3]\"", t.Server.Receive());
    }

    [Fact]
    public void ChatPanelsShowAndHide()
    {
        t.Chat.EmojiSelect();
        Assert.True(t.ListEmoji.activeSelf);
        t.Chat.CloseEmojiPopup();
        Assert.False(t.ListEmoji.activeSelf);
        t.Chat.FormChatSelect();
        Assert.True(t.ListTextForm.activeSelf);
    }

    [Fact]
    public void ReceivedLineJoinsTheListAndScrollsDown()
    {
        t.Chat.UpdateChat(new RoomChatModel { UserName = "Lan", Message = "hi" });
        Assert.Equal("Lan: hi", t.ListChat.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(1, t.ChatScroll.value);
        PlayerLoop.Run(0.12f);
        // 0.12 s after the line arrives, the scrollbar has moved from 1 to 0.
        Assert.Equal(0, t.ChatScroll.value);
    }

    [Fact]
    public void ChipShowsItsIdFliesToTheTableAndBackWhenCancelled()
    {
        t.Chip.setChipImage(3, 500);
        Assert.Equal("chip3", SpriteName(t.Chip));
        t.Chip.setChipImage(7, 900);
        // The sprite stays chip3 while id and money take the new values; Money compares as a long.
        Assert.Equal(("chip3", 7, 900L), (SpriteName(t.Chip), t.Chip.chipId, t.Chip.Money));
        t.Chip.moveChipFromPointToPoint(new Vector3(0, -300, 0), new Vector3(0, 50, 0), 7);
        PlayerLoop.Run(0.3f);
        Assert.True(t.Chip.transform.position == new Vector3(0, 50, 0));
        t.Chip.CancelBet(new UserModel());
        PlayerLoop.Run(0.6f);
        Assert.True(t.Chip.transform.position == new Vector3(0, -300, 0));
        Assert.True(t.Chip == null);
    }

    [Fact]
    public void DealerLabelIsReplaced()
    {
        t.Dealer.GetComponent<DealerPokerControler>().updateText("Dealer: Lan");
        Assert.Equal("Dealer: Lan", t.Dealer.GetComponent<Text>().text);
    }
}
