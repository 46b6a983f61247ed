/*
 * Runs the draw-reveal layer. Awake builds ten horses from the JSON scene argument, or random ones
 * outside SceneMain, picks the glow colour from the first horse's rank, and sets weather and sound
 * by price type. Start places the horses and adds a GachaCamera to the scene camera, linking its
 * end event to playFadeOut and its skip tap to endScene. Update fades the scene in and runs the
 * lead horse forward. When the camera reaches phase 2, it swaps the glow for the real body with a
 * fade.
 */
using System;
using UnityEngine;

public class GachaReceipt : LayerBase
{
	private FadeEffect fade;
	private GachaParticleEffect particle;

	private GachaHorses horses;

	private GachaCamera _camera;

	private BloomEffect bloom;

	private bool inFinalSpurt;

	private int gachaType = GachaCamera.GACHA_PAID;

	private JSONObject statusJson;

	private const int TARGET_MOVE_LIMIT = 10;

	private const int TARGET_HORSE_INDEX = 0;

	private bool destroyedGlow;

	private bool loadEnded;

	private SoundManager.BGM previousBGM;

	private void Awake()
	{
		this.fade = base.gameObject.AddComponent<FadeEffect>();
		this.horses = base.gameObject.AddComponent<GachaHorses>();
		// Both branches fill ten slots, and status entries past the list length become dummy
		// horses.
		int horseCount = 10;
		if (Application.loadedLevelName == "SceneMain")
		{
			JSONObject json = new JSONObject(DataManager.Instance.webView.sceneChangeArg);
			this.statusJson = GachaJSON.getByJsonToJSONObject(json, "status");
			this.gachaType = GachaJSON.getByJsonToInteger(json, "price_type");
			this.horses.horses = new GameObject[horseCount];
			for (int i = 0; i < horseCount; i++)
			{
				if (i >= this.statusJson.list.Count)
				{
					this.horses.horses[i] = this.horses.createDummyHorse(i + 1);
				}
				else
				{
					int hairColor = GachaJSON.getByJsonToInteger(this.statusJson[i], "hair_color");
					int headWhitespot = GachaJSON.getByJsonToInteger(this.statusJson[i], "head_whitespot");
					int legFL = GachaJSON.getByJsonToInteger(this.statusJson[i], "leg_whitespot_fl");
					int legFR = GachaJSON.getByJsonToInteger(this.statusJson[i], "leg_whitespot_fr");
					int legBL = GachaJSON.getByJsonToInteger(this.statusJson[i], "leg_whitespot_bl");
					int legBR = GachaJSON.getByJsonToInteger(this.statusJson[i], "leg_whitespot_br");
					// Horse i is created with index i + 1, so horses[0] becomes horse1, which the
					// camera follows and whose body is later revealed.
					this.horses.horses[i] = this.horses.createHorse(i + 1, hairColor, headWhitespot, legFR, legFL, legBR, legBL);
					if (i == 0)
					{
						this.updateGlowChild(GachaJSON.getByJsonToInteger(this.statusJson[i], "horse_rank"));
					}
				}
			}
		}
		else
		{
			this.horses.horses = new GameObject[horseCount];
			for (int j = 0; j < this.horses.horses.Length; j++)
			{
				this.horses.horses[j] = this.horses.createHorse(j + 1, 0, 0, 0, 0, 0, 0);
			}
			// Outside SceneMain a rank of 52 is used, so the glow flashes.
			this.updateGlowChild(52);
		}
		// This hides horse1's mesh, so only its glow copy shows until camera phase 2.
		this.horses.activateMainHorseBody(false);
		Sky sky = base.gameObject.AddComponent<Sky>();
		sky.sky.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		sky.sky.transform.localPosition = new Vector3(0f, -10f, 0f);
		// Paid draws add particles, weather 2, a rain object and rain ambience; other types use
		// weather 0. OnDestroy finds the rain object by its name.
		if (this.gachaType == GachaCamera.GACHA_PAID)
		{
			this.particle = base.gameObject.AddComponent<GachaParticleEffect>();
			this.particle.type = 0;
			this.particle.position = new Vector3(6f, 1f, 1f);
			sky.setupWeather(2, false);
			GameObject rain = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/effects/rain/rain", typeof(GameObject)));
			rain.name = "rain";
			rain.transform.localPosition = Vector3.one;
			SoundManager.playEnv(SoundManager.ENV.RAIN, 0f);
		}
		else
		{
			sky.setupWeather(0, false);
		}
		base.gameObject.AddComponent<ConveyorGrass>().convey = true;
		// The music stopped here is saved so that endScene can restore it.
		this.previousBGM = SoundManager.getNowBgm();
		SoundManager.stopBgm(0f);
	}

