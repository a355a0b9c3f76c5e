/*
 * Thank-you screen: on enable it shows only the description matching the static donationType.
 * Claiming spawns two notices and swaps the claim button for the back button.
 */
using UnityEngine;

public class ThanksDonationScript : MonoBehaviour {
	public static int donationType;

	public GameObject ClaimRewardButton;
	public GameObject BackButton;
	public RectTransform canvas_;
	public GameObject diamonds1K;
	public GameObject RemovedAds;

	public GameObject[] DonationDiscription;

	void OnEnable()
	{	

		foreach (GameObject a in DonationDiscription) {
			a.SetActive (false);
		}
		// donationType must be set, and within range, before this object is enabled.
		DonationDiscription [donationType].SetActive (true);
	}
	 
	 
	public void _ClaimReward()
	{
		ShowNotif(new Vector3(0, -248 , 0), diamonds1K);
		ShowNotif(new Vector3(0, -333 , 0), RemovedAds);

		ClaimRewardButton.SetActive (false);
		BackButton.SetActive (true);
	}


	void ShowNotif(Vector3 pos, GameObject notif_Prefab)
	{

		GameObject ui_object = Instantiate (notif_Prefab);
		RectTransform notifTransform = ui_object.GetComponent<RectTransform> ();
		// false keeps the prefab's local values, which are then replaced by pos and unit scale.
		notifTransform.SetParent (canvas_, false);
		notifTransform.localPosition = pos;
		notifTransform.localScale = Vector3.one;

	}
}
