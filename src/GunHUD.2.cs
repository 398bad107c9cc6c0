using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Gun))]
public class GunHUD : MonoBehaviour {

	public Image crosshair;
	public Slider heatBar;
    public Image heatBarBG;

    public float HeatbarReverseSpeed = 0.5f;
    private bool isReady;
    private Gun myGun;

    void Update () 
    {
        if (!isReady)
            return;
        // Each frame closes HeatbarReverseSpeed of the gap to the gun's heat: 0.5 halves it.
        heatBar.value = Mathf.Lerp(heatBar.value,myGun.heat, HeatbarReverseSpeed);
        if (myGun.fireTime < (1 / myGun.firingRate))
        {
            heatBarBG.color = Color.Lerp(heatBarBG.color, new Color(255, 0, 0,0.3f), Time.deltaTime);
        }
        else
        {
            heatBarBG.color = Color.Lerp(heatBarBG.color, new Color(0, 0, 0, 0), Time.deltaTime);
        }
		if (myGun.Target) {
			// Snaps straight to the target with no smoothing, unlike the rocket crosshair, and
			// raises it along world up.
			crosshair.rectTransform.position = RectTransformUtility.WorldToScreenPoint (Camera.main,myGun.Target.position + Vector3.up * StaticValues.RobotScaleOffset);
		}
		else
		{
			// With no target, the crosshair moves to the screen origin but stays visible.
			crosshair.rectTransform.position = Vector3.zero;
		}
	}
	public void StartGunHUD(){
        myGun = GetComponent<Gun>();
        // Zeroes the gun heat and the bar together. heatBar, heatBarBG and crosshair must be
        // assigned before this runs.
        heatBar.value = myGun.heat = 0;
        heatBar.gameObject.SetActive(true);
        isReady = true;
    }
}
