/*
 * Plays a scripted scene: a white screen fades away, mbahSugeng walks to two points, musuh moves
 * through two points, and a run of dialog lines plays with camera shakes, ending with a slowed
 * white fade and a load of scene GameT18. Start resets the panel and dialog box and starts Play,
 * which runs every step in order by yielding on Utils and local coroutines. Movement targets are
 * children of the DestinationPoints object, picked by index through DestinationPoint. The cindex
 * counter picks each dialog line and is advanced by hand after each one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Stage3 : MonoBehaviour {

	public Image whitePanel;
	public GameObject camera;
	public GameObject mbahSugeng;
	public GameObject musuh;
	public GameObject tandaSeru;

	public GameObject dialogBox;
	public Text ownerText;
	public Text dialogText;
	/// <summary>
	/// Only the length set in the Inspector matters: Play and Final read entries 0 to 13, so fewer
	/// than 14 entries throws when the scene reaches the missing line.
	/// </summary>
	public Conversation[] conversation = new Conversation[1];
	private int cindex;
	
	private Transform destinations;
	private Vector2 originPos;

	void Start () {
		// The scene needs an object named DestinationPoints with at least four children: 0 and 1
		// are mbahSugeng's stops, 2 and 3 are musuh's targets.
		destinations = GameObject.Find ("DestinationPoints").transform;

//		Idle Off
		musuh.transform.GetChild(0).GetComponent<Animator> ().enabled = false;

		EnableDialog (false);
		ClearDialog ();
		// The panel starts opaque but inactive; FadeOut in Play activates it and takes alpha from
		// 1 to 0 over 5 seconds.
		whitePanel.color = Color.white;
		whitePanel.gameObject.SetActive (false);
		StartCoroutine ("Play");
	}

	IEnumerator Play () {
		yield return StartCoroutine (Utils.FadeOut (whitePanel, 5.0f));
		
		EnableDialog (true);

//		Mbah Sugeng ke musuh, ngomong 0, 1
		yield return StartCoroutine (Utils.Move (mbahSugeng.transform, DestinationPoint (0), 1.5f));
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion

		cindex++;
		StartCoroutine (Utils.Move (mbahSugeng.transform, DestinationPoint (1), 0.5f));
		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
//		Animasi Jatuh
		yield return StartCoroutine (MusuhFall ());

//		Tanda Seru
		yield return StartCoroutine (Utils.Shake (tandaSeru, 0.5f));

		yield return StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));

		#region debug
		Debug.Log(cindex);
		#endregion
		
		cindex++;
//		Animasi Bangun
		yield return StartCoroutine (MusuhRise ());
		
		yield return new WaitForSeconds (2f);

		//Camera Shake
		StartCoroutine (Utils.CameraShake (camera, 2f));
		// The 2 second camera shake started just above is not awaited and runs alongside this
		// line.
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
		//Camera Shake
		StartCoroutine (Utils.CameraShake (camera, 2f));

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
//		Shot Laser
		StartCoroutine (Utils.CameraShake (camera, 2f));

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
//		Shot Laser
		StartCoroutine (Utils.CameraShake (camera, 2f));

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
		// Final is started but not awaited; Play ends here with cindex at 13.
		StartCoroutine (Final ());
	}
	/// <summary>
	/// Moves musuh to point 2 at 15 units per second, then shakes the camera for half a second; the
	/// caller waits for both.
	/// </summary>
	IEnumerator MusuhFall () {
		yield return StartCoroutine (Utils.Move (musuh.transform, DestinationPoint (2), 15));
		yield return StartCoroutine (Utils.CameraShake (camera, 0.5f));
	}
	/// <summary>
	/// Moves musuh to point 3 at 4 units per second, and only then re-enables the Animator disabled
	/// in Start.
	/// </summary>
	IEnumerator MusuhRise () {
		yield return StartCoroutine (Utils.Move (musuh.transform, DestinationPoint (3), 4));
		musuh.transform.GetChild(0).GetComponent<Animator> ().enabled = true;
	}
	IEnumerator Final () {
		// At a quarter time scale, scaled waits and tweens run four times slower: the 1.25 second
		// wait lasts about 5 real seconds.
		Time.timeScale = 0.25f;
		StartCoroutine (Utils.CameraShake (camera, 2f));
		// Reads conversation[13]; it is not awaited, so the scene may load before this line
		// finishes typing.
		StartCoroutine (Utils.AnimateText (ownerText, conversation[cindex].Owner, dialogText, conversation[cindex].dialog, 0.03f));
		StartCoroutine (Utils.FadeIn (whitePanel, 1f));
		yield return new WaitForSeconds (1.25f);
		// Reset before loading because Time.timeScale is global and would carry into GameT18.
		Time.timeScale = 1f;
		SceneManager.LoadScene("GameT18");
	}

	void ClearDialog () {
		ownerText.text = string.Empty;
		dialogText.text = string.Empty;
	}
	Transform DestinationPoint (int point) {
		return destinations.GetChild (point);
	}
	void EnableDialog (bool b) {
		dialogBox.SetActive (b);
	}

}
