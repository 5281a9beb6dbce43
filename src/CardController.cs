/*
 * Drives one card sprite in a hand: it tweens the card into place, reparents it under a hand
 * object, flips it face up and loads its face sprite by number, and toggles selection with a lift
 * and outline. The draw methods store the card number and the hand target. The position tween's
 * finish callback then starts a delayed flip, and that rotation's finish calls FinishFlipCard to
 * swap the sprite. The stored number picks the sprite path and feeds both rank-mapping methods;
 * values of zero or below stay face down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardController : MonoBehaviour
{
    /// <summary>
    /// Flipped by selectCard, which raises or lowers the card by 15 units to match, so this must
    /// agree with whether the card is currently lifted.
    /// </summary>
    [SerializeField]
    public bool IsSelect = false;

    [SerializeField]
    private bool IsOpen = false;

    /// <summary>
    /// Card number parsed from the string handed in, or -1 after OffCard; values above zero get
    /// flipped and load sprite Card/c plus the number.
    /// </summary>
    [SerializeField]
    public int _cardValue;

    /// <summary>
    /// Hand container the card is reparented under when its draw tween finishes.
    /// </summary>
    private GameObject _OnhandCard;

    /// <summary>
    /// Length in seconds of the draw tweens and of the wait before the flip, so the flip starts
    /// only once the move has run.
    /// </summary>
    private float _AnimationTime = 0.4f;

    void Update()
    {
    }

    /// <summary>
    /// Like DrawCardToHand, but the card travels to _cardPos instead of the zero position.
    /// </summary>
    public void DrawCardToHand2(Vector2 size, string cardValue, int i, GameObject OnhandCard, Vector3 _cardPos)
    {
        RectTransform _objFromTransform = this.gameObject.GetComponent<RectTransform>();
        _objFromTransform.sizeDelta = size;

        TweenTransform _tw = TweenTransform.Begin(this.gameObject, _AnimationTime,
            this.gameObject.GetComponent<RectTransform>().transform,
            _objFromTransform.transform);
        _tw.onFinished.Clear();
        // short.Parse throws on text that is not a whole number or lies outside the short range;
        // "5" stores 5.
        _cardValue = short.Parse(cardValue);
        _OnhandCard = OnhandCard;

        TweenPosition _twPosition = TweenPosition.Begin(this.gameObject, _AnimationTime, _cardPos);
        // Begin can hand back a tweener already on this object, so earlier finish callbacks are
        // cleared before FinishDrawCard is added.
        _twPosition.onFinished.Clear();
        EventDelegate.Add(_twPosition.onFinished, FinishDrawCard);
    }

    public void DrawCardToHand(GameObject OnhandCard, string cardValue, Vector2 size)
    {
        Vector3 _oriPos = OnhandCard.transform.position;
        MPHelper.DebugLog("pos1: " + this.gameObject.transform.position);
        MPHelper.DebugLog("pos2: " + _oriPos);
        RectTransform _objFromTransform = this.gameObject.GetComponent<RectTransform>();
        _objFromTransform.sizeDelta = size;


        TweenTransform _tw = TweenTransform.Begin(this.gameObject, _AnimationTime,
            this.gameObject.GetComponent<RectTransform>().transform,
            _objFromTransform.transform);

        _tw.onFinished.Clear();


        _cardValue = short.Parse(cardValue);
        _OnhandCard = OnhandCard;

        // The card tweens toward the zero position, then FinishDrawCard moves it under the hand.
        TweenPosition _twPosition = TweenPosition.Begin(this.gameObject, _AnimationTime, new Vector3(0, 0, 0));
        _twPosition.onFinished.Clear();
        EventDelegate.Add(_twPosition.onFinished, FinishDrawCard);
    }

    IEnumerator FlipDrawnCard()
    {
        // The wait matches the 0.4 s move; cards with a value of 0 or below are never flipped.
        yield return new WaitForSeconds(_AnimationTime);
        if (_cardValue > 0)
        {
            Vector3 _localRotation = this.gameObject.transform.localEulerAngles;
            // Turning to 60 degrees first hides the face swap; FinishFlipCard swaps the sprite
            // and turns back to 0.
            TweenRotation _twRotation = TweenRotation.Begin(this.gameObject, 0.2f, Quaternion.Euler(
                new Vector3(_localRotation.x, 60, _localRotation.z)));
            _twRotation.onFinished.Clear();
            EventDelegate.Add(_twRotation.onFinished, FinishFlipCard);
        }
    }

    void FinishDrawCard()
    {
        StartCoroutine(FlipDrawnCard());
        // SetParent keeps the world position by default, so the card stays where the tween left
        // it.
        this.gameObject.transform.SetParent(_OnhandCard.transform);
    }

    void FinishFlipCard()
    {
        if (_cardValue > 0)
        {
            // Card 5 loads Card/c5; a missing resource gives a null sprite.
            Sprite _spriteImg = Resources.Load("Card/c" + _cardValue, typeof(Sprite)) as Sprite;
            this.gameObject.GetComponent<Image>().sprite = _spriteImg;
            Vector3 _localRotation = this.gameObject.transform.localEulerAngles;

            // Turns back from 60 to 0 degrees with the new face showing, keeping the x and z
            // angles.
            TweenRotation _twRotation = TweenRotation.Begin(this.gameObject, 0.2f, Quaternion.Euler(
                new Vector3(_localRotation.x, 0, _localRotation.z)));
            _twRotation.onFinished.Clear();
        }
    }

    public void FadeCard()
    {
        Image _image = this.gameObject.GetComponent<Image>();
        // Gray tint darkens the sprite; OpenCard and OffCard restore white.
        _image.color = Color.gray;
    }

    /// <summary>
    /// Shows the face at once with no rotation tween.
    /// </summary>
    public void OpenCard(string cardValue)
    {
        Image _image = this.gameObject.GetComponent<Image>();
        _image.color = Color.white;
        _cardValue = short.Parse(cardValue);

        Sprite _spriteImg = Resources.Load("Card/c" + _cardValue, typeof(Sprite)) as Sprite;
        this.gameObject.GetComponent<Image>().sprite = _spriteImg;
    }

    public void OffCard()
    {
        Image _image = this.gameObject.GetComponent<Image>();
        _image.color = Color.white;
        // -1 makes later flips skip the card and GetCardByType return 0.
        _cardValue = -1;
        Sprite _spriteImg = Resources.Load("Card/card_default", typeof(Sprite)) as Sprite;
        this.gameObject.GetComponent<Image>().sprite = _spriteImg;
    }

    /// <summary>
    /// Flips in place with no delay; FinishFlipCard then loads the face for the parsed value.
    /// </summary>
    public void OpenCardWithAnimation(string cardValue)
    {
        _cardValue = short.Parse(cardValue);
        Vector3 _localRotation = this.gameObject.transform.localEulerAngles;
        TweenRotation _twRotation = TweenRotation.Begin(this.gameObject, 0.2f, Quaternion.Euler(
            new Vector3(_localRotation.x, 60, _localRotation.z)));
        _twRotation.onFinished.Clear();
        EventDelegate.Add(_twRotation.onFinished, FinishFlipCard);
    }

    /// <summary>
    /// Enables the outline without touching IsSelect or the card's position.
    /// </summary>
    public void DrawForcusCard()
    {
        Outline _outline = this.gameObject.GetComponent<Outline>();
        // GetComponent gives null when the card has no Outline, so this line needs one on the
        // object.
        _outline.enabled = true;
    }

    public void selectCard()
    {
        IsSelect = !IsSelect;
        Debug.Log("select :" + IsSelect);
        if (IsSelect)
        {
            RectTransform _oldPos = this.gameObject.GetComponent<RectTransform>();
            // Lifts by 15 local units; deselecting lowers by 15, so y goes 0, 15, 0 if nothing
            // else moved the card in between.
            this.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(
                _oldPos.localPosition.x, _oldPos.localPosition.y + 15, _oldPos.localPosition.z);
            Outline _outline = this.gameObject.GetComponent<Outline>();
            _outline.enabled = true;
        }
        else
        {
            RectTransform _oldPos = this.gameObject.GetComponent<RectTransform>();
            this.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(
                _oldPos.localPosition.x, _oldPos.localPosition.y - 15, _oldPos.localPosition.z);
            Outline _outline = this.gameObject.GetComponent<Outline>();
            _outline.enabled = false;
        }
    }

    /// <summary>
    /// A 0.15 s move to the new slot; on arrival FinishResortCard starts the flip.
    /// </summary>
    public void ResortPostionCard(Vector3 _newPos)
    {
        TweenPosition _twPosition = TweenPosition.Begin(this.gameObject, 0.15f, _newPos);
        _twPosition.onFinished.Clear();
        EventDelegate.Add(_twPosition.onFinished, FinishResortCard);
    }

    IEnumerator FlipResortedCard()
    {
        yield return new WaitForSeconds(0.1f);
        if (_cardValue > 0)
        {
            // Unlike the draw flip, this sets all three angles, to 0, 90 and 0; FinishFlipCard
            // then turns y back to 0.
            TweenRotation _twRotation = TweenRotation.Begin(this.gameObject, 0.1f, Quaternion.Euler(
                new Vector3(0, 90, 0)));
            _twRotation.onFinished.Clear();
            EventDelegate.Add(_twRotation.onFinished, FinishFlipCard);
        }
    }

    void FinishResortCard()
    {
        StartCoroutine(FlipResortedCard());
    }

    /// <summary>
    /// Swaps the first two blocks of 13, then moves the two lowest ranks of each block to the top.
    /// Example: 1 becomes 14, then 14 % 13 == 1, so 14 + 11 = 25; 2 becomes 15, then 26; 5 becomes
    /// 18, then 18 - 2 = 16.
    /// </summary>
    public int GetCardByType()
    {
        // Face-down or cleared cards (0 or -1) map to 0.
        if (_cardValue <= 0)
        {
            return 0;
        }
        else
        {
            int _value = 0;
            if (_cardValue >= 1 && _cardValue <= 13)
            {
                _value = _cardValue + 13;
            }
            else if (_cardValue >= 14 && _cardValue <= 26)
            {
                _value = _cardValue - 13;
            }
            else
            {
                // Numbers above 26 keep their value here.
                _value = _cardValue;
            }

            if (_value % 13 == 1 || _value % 13 == 2)
            {
                _value = _value + 11;
            }
            else
            {
                // Values outside the two lowest ranks drop by 2: 30 gives 30 % 13 = 4, so 28; 27
                // gives 1, so 38.
                _value = _value - 2;
            }

            return _value;
        }
    }

    /// <summary>
    /// Rank with 0, 1 and 2 of each block of 13 moved above the rest: 12 gives 12, 13 gives 13, 14
    /// gives 14, 15 gives 15, while 16 gives 3.
    /// </summary>
    public int GetCardByValue()
    {
        // 26 gives 0, so 13; 27 gives 1, so 14. C# keeps the sign, so -1 gives -1 and is returned
        // as is.
        int _value = _cardValue % 13;
        if (_value == 0 || _value == 1 || _value == 2)
        {
            return _value + 13;
        }
        else
        {
            return _value;
        }
    }
}
