/*
 * Plays a merge animation in which dummy horses slide one after another into a single real horse,
 * then fades out and returns to the previous scene. Awake builds the horses from the scene-change
 * JSON in SceneMain, or from eleven defaults elsewhere. Start fills the per-phase camera table and
 * hooks the camera events. Update drives one phase at a time: each time tweenX reports ended, it
 * advances phase, recolours the glow and starts a new pair of tweens, which Update then applies to
 * the incoming horse each frame. Reaching phase == horseAmount starts the fade-out that leads to
 * endScene.
 */
using UnityEngine;
using System.Collections;

public class GachaMerge : LayerBase
{
	/// <summary>
	/// With this many horses or fewer, playExceptional's fixed close-up and slow linear tween
	/// replace playNormal's per-phase camera table; for example, 2 horses give one exceptional
	/// merge.
	/// </summary>
	private const int PLAN_B_CAMERA_LIMIT = 2;

	private FadeEffect fade;
	private GachaParticleEffect particle;
	private GachaHorses horses;
	private GachaCamera _camera;
	private GachaTween tweenX;
	private GachaTween tweenZ;
	private BloomEffect bloom;
	
	/// <summary>
	/// Lets the first overlap flash fire even while the opening fade-in is still playing; later
	/// flashes wait for any fade to finish.
	/// </summary>
	private bool isFirstMerge = true;
	
	/// <summary>
	/// One-shot guard, so the opening fade-in and the direct-skip check run only on the first frame
	/// after loading finishes.
	/// </summary>
	private bool loadEnded;

	/// <summary>
	/// Index of the horse currently sliding in. It is 0 before the first merge, is incremented
	/// before each playNormal or playExceptional, and equals horseAmount when the scene ends.
	/// </summary>
	private int phase;
	private bool sceneEnded;
	private bool sceneBegan;

	/// <summary>
	/// Keyed as "p" + phase + "x", "y", "z" and "zoom" for phases 1 to 11. A missing key reads as
	/// null, which is what gates the camera move in playNormal and playExceptional.
	/// </summary>
	private System.Collections.Hashtable camPosData = new System.Collections.Hashtable();
	
	/// <summary>
	/// Set only in SceneMain; updateGlowChild reads horse_rank from its first entry.
	/// </summary>
	private JSONObject statusJson;
	
	private SoundManager.BGM previousBGM;

	/// <summary>
	/// Start position (x, z) of each incoming horse, indexed by phase. Row 0 is never read, because
	/// phase is at least 1 when playNormal runs.
	/// </summary>
	private float[,] moves = {{0, 0},
							  {-2.8f, 4},
							  {2, 7},
							  {6, -5},
							  {8.5f, 4},
							  {-7.2f, -1},
							  {-6, -6},
							  {-11, -7},
							  {-6, -6},
							  {-1.1f, -14},
							  {6, -10},
							  {12, -10}};

	private int horseAmount = 2;