	private void Start()
	{
		this.horses.positions = new float[,]
		{
			{
				5.5f,
				-1f
			},
			{
				3f,
				4f
			},
			{
				2f,
				2f
			},
			{
				6f,
				-1f
			},
			{
				1f,
				2f
			},
			{
				7f,
				0f
			},
			{
				8f,
				2f
			},
			{
				8.5f,
				4f
			},
			{
				9f,
				6f
			},
			{
				4.5f,
				4f
			},
			{
				5.5f,
				-2f
			}
		};
		GameObject cameraObj = GameObject.Find("Camera(3D)");
		if (cameraObj != null)
		{
			int qualityLevel = int.Parse(PreviewLabs.PlayerPrefs.GetString("QUALITY_LV", "0"));
			// AddComponent runs GachaCamera.Awake right away, so its SuperCamera exists before the
			// target setter uses it.
			this._camera = cameraObj.gameObject.AddComponent<GachaCamera>();
			this._camera.target = this.horses.horses[TARGET_HORSE_INDEX].transform;
			this._camera.transform.localScale = new Vector3(1f, 1f, 1f);
			this._camera.END_SCENE_EVENT += this.playFadeOut;
			this._camera.SKIP_TAP_EVENT += this.endScene;
			this._camera.gachaType = this.gachaType;
			if (this._camera.gachaType == GachaCamera.GACHA_FREE || this._camera.gachaType == GachaCamera.GACHA_TICKET)
			{
				// Free and ticket cameras start 25 units past the target in z and turn 180 degrees
				// to face back along z. Paid cameras start 10 units to the target's -x side and 8
				// units up.
				this._camera.transform.position = new Vector3(this._camera.target.transform.position.x, 1f, this._camera.target.transform.position.z + 25f);
				this._camera.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			}
			else if (this._camera.gachaType == GachaCamera.GACHA_PAID)
			{
				this._camera.transform.position = new Vector3(this._camera.target.transform.position.x - 10f, 8f, this._camera.target.transform.position.z);
			}
		}
		this.horses.glowChildIndex = 0;
	}

	private void Update()
	{
		if (SceneManager.Instance.hasLayerNowLoading())
		{
			return;
		}
		// This runs once, on the first frame without a loading layer: it starts a 2-second fade
		// in, then calls endScene at once if GACHA_FLAG_DIRECT is 1.
		if (!SceneManager.Instance.hasLayerNowLoading() && !this.loadEnded)
		{
			this.loadEnded = true;
			this.fade.baseColour = 0;
			this.fade.duration = 2f;
			this.fade.direction = FadeEffect.FADE_DIREACTION_IN;
			this.fade.currentFade = 1f;
			this.fade.play();
			Debug.LogWarning("Prefs " + PreviewLabs.PlayerPrefs.GetInt("GACHA_FLAG_DIRECT", 0));
			if (PreviewLabs.PlayerPrefs.GetInt("GACHA_FLAG_DIRECT", 0) == 1)
			{
				this.endScene();
			}
		}
		if (this.horses == null || this.horses.horses[TARGET_HORSE_INDEX] == null)
		{
			return;
		}
		Vector3 position = this.horses.horses[TARGET_HORSE_INDEX].transform.position;
		// The lead horse gains 0.2 in z per frame until it reaches z 10 and then holds. After
		// playFadeOut, inFinalSpurt keeps it moving.
		if (position.z < TARGET_MOVE_LIMIT || this.inFinalSpurt)
		{
			this.horses.horses[TARGET_HORSE_INDEX].transform.position = new Vector3(this.horses.horses[TARGET_HORSE_INDEX].transform.position.x, 0f, this.horses.horses[TARGET_HORSE_INDEX].transform.position.z + 0.2f);
		}
		// destroyedGlow limits this block to one run, on the first frame the camera is in phase 2.
		if (this._camera.phase == 2 && !this.destroyedGlow)
		{
			this.horses.activateMainHorseBody(true);
			this.horses.destroyGlowHorse();
			this.destroyedGlow = true;
			// The fade restarts from full with baseColour 1 rather than the opening 0. Paid and
			// free draws also get different thunder sounds, and ticket draws get none.
			this.fade.baseColour = 1;
			this.fade.duration = 2f;
			this.fade.direction = FadeEffect.FADE_DIREACTION_IN;
			this.fade.currentFade = 1f;
			this.fade.play();
			if (this.gachaType == GachaCamera.GACHA_PAID)
			{
				SoundManager.playSe(SoundManager.SE.THUNDER0, 1f);
			}
			else if (this.gachaType == GachaCamera.GACHA_FREE)
			{
				SoundManager.playSe(SoundManager.SE.THUNDER1, 1f);
			}
		}
	}

