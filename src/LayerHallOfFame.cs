/*
 * Builds a hall-of-fame screen for one horse. Start requests the horse's record over HTTP, spawns
 * a stand and an animated horse, aims the orbiting SuperCamera at the stand, and wires the back
 * button and zoom slider. When the response arrives, recieveHorseData fills the labels and
 * sprites, applies coat textures and adds one list row per past race. Each frame Update slowly
 * orbits the camera and lets a drag on the horse turn the orbit. A drag on the info panel scrolls
 * it with decaying inertia between two limits, and the slider drives the zoom. A coroutine
 * cross-fades to a new random clip every five seconds.
 */
using UnityEngine;
using System.Collections;

public class LayerHallOfFame : MonoBehaviour
{
    GameObject horse;
    GameObject cameraObj;
    Camera cameraScp;
    bool isDown = false;
    /// <summary>
    /// Drag state shared across frames: downX and downY are the press positions, lastRot is the
    /// orbit angle at press time, lastY is the scroll offset a drag starts from, and position is
    /// the resting offset that inertia moves; position starts equal to sclStartPoint, so the panel
    /// opens at its lower limit.
    /// </summary>
    float downX = 0f, downY = 0f, diffX = 242f, lastRot = 0f, diffY = 242f, position = 314f, lastY = 0f;
    GameObject scrollable;
    /// <summary>
    /// Subtracted from the clipping collider's height to give the highest scroll offset that Update
    /// allows.
    /// </summary>
    public float scrollLimit = 100;
    /// <summary>
    /// Lowest scroll offset; Update snaps the panel back here whenever it goes below.
    /// </summary>
    private float sclStartPoint = 314f;
    Camera camera2D;
    private bool scrollDown = false;
    /// <summary>
    /// Scroll momentum: difference is the mouse y change over the last dragged frame, copied into
    /// inertia on release and then decayed by Update.
    /// </summary>
    private float inertia = 0f, difference = 0f, lastPoint = 0f;
    /// <summary>
    /// The "horseInfo" panel: its collider is the GUI raycast target that starts scrolling, and its
    /// height sets the upper scroll limit.
    /// </summary>
    private GameObject clipping;
    public string currentAnimationName = string.Empty;
    private string[] animationFileNames;
    /// <summary>
    /// Index of the current clip; because it starts at 0, the first random pick is never the first
    /// clip in the list.
    /// </summary>
    public int lastAnimationIndex = 0;
    private UISlider uiSlider;
    private SuperCamera superCamera;

