/*
 * Keeps this object alive across scenes and calls DoodlePlatform.hideBottomUIMenu in three cases:
 * once at start, whenever the app regains focus, and on each frame where acc.Update returns true.
 */
using UnityEngine;
using Platform;

using DG.Tweening;
using brinenor.unity.extension;


public class HideButtomMenu : BaseMonoBehaviour {
    TimeAcc acc = new TimeAcc(3f, false);
    void Awake() {
        // Keeps the object across scene loads, so the hide calls continue after the scene changes.
        GameObject.DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start () {
        DoodlePlatform.hideBottomUIMenu();		
	}
	
	// Update is called once per frame
	void Update () {
        if (acc.Update()) {
            print("hide buttom");
            DoodlePlatform.hideBottomUIMenu();
        }
	}

    void OnApplicationFocus(bool hasFocus) {
        if (hasFocus) {
            DoodlePlatform.hideBottomUIMenu();
        }
    }
}
