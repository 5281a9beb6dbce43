/*
 * Shows a chat message in a bubble that swings in from edge-on to facing front over 0.25 s, then
 * destroys itself three seconds after the swing ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatBubbleController : MonoBehaviour {
    [SerializeField]
    private Text ChatText;
    

    public void ShowChatMsg(string msg)
    {
        ChatText.text = msg;
        this.gameObject.transform.localRotation = Quaternion.Euler(
                new Vector3(0, 90, 0));
        TweenRotation _twRotation = TweenRotation.Begin(this.gameObject, 0.25f, Quaternion.Euler(
                new Vector3(0, 0,0 )));
        _twRotation.onFinished.Clear();
        EventDelegate.Add(_twRotation.onFinished, rotateFinish);
    }
    void rotateFinish()
    {
        Destroy(this.gameObject, 3);
    }
}