    // Use this for initialization
    void Start()
    {
        // Starts the HTTP request for this horse; labels, textures and race rows are filled in
        // later by recieveHorseData, which uses the horse field assigned below.
        retrieveHorseData();

        camera2D = GameObject.Find("Camera(GUI)").gameObject.GetComponent<Camera>();

        cameraObj = GameObject.Find("Camera(3D)");
        cameraScp = cameraObj.GetComponent<Camera>();
        cameraScp.fieldOfView = 63f;

        gameObject.transform.position = Vector3.zero;

        var hallOfFameStand = (GameObject)Instantiate(Resources.Load("prefabs/hallOfFame/hallOfFameStand"));
        hallOfFameStand.name = "hallOfFameStand";
        hallOfFameStand.transform.parent = GameObject.Find("World").transform;
        hallOfFameStand.transform.position = Vector3.zero;
        hallOfFameStand.transform.localScale = Vector3.one;

        horse = (GameObject)Instantiate(Resources.Load("prefabs/horses/horseBody"));
        horse.name = "horse";
        horse.transform.parent = GameObject.Find("World").transform;
        // Places the horse at the stand's cameraFocus point, raised by 0.1 and moved by 0.2 on z.
        horse.transform.position = new Vector3(hallOfFameStand.transform.FindChild("cameraFocus").transform.position.x,
                                               hallOfFameStand.transform.FindChild("cameraFocus").transform.position.y + 0.1f,
                                               hallOfFameStand.transform.FindChild("cameraFocus").transform.position.z + 0.2f);
        horse.transform.localScale = Vector3.one;

        var path = "animations/horse/horseBody/";
        animationFileNames = new string[]
        {
            "horseBodyStandby",
            "horseBodyKubiNobasi",
            "horseBodyKubiSukosi",
            "horseBodyTailHappy",
            "horseBodyTailWhip",
            "horseBodyMigiAsiAge",
            "horseBodyKusa",
            "horseBodyHidariMuki",
            "horseBodyKubiBuruburu"
        };

        horse.AddComponent<AnimationHandler>();
        // Auto-play is turned off and the clip named "Take 001" is removed, so only the clips
        // added below play, under the control of animationTimer.
        horse.gameObject.animation.playAutomatically=false;
        horse.gameObject.animation.RemoveClip("Take 001");

        // Each clip is registered under its file name, which is the name playNext passes to
        // CrossFade; the event is added with DontRequireReceiver, so no error is raised when
        // nothing handles it. A missing resource makes Resources.Load return null, and the
        // AddEvent call then throws.
        for(int i = 0; i < animationFileNames.Length; i++)
        {
            var anim = (AnimationClip)Resources.Load(path + animationFileNames[i]);
            var animEvent = new AnimationEvent();
            animEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
            anim.AddEvent(animEvent);
            horse.gameObject.animation.AddClip(anim, animationFileNames[i]);
        }
        StartCoroutine("animationTimer");

        // Update's 3D raycast must hit this collider, through the object name "horse", to start an
        // orbit drag.
        var collision = horse.AddComponent<BoxCollider>();
        collision.center = new Vector3(0, 0.8f, 0);
        collision.size = new Vector3(4, 2f, 4f);

        // The camera orbits the stand's cameraFocus; the lookOffset and zoom values set here are
        // replaced on every frame by Update from the slider value.
        superCamera = cameraObj.GetComponent<SuperCamera>();
        superCamera.lookOffset = new Vector3(0, -0.7f, 0);
        superCamera.targetObject = hallOfFameStand.transform.FindChild("cameraFocus");
        superCamera.stickToObject = true;
        superCamera.strictMode = true;

        superCamera.lookOffset = new Vector3(0, -0.66f, 0);
        superCamera.stickyHeight = 3.35f;
        superCamera.stickyDistance = 20;

        superCamera.gameObject.transform.localPosition = new Vector3(0, 5.57f, 0);
        superCamera.zoom = 25;

        var horseInfo = (GameObject)Instantiate(Resources.Load("prefabs/hallOfFame/hallOfFameHorseInfo"));
        horseInfo.name = "hallOfFameHorseInfo";
        horseInfo.transform.parent = gameObject.transform;
        horseInfo.transform.localScale = Vector3.one;

        GameObject zoomSlider = GameObject.Find("zoomSlider");
        zoomSlider.transform.localScale = Vector3.one;

        uiSlider = zoomSlider.transform.FindChild("Slider").GetComponent<UISlider>();
        // Starting at 1, which Update turns into zoom 16 and a look offset y of -0.06.
        uiSlider.sliderValue = 1;

        UIButtonMessage uiButtonMessage = GameObject.Find("Button (back)").GetComponent<UIButtonMessage>();
        // The back button calls exitSceneHandler on this object by name.
        uiButtonMessage.target = this.gameObject;
        uiButtonMessage.functionName = "exitSceneHandler";

        clipping = GameObject.Find("horseInfo");
        scrollable = GameObject.Find("scrollable");

        // Gives the info panel a collider so the GUI camera raycast in Update can hit it;
        // buildRaceHistory repeats this after rows are added.
        NGUITools.AddWidgetCollider(clipping);
    }

