/*
 * Drives the rocket launcher's HUD each frame: it tints the heat bar background red while the
 * launcher is reloading, fades it out once ready, and slides a crosshair toward the current
 * target's screen position. Update does nothing until StartRLHUD has cached the launcher and found
 * the heat bar.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RocketLauncher))]
public class RocketLauncherHUD : MonoBehaviour {

	public Image crosshair;

	private RocketLauncher myLauncher;

	public Image heatBarBG;
	private bool isReady;
	public float targetFollowSpeed = 0.5f;

	public void StartRLHUD(){

		myLauncher = GetComponent<RocketLauncher> ();
		crosshair.gameObject.SetActive(false);
		isReady = true;
		GameObject heat =  GameObject.FindGameObjectWithTag ("RocketHeat");
		heatBarBG = heat.GetComponentInChildren<Outline> ().GetComponent<Image> ();
	}

	// Update is called once per frame
	void Update () {
		if (!isReady)
			return;
		// This is the same reload test Shoot uses: with firingRate 0.5, the bar stays red for 2
		// seconds after a shot.
		if (myLauncher.fireTime < (1 / myLauncher.firingRate)) {
			heatBarBG.color = Color.Lerp (heatBarBG.color, new Color (1, 0, 0, 0.3f), Time.deltaTime);
		} else {
			heatBarBG.color = Color.Lerp (heatBarBG.color, new Color (0, 0, 0, 0), Time.deltaTime);
		}
		if (myLauncher.Target) {
			if(!crosshair.gameObject.activeSelf){
				crosshair.gameObject.SetActive (true);
			}
			crosshair.rectTransform.position = Vector2.Lerp (crosshair.rectTransform.position, RectTransformUtility.WorldToScreenPoint (Camera.main, myLauncher.Target.position + Vector3.up * StaticValues.RobotScaleOffset), targetFollowSpeed);
		} else {
			crosshair.rectTransform.position = Vector3.zero;
			crosshair.gameObject.SetActive (false);
		}
	}
}
