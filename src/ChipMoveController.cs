/*
 * Animates one betting chip. moveChipFromPointToPoint records start, destination and player id,
 * then tweens the chip to the destination in 0.25 s. setChipImage picks one of six sprites by chip
 * id and stores the amount. CancelBet steps the chip back to the recorded start and then destroys
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChipMoveController : MonoBehaviour
{
    /// <summary>
    /// Where CancelBet sends the chip back to.
    /// </summary>
    [SerializeField]
    public Vector3 startPos;

    [SerializeField]
    public Vector3 desPos;

    [SerializeField]
    public int uid;
    [SerializeField]
    public int chipId;
    [SerializeField]
    public long Money;

    [SerializeField]
    private Sprite chip1;

    [SerializeField]
    private Sprite chip2;

    [SerializeField]
    private Sprite chip3;

    [SerializeField]
    private Sprite chip4;

    [SerializeField]
    private Sprite chip5;

    [SerializeField]
    private Sprite chip6;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void moveChipFromPointToPoint(Vector3 _startPos, Vector3 _desPos, int _uid)
    {
        startPos = _startPos;
        desPos = _desPos;
        uid = _uid;
        this.gameObject.transform.position = _startPos;
        TweenPosition _twPosition = TweenPosition.Begin(this.gameObject, 0.25f, _desPos);
        _twPosition.onFinished.Clear();
    }

    public void setChipImage(int chipID, long money)
    {
        // Ids outside 1 to 6 still store id and money but keep the current sprite.
        chipId = chipID;
        Money = money;
        switch (chipID)
        {
            case 1:
                this.gameObject.GetComponent<Image>().sprite = chip1;
                break;
            case 2:
                this.gameObject.GetComponent<Image>().sprite = chip2;
                break;
            case 3:
                this.gameObject.GetComponent<Image>().sprite = chip3;
                break;
            case 4:
                this.gameObject.GetComponent<Image>().sprite = chip4;
                break;
            case 5:
                this.gameObject.GetComponent<Image>().sprite = chip5;
                break;
            case 6:
                this.gameObject.GetComponent<Image>().sprite = chip6;
                break;
            default:
                break;
        }
    }

    public void CancelBet(UserModel Player)
    {
        // Returns to startPos set by the last moveChipFromPointToPoint.
        StartCoroutine(CancelBetMove());
    }

    IEnumerator CancelBetMove()
    {
        while (this.gameObject.transform.position != startPos)
        {
            // Moves at most 50 units every 0.05 s and lands exactly on the target once closer, so
            // 120 units away takes steps to 70, 20 and 0.
            this.gameObject.transform.position =
                Vector3.MoveTowards(this.gameObject.transform.position, startPos, 50);
            yield return new WaitForSeconds(0.05f);
        }

        Destroy(this.gameObject, 0.1f);

    }
}