    // Update is called once per frame
    void Update()
    {
        // Any HorseBase component that appears on the horse is destroyed on the next frame.
        if(horse.GetComponent<HorseBase>() != null)
        {
            GameObject.Destroy(horse.GetComponent<HorseBase>());
        }
        
        // Without these references nothing below can run, so the whole frame is skipped, including
        // orbit and zoom.
        if(clipping == null)
        {
            Debug.Log("null clipping");
            return;
        }
        
        if(scrollable == null)
        {
            Debug.Log("null scrollable");
            return;
        }

        if(cameraScp == null)
        {
            Debug.Log("Null cameraScript");
            return;
        }

        // Constant idle orbit of 0.5 per frame; while the horse is being dragged, the assignment
        // below overrides it.
        superCamera.stickyOrbit += 0.5f;

        // One press is tested against both cameras, the GUI camera for the info panel and the 3D
        // camera for the horse, so both drags can start from the same click.
        if(Input.GetMouseButtonDown(0))
        {
            Ray camera2Dray = camera2D.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(camera2Dray.origin, camera2Dray.direction * 10f, Color.red);

            RaycastHit camera2Dhit;
            if(Physics.Raycast(camera2Dray, out camera2Dhit))
            {
                if(camera2Dhit.collider.gameObject.name.Equals("horseInfo"))
                {
                    // Clearing momentum makes a fling that is still moving stop as soon as the
                    // panel is grabbed.
                    scrollDown = true;
                    inertia = 0f;
                    difference = 0f;
                    downY = Input.mousePosition.y;
                    lastPoint = Input.mousePosition.y;
                }
            }

            Ray camera3Dray = cameraScp.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(camera3Dray.origin, camera3Dray.direction * 10f, Color.yellow);

            RaycastHit camera3Dhit;
            if(Physics.Raycast(camera3Dray, out camera3Dhit))
            {
                if(camera3Dhit.collider.gameObject.name.Equals("horse"))
                {
                    isDown = true;
                    downX = Input.mousePosition.x;
                    lastRot = superCamera.stickyOrbit;
                }
            }
        }
        // On release, the last frame's delta becomes inertia and the current offset becomes the
        // resting position that inertia moves from.
        if(Input.GetMouseButtonUp(0))
        {
            isDown = false;
            lastRot = horse.transform.eulerAngles.y;
            if(scrollDown)
            {
                inertia = difference;
                position = scrollable.transform.localPosition.y;
                scrollDown = false;
                lastY = scrollable.transform.localPosition.y;
            }
        }

        if(isDown == true)
        {
            // Dragging 50 pixels to the left gives diffX 50 and an orbit of lastRot - 50, so the
            // view turns with the pointer.
            diffX = downX - Input.mousePosition.x;
            superCamera.stickyOrbit = lastRot - diffX;
        }

        if(scrollDown == true)
        {
            // The offset is lastY + (mouse y - downY), so the panel follows the pointer; with
            // lastY 314 and a 40-pixel upward drag it becomes 354.
            diffY = downY - Input.mousePosition.y;
            scrollable.transform.localPosition = new Vector3(horse.transform.localPosition.x, lastY - diffY, horse.transform.localPosition.z);
            difference = Input.mousePosition.y - lastPoint;
            lastPoint = Input.mousePosition.y;
        }
        // Momentum step: with inertia 10 the offset rises by 10, then 9, then 8.1 and so on, about
        // 100 in all before it settles.
        if(scrollDown == false)
        {
            position += inertia;
            lastY = position;
            inertia *= .9f;

            scrollable.transform.localPosition = new Vector3(horse.transform.localPosition.x, position, horse.transform.localPosition.z);

        }

        // Lower clamp at sclStartPoint; diffY and lastY are reset so the next drag starts from the
        // limit.
        if(scrollable.transform.localPosition.y < sclStartPoint)
        {
            scrollable.transform.localPosition = new Vector3(horse.transform.position.x, sclStartPoint, horse.transform.position.z);
            diffY = 0f;
            lastY = sclStartPoint;
        }
        // Upper clamp at the collider height minus scrollLimit; with a height of 600 and the
        // default limit of 100, the panel stops at 500.
        if(scrollable.transform.localPosition.y > clipping.GetComponent<BoxCollider>().size.y - scrollLimit)
        {
            lastY = diffY = clipping.GetComponent<BoxCollider>().size.y - scrollLimit;
            scrollable.transform.localPosition = new Vector3(horse.transform.position.x, lastY, horse.transform.position.z);
        }

        var zoomValue = uiSlider.sliderValue;

        // Slider 0 gives zoom 28 and look offset y -0.66; slider 1 gives zoom 16 and -0.06.
        superCamera.zoom = 28f - zoomValue * 12f;
        superCamera.lookOffset = new Vector3(superCamera.lookOffset.x, -0.66f + zoomValue * 0.6f, superCamera.lookOffset.z);
    }

