/*
 * Confirmation dialog: confirming flags the ad manager for exit and shows an interstitial ad,
 * cancelling hides this object, and the backdrop sprite is drawn half transparent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MExit : MonoBehaviour {
	public MButton				accessBtn;
	public MButton				cancelBtn;
	public MLabel				text;
	public GameObject			back;

	void Start () {
		text.text = "Are you sure?";
		accessBtn.onClick = (MButton a) => {
			AdsManager.Instance.exitAds = true;
			AdsManager.Instance.ShowInterstitial();
		};
		cancelBtn.onClick = (MButton a) => {
			gameObject.SetActive(false);
		};
		back.GetComponent<MSprite> ().alpha = 0.5f;
	}	
	void Update () {
	}
}
