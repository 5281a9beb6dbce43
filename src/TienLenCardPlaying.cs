using UnityEngine;

/// <summary>
/// One played group of the centre pile: a face-up card per '#'-separated value, side by side.
/// </summary>
public class TienLenCardPlaying : MonoBehaviour
{
    [SerializeField]
    private GameObject _CardPrefab;

    public void setCardPlaying(string card)
    {
        string[] _values = card.Split('#');
        for (int i = 0; i < _values.Length; i++)
        {
            GameObject _objCard = Instantiate(_CardPrefab);
            _objCard.transform.SetParent(this.gameObject.transform);
            _objCard.transform.localPosition = new Vector3(i * 30, 0, 0);
            _objCard.GetComponent<CardController>().OpenCard(_values[i]);
        }
    }

    public void FadeCard()
    {
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).GetComponent<CardController>().FadeCard();
        }
    }
}