    void OnDestroy()
    {
        // Releases the camera from the stand, removes BloomEffect from the 3D camera and destroys
        // the stand and horse, found by the names Start gave them.
        superCamera.stickToObject = false;

        Destroy(cameraObj.GetComponent<BloomEffect>());
        Destroy(GameObject.Find("hallOfFameStand"));
        Destroy(GameObject.Find("horse"));
    }

    void playNext()
    {
        // Draws random indices until one differs from the previous clip, cross-fades to that clip
        // over two seconds and records it as the last one.
        var rand = Random.Range(0, animationFileNames.Length);

        while(rand == lastAnimationIndex)
        {
            rand = Random.Range(0, animationFileNames.Length);
        }

        currentAnimationName = animationFileNames[(int)Mathf.Floor(rand)];
        horse.gameObject.animation.CrossFade(currentAnimationName, 2);
        lastAnimationIndex = rand;
    }

    /// <summary>
    /// Each run plays a clip, waits five seconds and starts a new copy of itself by name, so the
    /// cycle continues until this component is destroyed or the coroutine is stopped by name.
    /// </summary>
    IEnumerator animationTimer()
    {
        playNext();
        yield return new WaitForSeconds(5);
        StartCoroutine("animationTimer");
    }

    void assignTextures(GameObject horse, int bodyColour, int headMark, int legFR, int legFL, int legBR, int legBL)
    {
        // Applies body colour and head and leg markings through the HorseBase returned by
        // HorseBase.setHorse; in any scene other than SceneMain it does nothing.
        if(Application.loadedLevelName == "SceneMain")
        {
            var status = new HorseBase.STATUS();
            var horseBase = HorseBase.setHorse(status, horse, "HorseBase");

            //Dummy data to take care of horses who are missing the new texture data
            if(bodyColour == 0)
            {
                // With Random.value 0.5 this gives body colour floor(1 + 4) = 5 and each leg mark
                // floor(1.5) = 1; headMark keeps the value passed in.
                bodyColour = (int)Mathf.Floor(1f + Random.value * 8f);
                legFR = (int)Mathf.Floor(Random.value * 3f);
                legFL = (int)Mathf.Floor(Random.value * 3f);
                legBR = (int)Mathf.Floor(Random.value * 3f);
                legBL = (int)Mathf.Floor(Random.value * 3f);

                Debug.Log(horse.name + " DUMMY DATA: " + bodyColour + ", " + headMark + ", " + legFR + ", " + legFL + ", " + legBR + ", " + legBL);
            }

            horseBase.setMaterialNakedBody(bodyColour);
            horseBase.setMaterialNakedMark(headMark, legFR, legFL, legBR, legBL);
        }
    }

    /// <summary>
    /// Clones the template row "GameObject (listItem)" once per race under the same parent, placing
    /// row i 30·i units below the template, fills its labels from that race's hashtable, then
    /// destroys the template. A null array leaves the template in place, and an empty one only
    /// removes it.
    /// </summary>
    void buildRaceHistory(System.Collections.Hashtable[] raceData)
    {
        if(raceData == null)
        {
            return;
        }
        var listItem = GameObject.Find("GameObject (listItem)");

        for(int i = 0; i < raceData.Length; i++)
        {
            var item = (GameObject)Instantiate(listItem);
            item.transform.parent = listItem.transform.parent;
            item.transform.localPosition = new Vector3(listItem.transform.localPosition.x, listItem.transform.localPosition.y - i * 30f, listItem.transform.localPosition.z);
            item.transform.localScale = listItem.transform.localScale;

            // Ground "1" selects one localized word and any other value selects the other; rank
            // "1" is tinted red with an NGUI colour tag, and every other rank is black.
            string groundType = ((string)raceData[i]["ground"] == "1") ? Localiz.str[363] : Localiz.str[364];
            string rankColour = ((string)raceData[i]["rank"] == "1") ? "[FF0000]" : "[000000]";

            item.transform.FindChild("Label (age)").GetComponent<UILabel>().text = (string)raceData[i]["age"];
            item.transform.FindChild("Label (month)").GetComponent<UILabel>().text = (string)raceData[i]["date"];
            item.transform.FindChild("Label (race)").GetComponent<UILabel>().text = (string)raceData[i]["name"];
            item.transform.FindChild("Label (rank)").GetComponent<UILabel>().text = rankColour + (string)raceData[i]["rank"] + Localiz.str[365];
            item.transform.FindChild("Label (type)").GetComponent<UILabel>().text = groundType + (string)raceData[i]["distance"];
            item.transform.FindChild("Label (jockey)").GetComponent<UILabel>().text = (string)raceData[i]["jockey_name"];
        }

        // The template is removed and the widget collider is added to the panel again after the
        // rows change, because Update reads its height for the upper scroll limit.
        Destroy(listItem);
        clipping = GameObject.Find("horseInfo");
        scrollable = GameObject.Find("scrollable");

        NGUITools.AddWidgetCollider(clipping);
    }

