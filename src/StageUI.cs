/*
 * Animates the stage-select dialog for StageManager. Start blocks canvas input. ShowStage brings
 * the dialog in after 0.5 s and the arrows after 0.3 s, and input returns at about 1.3 s. Unlock
 * runs the lock-opening sequence before the same arrow entry.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StageUI : MonoBehaviour
{
    public Canvas canvas;

    public Text nameText;

    public GUIAnim stageDialog;
    public GUIAnim prevBtn;
    public GUIAnim nextBtn;

    public Sprite lockSprite;
    public Sprite unlockSprite;

    public GUIAnim lockImg;
    public GUIAnim shadowImg;

    void Awake()
    {
        if (enabled)
        {
            GUIAnimSystem.Instance.m_AutoAnimation = false;
        }
    }

    void Start()
    {
        GUIAnimSystem.Instance.SetGraphicRaycasterEnable(canvas, false);
    }

    IEnumerator DialogMoveIn(GUIAnim dialog)
    {
        yield return new WaitForSeconds(0.5f);

        dialog.m_MoveIn.MoveFrom = GUIAnim.ePosMove.MiddleCenter;
        dialog.m_MoveOut.MoveTo = GUIAnim.ePosMove.MiddleCenter;
        dialog.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    IEnumerator EnableAllButtons(float time)
    {
        yield return new WaitForSeconds(time);
        GUIAnimSystem.Instance.SetGraphicRaycasterEnable(canvas, true);
    }

    IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime)
    {
        GUIAnimSystem.Instance.EnableButton(GO.transform, false);
        yield return new WaitForSeconds(DisableTime);
        GUIAnimSystem.Instance.EnableButton(GO.transform, true);
    }

    IEnumerator SetButtonMove()
    {
        yield return new WaitForSeconds(0.3f);

        prevBtn.m_MoveIn.MoveFrom = GUIAnim.ePosMove.LeftScreenEdge;
        prevBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);

        nextBtn.m_MoveIn.MoveFrom = GUIAnim.ePosMove.RightScreenEdge;
        nextBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);

        // Input returns 1 s after the arrows start moving, which is 1.3 s after SetButtonMove
        // began.
        StartCoroutine(EnableAllButtons(1f));
    }

    /// <summary>
    /// Timeline from the call: the unlock sprite appears at 0.5 s, the lock moves out at 0.7 s, the
    /// shadow moves out at 1.7 s and the name is revealed at 2.7 s. The arrows enter at 3.8 s and
    /// input is enabled at 4.8 s, and the 5 s EnableAllButtons started first enables it again.
    /// </summary>
    IEnumerator UnlockStage()
    {
        StartCoroutine(EnableAllButtons(5f));

        nameText.text = (StageData.Instance.HighestUnlockedStageID + 1) + ". ? ? ?";
        yield return new WaitForSeconds(0.5f);

        lockImg.GetComponent<Image>().sprite = unlockSprite;

        yield return new WaitForSeconds(0.2f);
        lockImg.MoveOut(GUIAnimSystem.eGUIMove.Self);

        yield return new WaitForSeconds(1f);
        shadowImg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        // Once hidden, the lock image goes back to the locked sprite, because StageManager
        // reactivates this same lockImg for locked stages.
        lockImg.GetComponent<Image>().sprite = lockSprite;

        yield return new WaitForSeconds(1f);
        nameText.text = (StageData.Instance.HighestUnlockedStageID + 1) + ". " + StageData.Instance.thumbnails[StageData.Instance.HighestUnlockedStageID].name;
        shadowImg.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.8f);
        StartCoroutine(SetButtonMove());
    }

    public void ShowStage()
    {
        StartCoroutine(DialogMoveIn(stageDialog));
        StartCoroutine(SetButtonMove());
    }

    public void Unlock()
    {
        StartCoroutine(DialogMoveIn(stageDialog));
        StartCoroutine(UnlockStage());
    }
}