	private void Awake ()
	{
		fade = gameObject.AddComponent<FadeEffect>();
		particle = gameObject.AddComponent<GachaParticleEffect>();
		horses = gameObject.AddComponent<GachaHorses>();

		tweenX = gameObject.AddComponent<GachaTween>();
		tweenZ = gameObject.AddComponent<GachaTween>();

		particle.type = 1;
		
		// In SceneMain the horse count follows the "status" list. Only entry 0 becomes a real
		// horse with its coat and white-spot values; the rest are dummies parked at (10, 10, 0)
		// with hidden bodies until their phase comes.
		if(Application.loadedLevelName == "SceneMain"){
			JSONObject json = new JSONObject(DataManager.Instance.webView.sceneChangeArg);
			
			statusJson = GachaJSON.getByJsonToJSONObject(json, "status");
			int statusCount = statusJson.list.Count;
			horses.horses = new GameObject[statusCount];
			
			int index = 0;
			foreach(JSONObject myJson in statusJson.list){
				if(index == 0){
					int mHairColor = GachaJSON.getByJsonToInteger(myJson, "hair_color");
					int mHeadWhitespot = GachaJSON.getByJsonToInteger(myJson, "head_whitespot");
					int mLegFl = GachaJSON.getByJsonToInteger(myJson, "leg_whitespot_fl");
					int mLegFr = GachaJSON.getByJsonToInteger(myJson, "leg_whitespot_fr");
					int mLegBl = GachaJSON.getByJsonToInteger(myJson, "leg_whitespot_bl");
					int mLegBr = GachaJSON.getByJsonToInteger(myJson, "leg_whitespot_br");
					
					horses.horses[index] = horses.createHorse(index + 2, mHairColor, mHeadWhitespot, mLegFr, mLegFl, mLegBr, mLegBl);
				}else{
					horses.horses[index] = horses.createDummyHorse(index + 2);
					horses.horses[index].transform.position = new Vector3(10, 10, 0);
					horses.activateHorseBody(horses.horses[index], false);
				}
				index ++;
			}
		}else{
			// Outside SceneMain, eleven horses are built: one real horse with every appearance
			// value 0 and ten dummies, giving ten merges.
			horses.horses = new GameObject[11];

			for(int i = 0; i < horses.horses.Length; i ++){
				if(i == 0){
					horses.horses[i] = horses.createHorse(i + 2, 0, 0, 0, 0, 0, 0);
				}else{
					horses.horses[i] = horses.createDummyHorse(i + 2);
					horses.horses[i].transform.position = new Vector3(10, 10, 0);
					horses.activateHorseBody(horses.horses[i], false);
				}
			}
		}

		Sky sky = gameObject.AddComponent<Sky>();
		sky.setupWeather(0, false);
		sky.sky.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		sky.sky.transform.localPosition = new Vector3(0, -10, 0);

		gameObject.AddComponent<ConveyorGrass>().convey = true;

		// The current BGM is remembered before stopping so that endScene can resume it.
		previousBGM = SoundManager.getNowBgm();
		SoundManager.stopBgm(0.0f);
	}

	private void Start ()
	{
		particle.position = new Vector3(0, 1, 1);
		
		horses.positions = new float[,]{{0, 0.8f},
										{20, 20},
									    {20, 20},
									    {20, 20},
									    {20, 20},
									    {20, 20},
									    {20, 20},
									    {20, 20},
									    {20, 20},
									    {20, 20},
									    {20, 20},
										{20, 20}};
										
		// Special dimesions table
		camPosData["p1x"] = 4f; camPosData["p1y"] = 12f; camPosData["p1z"] = 9f; camPosData["p1zoom"] = 20f;
		camPosData["p2x"] = 4f; camPosData["p2y"] = 4f; camPosData["p2z"] = 9f; camPosData["p2zoom"] = 40f;
		camPosData["p3x"] = 14f; camPosData["p3y"] = 40f; camPosData["p3z"] = 50f; camPosData["p3zoom"] = 17f;
		camPosData["p4x"] = 43f; camPosData["p4y"] = 4f; camPosData["p4z"] = 3f; camPosData["p4zoom"] = 18f;
		camPosData["p5x"] = -32f; camPosData["p5y"] = 10f; camPosData["p5z"] = 5f; camPosData["p5zoom"] = 18f;
		camPosData["p6x"] = 18f; camPosData["p6y"] = 32f; camPosData["p6z"] = 3f; camPosData["p6zoom"] = 28f;
		camPosData["p7x"] = -14f; camPosData["p7y"] = 15f; camPosData["p7z"] = 29f; camPosData["p7zoom"] = 18f;
		camPosData["p8x"] = 24f; camPosData["p8y"] = 23f; camPosData["p8z"] = 22f; camPosData["p8zoom"] = 17f;
		camPosData["p9x"] = -32f; camPosData["p9y"] = 11f; camPosData["p9z"] = 5f; camPosData["p9zoom"] = 18f;
		camPosData["p10x"] = 18f; camPosData["p10y"] = 32f; camPosData["p10z"] = 3f; camPosData["p10zoom"] = 28f;
		camPosData["p11x"] = -5.9f; camPosData["p11y"] = 0.5f; camPosData["p11z"] = 8.3f; camPosData["p11zoom"] = 22f;
		
		// If this object is not found, _camera is left unset and no camera events are hooked.
		GameObject cameraObj = GameObject.Find("Camera(3D)");
		if (cameraObj != null) {
			_camera = cameraObj.gameObject.AddComponent<GachaCamera>();
			
			_camera.target = horses.horses[0].transform;			
			// Places the camera 10 units to the side of horse 0 and 25 along z at height 1, turned
			// 180 degrees about y.
			_camera.transform.position = new Vector3(_camera.target.transform.position.x + 10, 1, _camera.target.transform.position.z + 25);
			_camera.zoom = 10;
			_camera.transform.eulerAngles = new Vector3(0, 180, 0);
			
			// The camera's end-scene event goes through the fade-out, while a skip tap calls
			// endScene directly with no fade.
			_camera.END_SCENE_EVENT += new GachaCamera.EventHandler(playFadeOut);
			_camera.SKIP_TAP_EVENT += new GachaCamera.EventHandler(endScene);
		}
		
		horses.glowChildIndex = 1;
		horses.glowChildColour = Color.red;
		
		// horseAmount drives both the end check and the camera plan; for example, a status list of
		// 3 makes phases 1 and 2 merges and ends at phase 3.
		horseAmount = horses.horses.Length;
	}