    void recieveHorseData(HttpConnectionScriptBase script)
    {
        // A direct cast throws on a script of another type, so d is null only when script itself
        // is null.
        var d = (HttpConnectionScriptHallOfFame)script;

        if(d == null)
        {
            Debug.LogWarning("Data was null");
            return;
        }

        // Fills the screen from the response; every numeric field goes through int.Parse, so a
        // missing key or a non-numeric value throws and leaves the rest of the screen unfilled.
        GameObject.Find("Label (horse_name)").GetComponent<UILabel>().text = (string)d.horseData["name"];

        var sex = getSexString((string)d.horseData["sex"]);
        var hairColour = (string)d.horseData["hair_colour"];
        var recept_money = intToJPNMoneyString(int.Parse((string)d.horseData["reception_money"]));
        var all_money = intToJPNMoneyString(int.Parse((string)d.horseData["all_money"]));

        GameObject.Find("Label (genderAndColour)").GetComponent<UILabel>().text = sex + " " + hairColour;
        GameObject.Find("Label (jockey)").GetComponent<UILabel>().text = Localiz.str[368] + d.jockeyName;
        GameObject.Find("Label (wins)").GetComponent<UILabel>().text = Localiz.str[369] + " " + (string)d.horseData["race_count"] + " " + Localiz.str[370] + " " + (string)d.horseData["race_win_count"] + " " + Localiz.str[371];
        GameObject.Find("Label (earnings)").GetComponent<UILabel>().text = Localiz.str[372] + " " + recept_money;
        GameObject.Find("Label (winnings)").GetComponent<UILabel>().text = Localiz.str[373] + " " + all_money;

        // The record arrives as a bracketed, comma-separated list of at least 16 numbers, read as
        // four groups of four; "[1,0,12,3,...]" shows as "01 00 12 03" on the first line.
        string raceHistoryLRTD = (string)d.horseData["race_history_lr_td"];
        raceHistoryLRTD = raceHistoryLRTD.Replace("[",string.Empty);
        raceHistoryLRTD = raceHistoryLRTD.Replace("]",string.Empty);

        string[] raceHistoryLRTDarr = raceHistoryLRTD.Split(new char[]{','});

        GameObject.Find("Label (rightGrass)").GetComponent<UILabel>().text = Localiz.str[374] + " " + singleToDouble(raceHistoryLRTDarr[0]) + " " + singleToDouble(raceHistoryLRTDarr[1]) + " " + singleToDouble(raceHistoryLRTDarr[2]) + " " + singleToDouble(raceHistoryLRTDarr[3]);
        GameObject.Find("Label (leftGrass)").GetComponent<UILabel>().text = Localiz.str[375] + " " + singleToDouble(raceHistoryLRTDarr[4]) + " " + singleToDouble(raceHistoryLRTDarr[5]) + " " + singleToDouble(raceHistoryLRTDarr[6]) + " " + singleToDouble(raceHistoryLRTDarr[7]);
        GameObject.Find("Label (rightDirt)").GetComponent<UILabel>().text = Localiz.str[376] + " " + singleToDouble(raceHistoryLRTDarr[8]) + " " + singleToDouble(raceHistoryLRTDarr[9]) + " " + singleToDouble(raceHistoryLRTDarr[10]) + " " + singleToDouble(raceHistoryLRTDarr[11]);
        GameObject.Find("Label (leftDirt)").GetComponent<UILabel>().text = Localiz.str[377] + " " + singleToDouble(raceHistoryLRTDarr[12]) + " " + singleToDouble(raceHistoryLRTDarr[13]) + " " + singleToDouble(raceHistoryLRTDarr[14]) + " " + singleToDouble(raceHistoryLRTDarr[15]);

        GameObject.Find("Label (distance)").GetComponent<UILabel>().text = (string)d.horseData["distance"];
        GameObject.Find("Label (growth)").GetComponent<UILabel>().text = (string)d.horseData["growth"];
        GameObject.Find("Label (aptitude)").GetComponent<UILabel>().text = (string)d.horseData["aptitude"];
        GameObject.Find("Label (style)").GetComponent<UILabel>().text = (string)d.horseData["running_style"];

        updateRank(GameObject.Find("Sprite (speedRank)").GetComponent<UISprite>(), int.Parse((string)d.horseData["speed"]));
        updateRank(GameObject.Find("Sprite (staminaRank)").GetComponent<UISprite>(), int.Parse((string)d.horseData["stamina"]));
        updateRank(GameObject.Find("Sprite (accelerationRank)").GetComponent<UISprite>(), int.Parse((string)d.horseData["accelerate"]));
        updateRank(GameObject.Find("Sprite (natureRank)").GetComponent<UISprite>(), int.Parse((string)d.horseData["temperament"]));
        updateRank(GameObject.Find("Sprite (temperamentRank)").GetComponent<UISprite>(), int.Parse((string)d.horseData["spirit"]));
        updateRank(GameObject.Find("Sprite (gateRank)").GetComponent<UISprite>(), int.Parse((string)d.horseData["gate"]));

        updateMark(GameObject.Find("Sprite (tight-cornering)").GetComponent<UISprite>(), int.Parse((string)d.horseData["small_turning_circle"]));
        updateMark(GameObject.Find("Sprite (clockwise-run)").GetComponent<UISprite>(), int.Parse((string)d.horseData["clockwise"]));
        updateMark(GameObject.Find("Sprite (anti-clockwise-run)").GetComponent<UISprite>(), int.Parse((string)d.horseData["anti_clockwise"]));
        updateMark(GameObject.Find("Sprite (bad-ground)").GetComponent<UISprite>(), int.Parse((string)d.horseData["bad_track"]));
        updateMark(GameObject.Find("Sprite (slope)").GetComponent<UISprite>(), int.Parse((string)d.horseData["slope"]));

        // hair_color is the numeric coat index used for textures, a different key from the
        // hair_colour text shown in the label above.
        var hair_color = int.Parse((string)d.horseData["hair_color"]);
        var head_whitespot = int.Parse((string)d.horseData["head_whitespot"]);
        var leg_whitespot_fl = int.Parse((string)d.horseData["leg_whitespot_fl"]);
        var leg_whitespot_fr = int.Parse((string)d.horseData["leg_whitespot_fr"]);
        var leg_whitespot_bl = int.Parse((string)d.horseData["leg_whitespot_bl"]);
        var leg_whitespot_br = int.Parse((string)d.horseData["leg_whitespot_br"]);

        // Leg values are passed in the front-right, front-left, back-right, back-left order that
        // assignTextures takes.
        assignTextures(horse, hair_color, head_whitespot, leg_whitespot_fr, leg_whitespot_fl, leg_whitespot_br, leg_whitespot_bl);

        buildRaceHistory(d.raceListData);
    }

