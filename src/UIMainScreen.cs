/*
 * Holds the main screen panels. At start it takes each sound button's first child as its mute
 * overlay and shows the overlay when the stored flag is nonzero.
 */
using System;
using UnityEngine;

public class UIMainScreen : MonoBehaviour {

	public static UIMainScreen Instance;
	
	public GameObject quitPanel;
	
	public GameObject settingsPanel;

	public GameObject bgSound;

	[HideInInspector]
	public GameObject bgDisable;

	public GameObject sfx;

	[HideInInspector]
	public GameObject sfxDisable;

    private void Awake() {
        Instance = this;
    }

	private void Start() {
		bgDisable = bgSound.transform.GetChild(0).gameObject;
		sfxDisable = sfx.transform.GetChild(0).gameObject;

		bgDisable.SetActive(Convert.ToBoolean(UIEventHandler.Instance.IsBGMuted));
		sfxDisable.SetActive(Convert.ToBoolean(UIEventHandler.Instance.IsSFXMuted));
	}

}
