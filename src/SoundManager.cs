/*
 * Plays music, one-shot effects and looping ambient sounds from a singleton built out of a prefab.
 * Its Awake adds one AudioSource for music and one looping source per envList clip. playBgm starts
 * the introduction or loop clip of the BgmBase child named after the BGM. Update moves to the loop
 * clip once the introduction ends and steps every volume toward its fade target each frame. Each
 * effect gets a new child object with its own source.
 */
using UnityEngine;
using PreviewLabs;

/// <summary>
/// Plays the game's music, sound effects and ambient loops. The clips come from the prefab
/// prefabs/sound/SoundManager: seList and envList by enum order, and one BgmBase child a BGM,
/// named as the BGM.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum BGM
	{
		NONE,
		TITLE,
		FARM,
		BIRTHDAY,
		RACE,
		GACHA,
	}

	public enum SE
	{
		OK,
		CLOSE,
		CANCEL,
		HORSE_OVERLAP,
		THUNDER0,
		THUNDER1,
		HORSE_CHILD_NEIGH,
		SKILL_FOUND,
		HORSE_NEIGH,
		HORSE_HOOF,
	}

	public enum ENV
	{
		RAIN,
	}

	/// <summary>
	/// Indexed by (int)SE, so its order must follow the SE enum; envList follows ENV the same way.
	/// </summary>
	public AudioClip[] seList;
	public AudioClip[] envList;

	private static SoundManager _Instance;

	private AudioSource bgmSource;
	private AudioSource[] envSources;
	private BGM nowBgm = BGM.NONE;
	private BgmBase nowBgmBase;
	private bool bgmLoop;
	private float bgmFadeSpeed;
	private float[] envFadeSpeed;

	public static SoundManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				// The singleton is the prefab itself, so seList, envList and the BgmBase children
				// come filled in from it.
				GameObject container = Instantiate(Resources.Load("prefabs/sound/SoundManager")) as GameObject;
				container.name = "singleton SoundManager";
				GameObject obj = GameObject.Find("Managers");
				if (obj != null)
				{
					container.transform.parent = obj.transform;
				}
				DontDestroyOnLoad(container);
				_Instance = container.GetComponent<SoundManager>();
			}
			return _Instance;
		}
	}

	void Awake()
	{
		bgmSource = gameObject.AddComponent<AudioSource>();
		envSources = new AudioSource[envList.Length];
		envFadeSpeed = new float[envList.Length];
		for (int i = 0; i < envList.Length; i++)
		{
			envSources[i] = gameObject.AddComponent<AudioSource>();
			envSources[i].clip = envList[i];
			envSources[i].loop = true;
		}
	}

	void Update()
	{
		// The introduction is followed by the loop clip.
		if (nowBgmBase != null && !bgmSource.isPlaying && bgmSource.clip == nowBgmBase.introduction)
		{
			// The loop clip repeats only if playBgm was asked to loop.
			bgmSource.clip = nowBgmBase.loop;
			bgmSource.loop = bgmLoop;
			bgmSource.Play();
		}
		bgmSource.volume = fade(bgmSource, bgmFadeSpeed);
		for (int i = 0; i < envSources.Length; i++)
		{
			envSources[i].volume = fade(envSources[i], envFadeSpeed[i]);
		}
	}

	// A positive speed fades in to 1, a negative one fades out and stops at 0.
	private float fade(AudioSource source, float speed)
	{
		// fadeTime 2 gives speed 0.5. At 0.02 s per frame the volume rises 0.01 a frame and
		// reaches 1 after 2 seconds.
		float volume = Mathf.Clamp01(source.volume + speed * Time.deltaTime);
		if (speed < 0.0f && volume <= 0.0f)
		{
			source.Stop();
		}
		return volume;
	}

	private static float fadeSpeed(float fadeTime)
	{
		// A fadeTime of zero or less gives 1000 per second, which reaches the clamp in the first
		// frame.
		return fadeTime > 0.0f ? 1.0f / fadeTime : 1000.0f;
	}

	public static void playSe(SE se, float volume = 1.0f)
	{
		// Any nonzero setting turns sound effects off.
		if (PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_SE", 0) != 0)
		{
			return;
		}
		GameObject obj = new GameObject();
		obj.name = "SoundEffect(" + se + ")";
		obj.transform.parent = Instance.transform;
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = Instance.seList[(int)se];
		source.volume = volume;
		source.Play();
		obj.AddComponent<SoundEffect>();
	}

	public static void playBgm(BGM bgm, float fadeTime, bool loop = true)
	{
		SoundManager sm = Instance;
		if (bgm == BGM.NONE)
		{
			stopBgm(fadeTime);
			return;
		}
		// Each BGM except NONE needs a child named exactly as the enum value.
		Transform holder = sm.transform.FindChild(bgm.ToString());
		sm.nowBgm = bgm;
		sm.nowBgmBase = holder.GetComponent<BgmBase>();
		sm.bgmLoop = loop;
		sm.bgmSource.clip = sm.nowBgmBase.introduction != null ? sm.nowBgmBase.introduction : sm.nowBgmBase.loop;
		// With an introduction the source must not loop; otherwise the introduction would never
		// end and Update would never move on to the loop clip.
		sm.bgmSource.loop = sm.nowBgmBase.introduction == null && loop;
		sm.bgmSource.volume = fadeTime > 0.0f ? 0.0f : 1.0f;
		sm.bgmFadeSpeed = fadeSpeed(fadeTime);
		sm.bgmSource.Play();
	}

	public static void stopBgm(float fadeTime)
	{
		SoundManager sm = Instance;
		sm.nowBgm = BGM.NONE;
		sm.nowBgmBase = null;
		// The negative speed lets fade lower the volume and stop the source at 0; a zero fadeTime
		// stops it at once.
		sm.bgmFadeSpeed = -fadeSpeed(fadeTime);
		if (fadeTime <= 0.0f)
		{
			sm.bgmSource.Stop();
		}
	}

	public static BGM getNowBgm()
	{
		return Instance.nowBgm;
	}

	public static void playEnv(ENV env, float fadeTime)
	{
		SoundManager sm = Instance;
		AudioSource source = sm.envSources[(int)env];
		source.volume = fadeTime > 0.0f ? 0.0f : 1.0f;
		sm.envFadeSpeed[(int)env] = fadeSpeed(fadeTime);
		source.Play();
	}

	public static void stopEnv(ENV env, float fadeTime)
	{
		SoundManager sm = Instance;
		sm.envFadeSpeed[(int)env] = -fadeSpeed(fadeTime);
		if (fadeTime <= 0.0f)
		{
			sm.envSources[(int)env].Stop();
		}
	}
}