    void retrieveHorseData()
    {
        // Reads horse_id from the JSON scene-change argument, sends it as the request body and
        // registers recieveHorseData as the response callback.
        var script = new HttpConnectionScriptHallOfFame();
        var args = new JSONObject(DataManager.Instance.webView.sceneChangeArg);
        var json = GachaJSON.getByJsonToJSONObject(args, "horse_id");
        script.initSendData(json.ToString());

        var callback = new HttpConnection.CallBack(recieveHorseData);
        LayerConnection.ConnectionStart(script, callback);
    }

    string intToJPNMoneyString(int money)
    {
        string result = string.Empty;
        // Shows at most the two highest non-zero parts followed by "G". For 1234567: billions 12,
        // millions 34567/100 = 345, thousands 67·10 = 670, giving "12B 345M G". For 12345 the
        // result is "123M 450K G", and 0 gives "0G".
        int billions = money / 100000, millions = (money % 100000) / 100, thousands = (money % 100) * 10;
        
        if(billions > 0)
        {
            result += billions + "B ";
            if(millions > 0)
            {
                result += millions + "M ";
            }

        }
        else if(millions > 0)
        {
            result += millions + "M ";
            if(thousands > 0)
            {
                result += thousands + "K ";
            }
        }
        else if(thousands > 0)
        {
            result += thousands + "K ";
        }
        else
        {
            result += "0";
        }

        result += "G";

        return result;
    }

