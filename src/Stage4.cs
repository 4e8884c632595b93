/*
 * Plays a longer scripted scene: two intro texts fade in and out over a black screen, the screen
 * fades in, mbahSugeng moves, a laser sequence with white flashes plays, musuh moves, and 45
 * dialog lines run before a slowed white fade loads scene GameT19. Start puts every panel, text
 * and laser sprite into its opening state and starts Play, which drives the whole sequence by
 * yielding on its own and Utils coroutines. Two counters are advanced by hand between steps:
 * iindex for intro texts and cindex for dialog lines. Positions come from the children of the
 * DestinationPoints object, chosen by index.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Stage4 : MonoBehaviour {

	public Image whitePanel;
	public Image blackPanel;

	public Text introText;
	[TextArea]
	public string[] intro;
	/// <summary>
	/// Selects the entry Intro shows; Play moves it from 0 to 1 between the two calls.
	/// </summary>
	private int iindex;

	public GameObject camera;
	/// <summary>
	/// Start makes both sprites transparent and ShotLaser fades and moves them, so the array needs
	/// at least two entries.
	/// </summary>
	public SpriteRenderer[] laser;
	public GameObject mbahSugeng;
	public GameObject musuh;
	public GameObject tandaSeru;

	public GameObject dialogBox;
	public Text ownerText;
	public Text dialogText;
	/// <summary>
	/// Play reads entries 0 through 44, so the Inspector array needs at least 45 entries; a single
	/// entry would throw at the second line.
	/// </summary>
	public Conversation[] conversation = new Conversation[1];
	private int cindex;
	
	private Transform destinations;
	private Vector2 originPos;

	void Start () {
		// DestinationPoints needs at least five children: 0 and 1 for mbahSugeng, 2 and 3 for the
		// two lasers, 4 for musuh.
		destinations = GameObject.Find ("DestinationPoints").transform;
		// White with zero alpha, so elements set to it start invisible and fade up from 0.
		Color transparentColor = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		// Alpha 0 in Color32 gives the same transparent white; the lasers stay invisible until
		// ShotLaser fades them in.
		laser [0].color = new Color32 (255, 255, 255, 0);
		laser [1].color = new Color32 (255, 255, 255, 0);

		EnableDialog (false);
		ClearDialog ();
		introText.color = transparentColor;
		introText.gameObject.SetActive (false);
		// The black panel starts opaque and active, covering the scene while both intro texts
		// play; Play fades it out only after them.
		blackPanel.color = Color.black;
		blackPanel.gameObject.SetActive (true);
		// Kept transparent and inactive here; ShotLaser sets its own starting alpha before each
		// flash.
		whitePanel.color = transparentColor;
		whitePanel.gameObject.SetActive (false);
		StartCoroutine ("Play");
	}

	IEnumerator Play () {
		// Each Intro call takes about 7 seconds: 3 to fade in, 2 held, 2 to fade out.
		yield return StartCoroutine (Intro ());
		iindex++;
		yield return StartCoroutine (Intro ());

		yield return StartCoroutine (Utils.FadeOut (blackPanel, 5.0f));
		
		EnableDialog (true);

//		Mbah Sugeng ke musuh, ngomong 0, 1
		yield return StartCoroutine (Utils.Move (mbahSugeng.transform, DestinationPoint (0), 1.5f));
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
		// Not awaited: entry 2 types while mbahSugeng moves and ShotLaser runs, and cindex moves
		// on to 3 at once, so the line for entry 3 waits only for ShotLaser.
		StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
//		Shot Laser
		yield return StartCoroutine (Utils.Move (mbahSugeng.transform, DestinationPoint (1), 0.5f));
		// tandaSeru shakes for half a second before and after the laser sequence; Utils.Shake
		// hides it again each time it ends.
		StartCoroutine (Utils.Shake (tandaSeru, 0.5f));
		yield return StartCoroutine (ShotLaser ());
		StartCoroutine (Utils.Shake (tandaSeru, 0.5f));

//		Animasi muncul sakit
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
		// Moves musuh to point 4 at 2 units per second before its next line.
		yield return StartCoroutine (Utils.Move (musuh.transform, DestinationPoint (4), 2f));

		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		// tandaSeru is shaken and hidden again before entry 37 starts typing.
		yield return StartCoroutine (Utils.Shake (tandaSeru, 0.5f));
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		// Final runs on its own after Play returns; no dialog entry past 44 is read.
		StartCoroutine (Final ());
	}

	/// <summary>
	/// Fades intro[iindex] in over 3 seconds, holds it 2 and fades it out over 2; FadeOut leaves
	/// the text active at alpha 0, ready for the next call.
	/// </summary>
	IEnumerator Intro () {
		introText.text = intro [iindex];
		yield return StartCoroutine (Utils.FadeIn (introText, 3.0f));
		yield return new WaitForSeconds (2);
		yield return StartCoroutine (Utils.FadeOut (introText, 2.0f));
	}

	/// <summary>
	/// Each flash sets the panel alpha directly, then fades it to 0: 0.75 over 3 seconds, then
	/// three passes of 0.5 over 0.25 and 0.5 over 2, about 9.75 seconds of flashes before the
	/// lasers appear.
	/// </summary>
	IEnumerator ShotLaser () {
		whitePanel.color = new Color (1.0f, 1.0f, 1.0f, 0.75f);
		whitePanel.gameObject.SetActive (true);
		yield return StartCoroutine (Utils.FadeOut (whitePanel, 3.0f));
		for (int i = 0; i < 3; i++) {
			whitePanel.color = new Color (1.0f, 1.0f, 1.0f, 0.5f);
			yield return StartCoroutine (Utils.FadeOut (whitePanel, 0.25f));
			whitePanel.color = new Color (1.0f, 1.0f, 1.0f, 0.5f);
			yield return StartCoroutine (Utils.FadeOut (whitePanel, 2f));
		}
		// Both lasers fade to alpha 0.25 over 2 seconds in parallel; the wait follows laser 1,
		// which ends at the same time.
		StartCoroutine (Utils.FadeIn (laser [0], 2f, 0.25f));
		yield return StartCoroutine (Utils.FadeIn (laser [1], 2f, 0.25f));
		// The lasers then jump from 0.25 to opaque white.
		laser [0].color = Color.white;
		laser [1].color = Color.white;
		// Both move at 3 units per second; only laser 1's move is awaited, so laser 0 may still be
		// travelling if its path is longer.
		StartCoroutine (Utils.Move (laser[0].transform, DestinationPoint (2), 3));
		yield return StartCoroutine (Utils.Move (laser[1].transform, DestinationPoint (3), 3));
	}
	IEnumerator Final () {
		// A quarter time scale stretches scaled waits and tweens fourfold: the 1 second wait lasts
		// about 4 real seconds and the 0.5 second white fade about 2.
		Time.timeScale = 0.25f;
		// Utils.Shake deactivates its object when done, but its 2 second shake outlasts the 1
		// second wait, so the scene loads first.
		StartCoroutine (Utils.Shake (camera, 2f));
		StartCoroutine (Utils.FadeIn (whitePanel, 0.5f));
		yield return new WaitForSeconds (1f);
		// Reset before loading because the time scale is global and would carry into GameT19.
		Time.timeScale = 1f;
		SceneManager.LoadScene("GameT19");
	}

	void ClearDialog () {
		ownerText.text = string.Empty;
		dialogText.text = string.Empty;
	}
	/// <summary>
	/// An index past the DestinationPoints child count throws.
	/// </summary>
	Transform DestinationPoint (int point) {
		return destinations.GetChild (point);
	}
	void EnableDialog (bool b) {
		dialogBox.SetActive (b);
	}

}
