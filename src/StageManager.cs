/*
 * Drives the stage-select screen. Start selects the highest unlocked stage. It then runs StageUI's
 * unlock sequence if a clear was recorded, or otherwise shows the stage plainly. Next and Previous
 * move the selection by one and show any stage above the highest unlocked ID in locked form. Every
 * change writes Stage from StageData.Stages, which OpenOtherScene.OpenSceneGame reads to pick the
 * scene. Stages and thumbnails are indexed by the same ID, so each reachable ID needs an entry in
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageManager : MonoBehaviour
{
    public Button previousBtn;
    public Button nextBtn;
    public Text nameText;
    public Image lockImage;
    public Image realImage;
    public Image shadowImage;

    int _stageID;
    int _currentStageID;
    string _stage;
    public string Stage
    {
        get { return _stage; }
        set { _stage = value; }
    }

    public StageUI stageUIScript;

    void Start()
    {
        Time.timeScale = 1;

        // If the highest ID is 0, Previous starts disabled. If the highest ID equals the last
        // Stages index, Next starts disabled.
        if (StageData.Instance.HighestUnlockedStageID == 0)
        {
            previousBtn.interactable = false;
        }

        if (StageData.Instance.HighestUnlockedStageID == StageData.Instance.Stages.Count - 1)
        {
            nextBtn.interactable = false;
        }

        // menampilkan Dialog Unlock
        if (StageData.Instance.IsCleared)
        {
            realImage.sprite = StageData.Instance.thumbnails[StageData.Instance.HighestUnlockedStageID].real;
            shadowImage.sprite = StageData.Instance.thumbnails[StageData.Instance.HighestUnlockedStageID].shadow;

            stageUIScript.Unlock();
            // Resets the saved flag, so the unlock sequence plays only on the first visit after a
            // clear.
            StageData.Instance.IsCleared = false;
        }
        else
        {   // menampilkan Dialog biasa
            lockImage.gameObject.SetActive(false);
            shadowImage.gameObject.SetActive(false);

            realImage.sprite = StageData.Instance.thumbnails[StageData.Instance.HighestUnlockedStageID].real;
            // Display numbers are 1-based, so ID 2 is shown as "3. " followed by that thumbnail's
            // name.
            nameText.text = (StageData.Instance.HighestUnlockedStageID + 1) + ". " + StageData.Instance.thumbnails[StageData.Instance.HighestUnlockedStageID].name;

            stageUIScript.ShowStage();
        }

        // jika tampil depan style 'unlock'
        realImage.sprite = StageData.Instance.thumbnails[StageData.Instance.HighestUnlockedStageID].real;

        _currentStageID = StageData.Instance.HighestUnlockedStageID;
        Stage = StageData.Instance.Stages[_currentStageID];
    }

    public void Next()
    {
        SoundManager.Instance.PlayingSound("np", SoundManager.Instance.CurrentSoundVol);

        // Example: with current 1 and highest unlocked 1, _stageID becomes 2, which is above the
        // highest. The shadow and lock then move in and the name shows "3. ? ? ?".
        _stageID = _currentStageID;
        _stageID++;

        if (_stageID > StageData.Instance.HighestUnlockedStageID)
        {
            stageUIScript.shadowImg.gameObject.SetActive(true);
            stageUIScript.lockImg.gameObject.SetActive(true);
            stageUIScript.shadowImg.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);

            shadowImage.sprite = StageData.Instance.thumbnails[_stageID].shadow;
            nameText.text = (_stageID + 1) + ". ? ? ?";
        }
        else
        {
            stageUIScript.shadowImg.gameObject.SetActive(false);
            stageUIScript.lockImg.gameObject.SetActive(false);

            nameText.text = (_stageID + 1) + ". " + StageData.Instance.thumbnails[_stageID].name;
        }

        realImage.sprite = StageData.Instance.thumbnails[_stageID].real;
        _currentStageID = _stageID;

        Stage = StageData.Instance.Stages[_currentStageID];

        // At index 0 or the last thumbnail index, Next is disabled and Previous enabled; anywhere
        // else both are enabled.
        if (_stageID == StageData.Instance.thumbnails.Length - 1 || _stageID == 0)
        {
            nextBtn.interactable = false;
            previousBtn.interactable = true;
        }
        else
        {
            nextBtn.interactable = true;
            previousBtn.interactable = true;
        }
    }

    public void Previous()
    {
        SoundManager.Instance.PlayingSound("np", SoundManager.Instance.CurrentSoundVol);

        _stageID = _currentStageID;
        _stageID--;

        // IDs at or below the highest unlocked show their real name; higher ones use the locked
        // view.
        if (_stageID <= StageData.Instance.HighestUnlockedStageID)
        {
            shadowImage.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(false);

            nameText.text = (_stageID + 1) + ". " + StageData.Instance.thumbnails[_stageID].name;
        }
        else
        {
            stageUIScript.shadowImg.gameObject.SetActive(true);
            stageUIScript.lockImg.gameObject.SetActive(true);
            stageUIScript.shadowImg.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);

            shadowImage.sprite = StageData.Instance.thumbnails[_stageID].shadow;
            nameText.text = (_stageID + 1) + ". ? ? ?";
        }

        realImage.sprite = StageData.Instance.thumbnails[_stageID].real;
        _currentStageID = _stageID;

        Stage = StageData.Instance.Stages[_currentStageID];

        // At index 0 or the last thumbnail index, Previous is disabled and Next enabled; anywhere
        // else both are enabled.
        if (_stageID == 0 || _stageID == StageData.Instance.thumbnails.Length - 1)
        {
            previousBtn.interactable = false;
            nextBtn.interactable = true;
        }
        else
        {
            previousBtn.interactable = true;
            nextBtn.interactable = true;
        }
    }
}
