/*
 * Keeps the stack of played card groups in the middle of the table. SetPlayingCard spawns a group
 * from a prefab at a start point and tweens it toward the center. When that tween ends,
 * SortListCardPlay trims the list to the three newest groups and spreads them 30 units apart,
 * fading all but the newest. ResetCardPlay clears the stack at once, and RemoveCardTLMN clears it
 * after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CenterCardPlaying : MonoBehaviour
{
    [SerializeField]
    private GameObject _TienLenCardPlaying;

    [SerializeField]
    private List<GameObject> ListCardPlay = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    [ContextMenu("PlayingCard")]
    public void SetPlayingCard(string card, List<GameObject> listCard, Vector3 startPos)
    {
        if (card == null)
        {
            // A null card falls back to a fixed sample string and start point.
            card = "1#2#4#8";
            startPos = new Vector3(100, 0, 0);
        }

        GameObject _objCard = Instantiate(_TienLenCardPlaying);
        _objCard.transform.SetParent(this.gameObject.transform);
        // Parenting keeps the world scale, so the local scale is set back to 1.
        _objCard.transform.localScale = new Vector3(1f, 1f, 1f);
        _objCard.GetComponent<TienLenCardPlaying>().setCardPlaying(card);
        // The start is set in world space; the tween then runs toward the zero position.
        _objCard.transform.position = startPos;
        ListCardPlay.Add(_objCard);
        TweenPosition _twPosition = TweenPosition.Begin(_objCard, 0.3f, new Vector3(0, 0, 0));
        _twPosition.onFinished.Clear();
        EventDelegate.Add(_twPosition.onFinished, SortListCardPlay);
    }

    [ContextMenu("SortCard")]
    void SortListCardPlay()
    {
        // Removes the oldest groups until three are left, also when an add's sort was cut short.
        while (ListCardPlay.Count > 3)
        {
            Destroy(ListCardPlay[0]);
            ListCardPlay.Remove(ListCardPlay[0]);
        }

        for (int i = 0; i < ListCardPlay.Count; i++)
        {
            // Walks newest to oldest: i 0 stays bright at y 0, i 1 fades at y 30, i 2 fades at y
            // 60.
            GameObject _card = ListCardPlay[ListCardPlay.Count - i - 1];
            // Destroyed entries compare equal to null in Unity and are skipped.
            if (i > 0 && _card != null)
            {
                _card.GetComponent<TienLenCardPlaying>().FadeCard();
            }

            if (_card != null)
            {
                TweenPosition _twPosition = TweenPosition.Begin(_card, 0.2f, new Vector3(0, i * 30, 0));
                _twPosition.onFinished.Clear();
            }
        }
    }

    public void ResetCardPlay()
    {
        for (int i = 0; i < ListCardPlay.Count; i++)
        {
            Destroy(ListCardPlay[i]);
        }

        ListCardPlay.Clear();
    }

    IEnumerator RemoveCardTLMNDelayed()
    {
        // Groups added during this wait are destroyed too, because the loop reads the list after
        // it ends.
        yield return new
            WaitForSeconds(1f);
        for (int i = 0; i < ListCardPlay.Count; i++)
        {
            Destroy(ListCardPlay[i]);
        }

        ListCardPlay.Clear();
    }

    public void RemoveCardTLMN()
    {
        StartCoroutine(RemoveCardTLMNDelayed());
    }
}
