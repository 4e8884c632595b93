/*
 * Runs two scripted cutscenes as chains of timed coroutine steps, plus the Conversation type that
 * fills their dialog box. Each stage's Play yields on the Utils fade, move, shake and text
 * coroutines, so each step ends before the next begins. Play reads Conversation entries in order
 * through the cindex counter and takes its move targets from the children of the DestinationPoints
 * object. Each Final coroutine slows time, fades in a white panel, restores the time scale and
 * loads GameT16 or GameT17.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One dialog line and its speaker, serializable so the array can be filled in the Inspector.
/// </summary>
[System.Serializable]
public class Conversation {
    public Owner owner;
    [TextArea]
    public string dialog;

    /// <summary>
    /// Speaker label built from the enum member's name: underscores become spaces, so a member A_B
    /// shows as A B, and Unknown shows as ????; any other name is used unchanged.
    /// </summary>
    public string Owner {
        get {
            if (owner.ToString().Contains("_"))
                return owner.ToString().Replace("_", " ");
            else if (owner.ToString() == "Unknown")
                return "????";
            else
                return owner.ToString();
        }
        
    }
}

public class Stage {
    
}

/// <summary>
/// Cutscene that fades in from white, walks mbahSugeng between fixed points, fires the bullet,
/// plays 26 dialog entries and ends with a slowed second shot before loading GameT16.
/// </summary>
public class Stage1 : MonoBehaviour {

    public Image whitePanel;

    public GameObject mbahSugeng;
    public GameObject musuh;
    public GameObject bullet;
    public GameObject tandaSeru;

    public GameObject dialogBox;
    public Text ownerText;
    public Text dialogText;

    /// <summary>
    /// Must hold at least 26 entries, because Play reads indices 0 to 25 in order.
    /// </summary>
    public Conversation[] conversation = new Conversation[1];    
    /// <summary>
    /// Next conversation entry to type; only Play advances it, once per line shown.
    /// </summary>
    private int cindex = 0;
    
    /// <summary>
    /// Parent whose children, by index, are the move targets; Stage1 uses children 0 to 4, so it
    /// needs at least five.
    /// </summary>
    private Transform destinations;
    /// <summary>
    /// Bullet's starting local position, captured in Start before any shot so that Shot can put it
    /// back.
    /// </summary>
    private Vector2 originPos;

    private void Start() {

        // Found by name, so the scene needs an object called DestinationPoints, or reading
        // transform on the null result throws.
        destinations = GameObject.Find("DestinationPoints").transform;

        EnableDialog(false);

        originPos = bullet.transform.localPosition;

        // Opaque white covers the scene until Play fades it out over 5 seconds.
        whitePanel.color = Color.white;

        ClearDialog();

        StartCoroutine("Play");

    }

    IEnumerator Play() {

        #region TANAGA

        // 0
        yield return StartCoroutine(Utils.FadeOut(whitePanel, 5f));

        // The box is shown as the first move starts, so it is visible before the first line is
        // typed.
        EnableDialog(true);
        yield return StartCoroutine(Utils.Move(mbahSugeng.transform, DestinationPoint(0), 1.5f));

        // Yielding on StartCoroutine makes Play wait until the typed line's coroutine ends, and
        // only then is cindex advanced.
        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;
        #endregion

        yield return new WaitForSeconds(2f);

        // Shot is not awaited, so the bullet flies while Play goes on. At 6 units per second it
        // has covered at most 2.4 units when the exclamation mark starts shaking 0.4 seconds
        // later.
        StartCoroutine(Shot());

        yield return new WaitForSeconds(0.4f);

        yield return StartCoroutine(Utils.Shake(tandaSeru, 0.5f));

        // Two 3-second moves, to point 1 and then to point 2, run back to back.
        yield return StartCoroutine(Utils.Move(mbahSugeng.transform, DestinationPoint(1), 3));
        yield return StartCoroutine(Utils.Move(mbahSugeng.transform, DestinationPoint(2), 3));

        #region SUGENG

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner,  dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        #endregion

        // The enemy walks to point 3 before the long dialog block begins.
        yield return StartCoroutine(Utils.Move(musuh.transform, DestinationPoint(3), 2));

        #region DIALOG
        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        #endregion

        yield return StartCoroutine(Utils.Shake(tandaSeru, 1));

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        // Index 25 is the last entry, so cindex is not advanced after it.
        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);

        // Final is started without waiting, as Play's last step.
        StartCoroutine(Final());

    }

    private void ClearDialog() {
        ownerText.text = string.Empty;
        dialogText.text = string.Empty;
    }

    /// <summary>
    /// Transform.GetChild throws for an index at or past the child count.
    /// </summary>
    private Transform DestinationPoint(int point) {
        return destinations.GetChild(point);
    }

    private void EnableDialog(bool b) {
        dialogBox.SetActive(b);
    }

    /// <summary>
    /// Moves the bullet toward point 4 for 5 seconds of game time, then hides it and returns it to
    /// its start. MoveTowards never overshoots, so a bullet that reaches the target waits there
    /// until the time is up.
    /// </summary>
    IEnumerator Shot() {
        float startTime = Time.time;
        // Time.time is scaled, so at the 0.25 time scale set by Final these 5 game seconds last 20
        // real seconds.
        while (Time.time < startTime + 5)
        {
            // deltaTime is scaled too, so the speed stays 6 units per game second at any time
            // scale.
            bullet.transform.position = Vector2.MoveTowards(bullet.transform.position, DestinationPoint(4).position, 6 * Time.deltaTime);
            yield return null;
        }

        bullet.SetActive(false);
        // The position is restored as a local one because originPos was read from localPosition.
        bullet.transform.localPosition = originPos;
    }

    IEnumerator Final() {
        // The bullet is switched back on because the first Shot ended by hiding it.
        bullet.SetActive(true);
        // Quarter speed slows the shot and the fade; WaitForSeconds uses scaled time as well, so
        // the one-second wait below lasts about four real seconds.
        Time.timeScale = 0.25f;
        StartCoroutine(Shot());
        StartCoroutine(Utils.FadeIn(whitePanel, 0.5f));
        yield return new WaitForSeconds(1);
        // The time scale is global and carries into the next scene, so it is set back to 1 before
        // loading.
        Time.timeScale = 1f;
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameT16");
    }

}

/// <summary>
/// Cutscene that shows two captions over black, fades in, plays nine dialog entries around the
/// enemy's appearance and ends with a camera shake and a white flash before loading GameT17.
/// </summary>
public class Stage2 : MonoBehaviour {

    public Image whitePanel;
    public Image blackPanel;

    public GameObject camera;

    public GameObject mbahSugeng;
    public GameObject musuh;
    public GameObject tandaSeru;

    public Text introText;
    [TextArea]
    public string[] intro;
    /// <summary>
    /// Index of the caption Intro shows; Play shows entry 0, increments this, then shows entry 1,
    /// so intro needs at least two entries.
    /// </summary>
    private int iindex;

    public GameObject dialogBox;
    public Text ownerText;
    public Text dialogText;

    /// <summary>
    /// Must hold at least 9 entries, because Play reads indices 0 to 8.
    /// </summary>
    public Conversation[] conversation = new Conversation[1];
    private int cindex = 0;

    private Transform destinations;
    private Vector2 originPos;

    private void Start() {

        destinations = GameObject.Find("DestinationPoints").transform;

        Color transparentColor = new Color(1, 1, 1, 0);

        // The enemy's first child starts invisible with its Animator off; ShowMusuh fades the
        // sprite in and only then turns the animation on.
        musuh.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        musuh.transform.GetChild(0).GetComponent<SpriteRenderer>().color = transparentColor;

        EnableDialog(false);
        ClearDialog();

        introText.color = transparentColor;
        introText.gameObject.SetActive(false);

        // Black covers the scene while the captions play; the white panel stays hidden and
        // transparent until Final fades it in.
        blackPanel.color = Color.black;
        blackPanel.gameObject.SetActive(true);

        whitePanel.color = transparentColor;
        whitePanel.gameObject.SetActive(false);

        StartCoroutine("Play");

    }

    IEnumerator Play() {

        yield return StartCoroutine(Intro());
        iindex++;
        yield return StartCoroutine(Intro());

        // The black panel fades out over 5 seconds, after both captions at 7 seconds each.
        yield return StartCoroutine(Utils.FadeOut(blackPanel, 5f));

        EnableDialog(true);
        yield return StartCoroutine(Utils.Move(mbahSugeng.transform, DestinationPoint(0), 1.5f));

        #region DIALOG
        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;
        #endregion

        yield return StartCoroutine(Utils.Shake(tandaSeru, 0.5f));

        yield return StartCoroutine(ShowMusuh());

        #region DIALOG
        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        yield return StartCoroutine(Utils.AnimateText(ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
        Debug.Log(cindex);
        cindex++;

        // Final is started without waiting, as Play's last step.
        StartCoroutine(Final());
        #endregion

    }

    /// <summary>
    /// Fades the current caption in over 3 seconds, holds it for 2 and fades it out over 2.
    /// </summary>
    IEnumerator Intro() {
        introText.text = intro[iindex];
        yield return StartCoroutine(Utils.FadeIn(introText, 3));
        yield return new WaitForSeconds(2);
        yield return StartCoroutine(Utils.FadeOut(introText, 2));
    }

    IEnumerator ShowMusuh() {
        yield return StartCoroutine(Utils.FadeIn(musuh.transform.GetChild(0).GetComponent<SpriteRenderer>(), 3));
        musuh.transform.GetChild(0).GetComponent<Animator>().enabled = true;
    }

    IEnumerator Final() {
        // Scaled waits run at quarter speed, so the one-second wait below lasts about four real
        // seconds while the shake and fade play.
        Time.timeScale = 0.25f;
        StartCoroutine(Utils.Shake(camera, 2f));
        
        StartCoroutine(Utils.FadeIn(whitePanel, 0.5f));
        yield return new WaitForSeconds(1);
        // The time scale is reset before loading because it persists across scenes.
        Time.timeScale = 1f;
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameT17");
    }
    
    private void ClearDialog() {
        ownerText.text = string.Empty;
        dialogText.text = string.Empty;
    }

    private Transform DestinationPoint(int point) {
        return destinations.GetChild(point);
    }

    private void EnableDialog(bool b) {
        dialogBox.SetActive(b);
    }

}