	private void Update ()
	{
		if(SceneManager.Instance.hasLayerNowLoading()){
			return;
		}else{
			// The first frame with no loading layer starts a two-second fade in from full strength
			// (currentFade 1).
			if(!SceneManager.Instance.hasLayerNowLoading() && !loadEnded){
				loadEnded = true;
				
				sceneBegan = true;
				
				fade.baseColour = 0;
				fade.duration = 2.0f;
				fade.direction = FadeEffect.FADE_DIREACTION_IN;
				
				fade.currentFade = 1.0f;
				
				fade.play();
				
				Debug.LogWarning("Prefs " + PreviewLabs.PlayerPrefs.GetInt("HORSE_MIX_FLAG_DIRECT"));
				
				// When the HORSE_MIX_FLAG_DIRECT preference is 1, the animation is skipped and the
				// layer is left at once.
				if(PreviewLabs.PlayerPrefs.GetInt("HORSE_MIX_FLAG_DIRECT") == 1){
					endScene();
				}
			}
		}
		
		if(!SceneManager.Instance.hasLayerNowLoading()){
			if(!sceneBegan){ 
				return;
			}
			
			if(sceneEnded){
				return;
			}
		
			// A new phase starts only once the X tween has ended. checkForEndScene runs right
			// after the increment, so the final phase never starts a tween.
			if(phase <= horses.horses.Length){
				
				if(tweenX.ended){
					phase ++;
					
					if(checkForEndScene()){
						return;
					}
					
					updateGlowChild();
	
					if(horseAmount > PLAN_B_CAMERA_LIMIT){
						playNormal();
					}else{
						playExceptional();
					}
				}
			}
		
			// While both tweens run, the incoming horse takes the tweened x and z and keeps its
			// own y. The camera zooms by a fixed step each frame, faster under the normal plan.
			if(!tweenX.ended && !tweenZ.ended){
				if(horses.horses[phase]  != null){
					horses.horses[phase].transform.position = new Vector3(tweenX.value, horses.horses[phase].transform.position.y, tweenZ.value);
					
					if(horseAmount > PLAN_B_CAMERA_LIMIT){
						_camera.zoom -= 0.35f;
					}else{
						_camera.zoom -= 0.05f;
					}
				
					// Detect winning horse overlap
					float dist = Vector3.Distance(horses.horses[0].transform.position, horses.horses[phase].transform.position);
					
					// The flash fires only while the distance lies between 0.05 and 0.1, so it
					// triggers on approach rather than every frame once the horses coincide. After
					// the first merge it also waits for the running fade to finish.
					if(dist > 0.05f && dist < 0.1f && (!fade.isPlaying || isFirstMerge)){
						playFadeFlash();
						SoundManager.playSe(SoundManager.SE.HORSE_OVERLAP, 1.0f);
						
						horses.activateGlowHorse(false);
						
						if(isFirstMerge){
							isFirstMerge = false;
						}
					}else{
						Debug.Log(dist + ", " + fade.isPlaying);
					}
					
					// Once the horses are more than 1 unit apart and no fade runs, the glow horse
					// is shown again.
					if(dist > 1.0f && !fade.isPlaying){
						horses.activateGlowHorse(true);
					}
				}else{
					Debug.LogWarning("Horse @ " + phase + " was null");
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys the components added in Awake and Start, including the GachaCamera attached to the
	/// separate camera object.
	/// </summary>
	private void OnDestroy ()
	{
		Destroy(fade);
		Destroy(particle);
		Destroy(horses);
		Destroy(_camera);
		Destroy(tweenX);
		Destroy(tweenZ);
		Destroy(bloom);
	}

	/// <summary>
	/// Places the incoming horse at its moves row and tweens it toward horse 0 over 30 with a
	/// fast-out slow-in curve, while the camera stays on horse 0. For example, phase 1 starts at
	/// (-2.8, 0, 4) with the camera at (4, 12, 9) and zoom 20.
	/// </summary>
	private void playNormal ()
	{
		_camera.target = horses.horses[0].transform;
		horses.horses[phase].transform.position = new Vector3(moves[phase, 0], 0, moves[phase, 1]);
	
		tweenX.tween(30, horses.horses[phase].transform.position.x, horses.horses[0].transform.position.x, GachaTween.FAST_OUT_SLOW_IN);
		tweenZ.tween(30, horses.horses[phase].transform.position.z, horses.horses[0].transform.position.z, GachaTween.FAST_OUT_SLOW_IN);
	
		// Removes the previous phase's horse when the next one starts; the phase - 1 >= 1 test
		// keeps horse 0 from being destroyed.
		if(phase - 1 >= 1 && horses.horses[phase - 1]  != null){
			Destroy(horses.horses[phase - 1]);
		}
		
		if(camPosData[("p" + phase + "x")] != null){
			_camera.transform.position = new Vector3((float)camPosData[("p" + phase + "x")], (float)camPosData[("p" + phase + "y")], (float)camPosData[("p" + phase + "z")]);
			_camera.zoom = (float)camPosData[("p" + phase + "zoom")];
		}
	}
	
	/// <summary>
	/// The camera follows the incoming horse, which starts at (0, 0, -8), slightly scaled down, and
	/// moves linearly over 100 toward horse 0.
	/// </summary>
	private void playExceptional ()
	{
		_camera.target = horses.horses[phase].transform;
		horses.horses[phase].transform.position = new Vector3(0, 0, -8);
		horses.horses[phase].transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
	
		tweenX.tween(100, horses.horses[phase].transform.position.x, horses.horses[0].transform.position.x, GachaTween.LINEAR);
		tweenZ.tween(100, horses.horses[phase].transform.position.z, horses.horses[0].transform.position.z, GachaTween.LINEAR);
	
		if(phase - 1 >= 1 && horses.horses[phase - 1]  != null){
			Destroy(horses.horses[phase - 1]);
		}
		
		// The table lookup only gates this move; its values are replaced by a fixed position and
		// zoom 35.
		if(camPosData[("p" + phase + "x")] != null){
			_camera.transform.position = new Vector3(4.8f, 5.3f, 8.9f);
			_camera.zoom = 35;
		}
	}
	
	/// <summary>
	/// Restarts the fade at full strength with base colour 1 and fades it in over one second, which
	/// forms the overlap flash.
	/// </summary>
	private void playFadeFlash ()
	{
		fade.currentFade = 1;
		fade.baseColour = 1;
		fade.duration = 1.0f;
		fade.direction = FadeEffect.FADE_DIREACTION_IN;
		fade.play();
	}
	
	/// <summary>
	/// endScene is attached to this fade's end event, so the scene change waits for the
	/// three-second fade-out.
	/// </summary>
	private void playFadeOut ()
	{
		fade.baseColour = 1;
		fade.duration = 3.0f;
		fade.direction = FadeEffect.FADE_DIREACTION_OUT;
		fade.play();
		
		fade.FADE_END_EVENT += new FadeEffect.EventHandler(endScene);
	}
	
	private void updateGlowChild ()
	{
		// Removes any FlashingHorse from the previous phase first, so the rainbow effect is
		// re-added only when the rank calls for it.
		Destroy(horses.horseGlow.GetComponent<FlashingHorse>());
		
		horses.glowChildIndex = phase;
		
		if(Application.loadedLevelName == "SceneMain"){
			// Ranks up to 11, 21, 31, 42 and 51 map to (0.3, 0, 1), blue, green, red and yellow,
			// and 52 adds FlashingHorse; for example, rank 25 gives green. A rank above 52 keeps
			// the previous colour.
			int rank = GachaJSON.getByJsonToInteger(statusJson[0], "horse_rank");
			
			if(rank <= 11){ // white horse
				Debug.Log("White ora : " + rank);
				horses.glowChildColour = new Color(0.3f, 0, 1);
			}else if(rank <= 21){
				Debug.Log("Blue ora : " + rank);
				horses.glowChildColour = Color.blue;
			}else if(rank <= 31){
				Debug.Log("Green ora : " + rank);
				horses.glowChildColour = Color.green;
			}else if(rank <= 42){
				Debug.Log("Red ora : " + rank);
				horses.glowChildColour = Color.red;
			}else if(rank <= 51){
				Debug.Log("Gold ora : " + rank);
				horses.glowChildColour = Color.yellow;
			}else if(rank <= 52){
				Debug.Log("Rainbow ora : " + rank);
				horses.horseGlow.AddComponent<FlashingHorse>();
			}
		}else{
			Color[] pickerRGBCols = {Color.red,
									 Color.green,
									 Color.blue,
									 new Color(0.3f, 0, 1),
									 Color.yellow,
									 Color.magenta
									};

			// Random.Range with int arguments excludes the upper bound, so index runs from 0 to 5.
			int index = Random.Range(0, pickerRGBCols.Length);
			Color pickerRGBCol = pickerRGBCols[index];
			
			horses.glowChildColour = pickerRGBCol;
		}
	}
	
	private bool checkForEndScene ()
	{
		// True on the phase after the last merge. It starts the fade-out and sets the final camera
		// shot, and sceneEnded makes Update return from then on.
		if(phase == horseAmount){
			sceneEnded = true;
			
			playFadeOut();
			
			Destroy(horses.horses[horses.horses.Length - 1]); // Destroy the dummy horse first

			_camera.transform.position = new Vector3(-4.3f, 0.8f, 5.2f);
			_camera.zoom = 20;
			
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Reached from the skip tap, the fade-out end event or the direct-skip preference. It pops the
	/// scene, calls toggleDisplay in the web view and resumes the BGM saved in Awake.
	/// </summary>
	private void endScene()
	{
		Debug.Log("End Scene");
		
		SceneManager.Instance.changeScenePopWithEnable(true, true);
		webView.getWebViewObject().EvaluateJS("toggleDisplay();");
		
		SoundManager.playBgm(previousBGM, 1.0f, false);
	}
}
