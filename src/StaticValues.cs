/// <summary>
/// Static values that are used to communicate between scripts.
/// </summary>
public static class StaticValues {

    public static bool AudioOff = false;
    public static int remainingEnemies = 1;
    /// <summary>
    /// Used as an ofset for the raycast when calculating target visibility.
    /// </summary>
    public static float RobotScaleOffset = 8.0f;
    /// <summary>
    /// These are the layers set on inspector of each gameObject.
    /// used for checking raycast hits.
    /// </summary>
    public static int playerLayer = 8;
    /// <summary>
    /// Must match the layers set in the editor.
    /// </summary>
    public static int enemyLayer = 9;
    /// <summary>
    /// Tags for preventing calling the IsEqual to a string method.
    /// </summary>
    public static string RobotTag = "Robot";
    /// <summary>
    /// These strings are PlayerPrefs keys or scene tags; renaming one orphans saved data or breaks
    /// tag lookups.
    /// </summary>
    public static string SelectedLevel = "SLevel";
	public static string SelectedRobot = "SelectedRobot";
	public static string SelectedColor = "SelectedColor";
	public static string SelectedGun = "SelectedGun";
	public static string SelectedSecondary = "SelectedSecondary";
	public static string coins = "Coins";
	public static string Pweapon = "PrimaryWeapon";
	public static string Sweapon = "SecondaryWeapon";
	public static string LevelsCleared = "LevelsCleared";
	public static string RocketUITag = "RocketUI";
	public static string GunOnlyUITag = "GunOnlyUI";
	/// <summary>
	/// String value to store remaining enemies in local storage.
	/// </summary>
	public static string DecEnemies = "DecrementEnemies";
	public static string SensitivityStr = "Sensitivity";
	public static bool MusicOn = true;
	public static string ShowAdsString = "ShowAds";
}
