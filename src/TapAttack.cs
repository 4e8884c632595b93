/*
 * Turns a click or tap on this object into a player attack, only while GameManager's fever flag is
 * set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TapAttack : MonoBehaviour, IPointerClickHandler {

	PlayerController player;

	void Start () {
		player = FindObjectOfType<PlayerController>();
	}
	
	public void OnPointerClick (PointerEventData eventData) {
		if (GameManager.Instance.IsOnFever) {
			player.Attack ();
		}
	}
}