    string singleToDouble(string d)
    {
        // Values below 10 get a leading zero, so "5" gives "05", while "12" is returned as the
        // original text; float.Parse throws on non-numeric input.
        var single = float.Parse(d);
        if(single < 10f)
        {
            return "0" + single.ToString();
        }
        else
        {
            return d;
        }

    }

    string getRankTexture(int textureInt)
    {
        // The tens digit picks the letter (0 P, 10 D, 20 C, 30 B, 40 A, 50 S) and the ones digit
        // the grade within it, so 41 gives FarmStatusRankAPlus; any unlisted code returns null.
        switch(textureInt)
        {
        case 40:
            return "FarmStatusRankA";
        case 41:
            return "FarmStatusRankAPlus";
        case 42:
            return "FarmStatusRankAA";
        case 50:
            return "FarmStatusRankS";
        case 51:
            return "FarmStatusRankSPlus";
        case 52:
            return "FarmStatusRankSS";
        case 30:
            return "FarmStatusRankB";
        case 31:
            return "FarmStatusRankBPlus";
        case 20:
            return "FarmStatusRankC";
        case 21:
            return "FarmStatusRankCPlus";
        case 10:
            return "FarmStatusRankD";
        case 11:
            return "FarmStatusRankDPlus";
        case 0:
            return "FarmStatusRankP";
        }

        return null;
    }

    void getRankMarkIconTexture(int textureInt)
    {
    }

    void updateRank(UISprite uiSprite, int rank)
    {
        var spriteName = getRankTexture(rank);

        // A null name from an unknown code leaves the sprite as it was; otherwise the sprite is
        // changed and resized to its source pixels.
        if(spriteName != null)
        {
            uiSprite.spriteName = spriteName;
            uiSprite.MakePixelPerfect();
        }
    }

    void updateMark(UISprite uiSprite, int mark)
    {
        var spriteName = string.Empty;

        // Buckets the value: above 8 is Good, 6 to 8 is OK, 4 or 5 is Triangle, and 3 or below is
        // X; for example, 7 shows FarmStatusRankOK.
        if(mark > 8)
        {
            spriteName = "FarmStatusRankGood";
        }
        else if(mark > 5)
        {
            spriteName = "FarmStatusRankOK";
        }
        else if(mark > 3)
        {
            spriteName = "FarmStatusRankTriangle";
        }
        else
        {
            spriteName = "FarmStatusRankX";
        }

        if(spriteName != null)
        {
            uiSprite.spriteName = spriteName;
            uiSprite.MakePixelPerfect();
        }
    }

    void exitSceneHandler()
    {
        // Called by the back button; outside SceneMain it does nothing.
        if (Application.loadedLevelName == "SceneMain") {
            SceneManager.Instance.changeScenePopWithEnable (true, true);
        }
    }

    string getSexString(string sex)
    {
        // Codes "1" and "2" each select their own localized string; "0" and any other value fall
        // back to the same default string.
        var result = Localiz.str[367];

        if(sex == "0")
        {
            result = Localiz.str[367];
        }
        else if(sex == "1")
        {
            result = Localiz.str[366];
        }
        else if(sex == "2")
        {
            result = Localiz.str[777];
        }

        return result;
    }
}