	private void OnDestroy()
	{
		UnityEngine.Object.Destroy(this.fade);
		UnityEngine.Object.Destroy(this.particle);
		UnityEngine.Object.Destroy(this.horses);
		UnityEngine.Object.Destroy(this._camera);
		UnityEngine.Object.Destroy(this.bloom);
		UnityEngine.Object.Destroy(GameObject.Find("Sky"));
		UnityEngine.Object.Destroy(GameObject.Find("rain"));
		SoundManager.stopEnv(SoundManager.ENV.RAIN, 0f);
	}

	private void playFadeOut()
	{
		// Clearing the camera target stops GachaCamera from raising END_SCENE_EVENT again, and
		// endScene is subscribed to run when this fade-out finishes.
		this._camera.target = null;
		this.inFinalSpurt = true;
		this.fade.baseColour = 1;
		this.fade.duration = 2f;
		this.fade.direction = FadeEffect.FADE_DIREACTION_OUT;
		this.fade.play();
		this.fade.FADE_END_EVENT += this.endScene;
	}

	private void updateGlowChild(int rankValue)
	{
		// Any existing flasher is removed first, so a later call with a fixed colour stops the
		// flashing.
		UnityEngine.Object.Destroy(this.horses.horseGlow.GetComponent<FlashingHorse>());
		// Ranks up to 11, 21, 31, 42 and 51 pick fixed colours, and 52 adds FlashingHorse; for
		// example, rank 35 gives red. Ranks above 52 change nothing.
		if (rankValue <= 11)
		{
			Debug.Log("White ora : " + rankValue);
			this.horses.glowChildColour = new Color(0.3f, 0f, 1f);
		}
		else if (rankValue <= 21)
		{
			Debug.Log("Blue ora : " + rankValue);
			this.horses.glowChildColour = Color.blue;
		}
		else if (rankValue <= 31)
		{
			Debug.Log("Green ora : " + rankValue);
			this.horses.glowChildColour = Color.green;
		}
		else if (rankValue <= 42)
		{
			Debug.Log("Red ora : " + rankValue);
			this.horses.glowChildColour = Color.red;
		}
		else if (rankValue <= 51)
		{
			Debug.Log("Gold ora : " + rankValue);
			this.horses.glowChildColour = Color.yellow;
		}
		else if (rankValue <= 52)
		{
			Debug.Log("Rainbow ora : " + rankValue);
			this.horses.horseGlow.AddComponent<FlashingHorse>();
		}
	}

	private void endScene()
	{
		Debug.Log("End Scene");
		// This is reached from a skip tap, the GACHA_FLAG_DIRECT check and the end of the
		// fade-out.
		SceneManager.Instance.changeScenePopWithEnable(true, true);
		this.webView.getWebViewObject().EvaluateJS("toggleDisplay();");
		SoundManager.playBgm(this.previousBGM, 1f, false);
	}
}
