/*
 * Builds the 3D stage for the setting screens and opens one settings layer. Awake finds or creates
 * the World root and its setting child, then puts a straight training track, a sky and a posed
 * horse under it. It paints the horse from the public colour and marking fields, then chooses the
 * layer from the web view's scene change argument. OnDestroy removes the setting object and with
 * it everything parented there.
 */
using UnityEngine;
using PreviewLabs;

public class SceneSetting : SceneBase {
    private GameObject world;

    public int MenkoColor;
    public int ShadowRollColor;
    public int BandageColor;
    public int whiteSpotHead;
    public int whiteSpotFrontRight;
    public int whiteSpotFrontLeft;
    public int whiteSpotBackRight;
    public int whiteSpotBackLeft;

    public string FarmName = string.Empty;
    public string InvitId = string.Empty;
    public int BodyColor = 1;
    public int DressDesign = 1;
    public int DressColor = 3;
    public int DressPatternColor = 1;

    public GameObject camera3D;
    public GameObject horseObj;
    public HorseBase horseScript;

    void Awake () {
        DataManager.WebView webView = DataManager.Instance.webView;

        this.camera3D = GameObject.Find("Camera(3D)");

        // An existing World root and setting child are reused, so a repeated setting scene adds
        // its track and horse under the same setting object.
        GameObject worldObj = GameObject.Find ("World");
        if (worldObj == null) {
            worldObj = new GameObject();
            worldObj.name = "World";   
        }
        Transform settingTransform = worldObj.transform.FindChild("setting");
        if (settingTransform != null) {
            this.world = settingTransform.gameObject;
        } else {
            this.world = new GameObject();
            this.world.name = "setting";
            this.world.transform.parent = worldObj.transform;
        }

        GameObject track = (GameObject)Instantiate(Resources.Load("prefabs/tracks/choukyoStraight"));
        track.transform.parent = this.world.transform;
        // The track sits at the setting object's origin with no rotation and unit scale.
        track.transform.localPosition = new Vector3(0, 0f, 0f);
        track.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        track.transform.localScale = new Vector3(1f, 1f, 1f);
        UtilityFunction.setlayer(track, 8);

        // The Sky component lives on this scene object, but the sky model it creates is moved
        // under setting so OnDestroy removes it with the rest.
        Sky s = gameObject.AddComponent<Sky>();
        s.setupWeather(0, false);
        GameObject skyobj = s.sky;
        skyobj.transform.parent = this.world.transform;
        skyobj.transform.eulerAngles = new Vector3(0f, 180f, 0f);

        LightmapSupport.changeLightmap ("Cyoukyoujyou", 4);

        HorseBase.STATUS status = new HorseBase.STATUS();
        // The horse is made from a fresh STATUS and parented under setting, then placed at (240,
        // 0, 150) and turned -70 degrees about y.
        HorseBase horseBase = HorseBase.createHorse(status, this.world.transform, "HorseBase", "horseJockeyHi");
        this.horseScript = horseBase;
        this.horseObj = horseBase.gameObject;
        this.horseObj.transform.localPosition = new Vector3(240, 0f, 150f);
        this.horseObj.transform.eulerAngles = new Vector3(0f, -70f, 0f);
        this.horseObj.transform.localScale = new Vector3 (1f, 1f, 1f);
        UtilityFunction.setlayer(this.horseObj, 8);
        string[] animationList = new string[] {"horseJockeyGatein"};
        // Only the gate-in clip is registered, and it loops so the preview horse keeps moving.
        horseBase.Anime.setAnimationEvent(animationList, "animations/horse/horseJockey/");
        horseBase.Anime.playAnimationNow("horseJockeyGatein", 0, WrapMode.Loop);
        horseBase.loadingHideFlag = false;

        // These calls read the public fields as they stand at this point, before the fixed values
        // assigned at the end of Awake.
        horseBase.setMaterialRaceHiMenkoWithShadowRoll (this.MenkoColor, this.ShadowRollColor);
        horseBase.setMaterialRaceHiMenkoWithShadowRoll2 (this.MenkoColor, this.ShadowRollColor);
        horseBase.setMaterialRaceHiBodyWithBandage (this.BodyColor, this.BandageColor, this.MenkoColor);
        horseBase.setMaterialRaceHiBodyWithBandage2 (this.BodyColor, this.BandageColor, this.MenkoColor);
        horseBase.setMaterialRaceHiDressDesignWithDressPattern (this.DressDesign, this.DressPatternColor);
        horseBase.setMaterialRaceHiHelmetWithDressColor (4, this.DressColor);

        horseBase.setMaterialRaceHiMark(
                   this.whiteSpotHead,
                   this.whiteSpotFrontRight,
                   this.whiteSpotFrontLeft,
                   this.whiteSpotBackRight,
                   this.whiteSpotBackLeft);

        horseBase.setMaterialRaceHiMark2(
                   this.whiteSpotHead,
                   this.whiteSpotFrontRight,
                   this.whiteSpotFrontLeft,
                   this.whiteSpotBackRight,
                   this.whiteSpotBackLeft);

        // Default layer, kept when sceneChangeArg does not parse as a number.
        string layerSetting = "layerSetting/layerSettingFarmName";
        try {
            // "1" opens the dress layer, "2" the harness layer, any other number the farm name
            // layer; a null or non-numeric value throws, is logged, and leaves the farm name
            // default.
            int changeId = int.Parse(webView.sceneChangeArg);
            switch (changeId) {
                case 1:
                    layerSetting = "layerSetting/layerSettingChangeDress";
                    break;
                case 2:
                    layerSetting = "layerSetting/layerSettingChangeHarness";
                    break;
                default:
                    layerSetting = "layerSetting/layerSettingFarmName";
                    break;
            }
        } catch (System.Exception e) {
            UtilityFunction.debugLog(e.ToString());
        }
        pushLayer (layerSetting, true, 0.0f);

        // These assignments come after the materials were applied, so they do not change the horse
        // built above; they only reach code that reads the fields later.
        this.BodyColor = 3;
        this.whiteSpotHead = 2;
        this.whiteSpotFrontRight = 1;
        this.whiteSpotFrontLeft = 0;
        this.whiteSpotBackRight = 0;
        this.whiteSpotBackLeft = 2;

        ResolutionSupport.Instance ().tabletSupport = true;
    }

    void Start () {
    }

    void OnDestroy () {
        // Destroying setting also destroys the track, sky model and horse parented under it.
        Destroy(this.world);
        this.world = null;
    }
}
