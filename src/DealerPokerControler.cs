/*
 * Sets the dealer's UI Text label to the given string.
 */
using UnityEngine;
using UnityEngine.UI;

internal class DealerPokerControler : MonoBehaviour
{
    [SerializeField]
    public Text data;

    public void updateText(string text)
    {
        data.text = text;
    }
}
