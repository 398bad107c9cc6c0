/*
 * Drives a gun's crosshair and heat bar from the Gun on the same object. StartGunHUD must run
 * first to cache the gun and the crosshair's base size; until then Update returns at once. Each
 * frame it copies heat to the slider, fades the bar background toward red while the gun is
 * overheated, resizes the crosshair by the spread and moves it to the barrel's aim point.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Gun))]
public class GunHUD : MonoBehaviour
{
    public Image crosshair;
    public float fireRotSpeed = 10;
    public Slider heatBar;
    public Image heatBarBG;
    public float accuracyRadiusOffset = 500;
    Gun myGun;
    float crosshairwidth;
    float crosshairheight;
    bool gunReady;

    public void StartGunHUD()
    {
        myGun = GetComponent<Gun>();
        crosshairwidth = crosshair.rectTransform.rect.width;
        crosshairheight = crosshair.rectTransform.rect.height;
        gunReady = true;
    }
    void Update()
    {
        if (!gunReady)
            return;
        heatBar.value = myGun.GetCurrentHeat;
        if (myGun.GunHasHeatedUp)
        {
            heatBarBG.color = Color.Lerp(heatBarBG.color, new Color(1, 0, 0, 0.3f), Time.deltaTime);
        }
        else
        {
            heatBarBG.color = Color.Lerp(heatBarBG.color, new Color(0, 0, 0, 0), Time.deltaTime);
        }

        Ray aimingRay = new Ray(myGun.barrel.position, myGun.barrel.forward);
        // The crosshair widens by spread times accuracyRadiusOffset: a spread of 0.1 with the
        // default 500 adds 50 to each side.
        crosshair.rectTransform.sizeDelta = new Vector2(crosshairwidth + (myGun.GetAccuracyError * accuracyRadiusOffset), crosshairheight + (myGun.GetAccuracyError * accuracyRadiusOffset));

        RaycastHit hit;
        // Red marks a hit within 100 units. Green places the crosshair at the point 100 units
        // along the barrel.
        if (Physics.Raycast(aimingRay, out hit, 100))
        {
            crosshair.rectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, hit.point);
            crosshair.color = Color.red;
        }
        else
        {
            crosshair.rectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, aimingRay.GetPoint(100));
            crosshair.color = Color.green;
        }

        // The crosshair spins during the same 0.05 s window in which Gun keeps the muzzle light
        // on.
        if (myGun.fireTime < 0.05f)
        {
            crosshair.rectTransform.Rotate(0, 0, fireRotSpeed);
        }
    }
}
