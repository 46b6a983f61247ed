/*
 * Test view that cycles through race track prefabs and their lightmaps. Update spins the object
 * 0.5 degrees per frame about y and counts down loadWait, loading the track for trackId when the
 * count reaches zero. OnGUI buttons step the id, clear the shown track, or skip ahead without
 * loading. ReadTrack maps ids 0 to 29 to a prefab path and a lightmap folder, instantiates the
 * track and swaps in its far lightmaps.
 */
using UnityEngine;

public class test : MonoBehaviour
{
	public int trackId;
	public GameObject trackObj;
	private int loadWait;

	public string text = string.Empty;

	void Start ()
	{
		// A count of 1 makes the first Update load trackId.
		this.loadWait = 1;
	}

	void Update ()
	{
		Vector3 vec = this.transform.localEulerAngles;
		this.transform.localEulerAngles = new Vector3 (vec.x, vec.y + 0.5f, vec.z);

		// loadWait counts Update frames and 0 means nothing is pending; after next sets 5, the
		// load happens on the fifth Update.
		if (this.loadWait > 0) {
			this.loadWait--;
			if (this.loadWait == 0) {
				this.ReadTrack (this.trackId);
			}
		}
	}

	void OnGUI ()
	{
		// "next" removes the shown track, advances the id (past 29 it wraps to 0) and schedules a
		// load.
		if (GUI.Button (new Rect (100, 100, 200, 60), "next")) {
			if (this.trackObj != null) {
				Destroy (this.trackObj);
				this.trackObj = null;
			}
			++this.trackId;
			if (this.trackId > 29) {
				this.trackId = 0;
			}
			this.loadWait = 5;
		}

		// clear removes the shown track without changing the id or scheduling a load.
		if (GUI.Button (new Rect (400, 100, 200, 60), "clear")) {
			if (this.trackObj != null) {
				Destroy (this.trackObj);
				this.trackObj = null;
			}
		}

		// skip only advances the id with the same wrap; the shown track stays until next is
		// pressed.
		if (GUI.Button (new Rect (100, 300, 200, 60), "skip")) {
			++this.trackId;
			if (this.trackId > 29) {
				this.trackId = 0;
			}
		}

		// The track name shows only while a track is loaded, and the id is always shown below it.
		if (this.trackObj != null) {
			GUI.Label (new Rect (16, 16, 400, 100), this.trackObj.name);
		}
		GUI.Label (new Rect (16, 64, 400, 100), string.Empty + this.trackId);
	}

	private void ReadTrack (int id)
	{
		string mod = string.Empty;
		string lmp = string.Empty;
		int lmpCount = 0;

		// Any shown track is removed first, so only one track is loaded at a time.
		if (this.trackObj != null) {
			Destroy (this.trackObj);
			this.trackObj = null;
		}

		// Ids 0 to 11 use prefabs/tracks, 12 to 18 LocalRacetrack, 19 to 24 KoreanRacetrack and 25
		// to 29 OverseaRaceTrack; the wraps in OnGUI keep trackId within this range.
		switch (id) {
		case 0:
				mod = "prefabs/tracks/trackChukyokeiba";
				lmp = "lightmaps/Chukyokeiba";
				lmpCount = 4;
				break;
			case 1:
				mod = "prefabs/tracks/trackFukushima";
				lmp = "lightmaps/Fukushimakeiba";
				lmpCount = 4;
				break;
			case 2:
				mod = "prefabs/tracks/trackHakodate";
				lmp = "lightmaps/Hakodatekeiba";
				lmpCount = 4;
				break;
			case 3:
				mod = "prefabs/tracks/trackHanshin";
				lmp = "lightmaps/Hanshinkeiba";
				// Ids 3 and 6 have three far lightmaps; every other track has four.
				lmpCount = 3;
				break;
			case 4:
				mod = "prefabs/tracks/trackKokura";
				lmp = "lightmaps/Kokurakeiba";
				lmpCount = 4;
				break;
			case 5:
				mod = "prefabs/tracks/trackKyoto";
				lmp = "lightmaps/Kyotokeiba";
				lmpCount = 4;
				break;
			case 6:
				mod = "prefabs/tracks/trackNakayama";
				lmp = "lightmaps/Nakayamakeiba";
				lmpCount = 3;
				break;
			case 7:
				mod = "prefabs/tracks/trackNiigata";
				lmp = "lightmaps/Niigatakeiba";
				lmpCount = 4;
				break;
			case 8:
				mod = "prefabs/tracks/trackSapporo";
				lmp = "lightmaps/Sapporokeiba";
				lmpCount = 4;
				break;
			case 9:
				mod = "prefabs/tracks/trackTokyo";
				lmp = "lightmaps/Tokyokeiba";
				lmpCount = 4;
				break;
			case 10:
				mod = "prefabs/tracks/trackMeydan";
				lmp = "lightmaps/Meydankeiba";
				lmpCount = 4;
				break;
			case 11:
				mod = "prefabs/tracks/trackLongchamp";
				lmp = "lightmaps/Longchampkeiba";
				lmpCount = 4;
				break;

			// ------------------------
			case 12:
				mod = "LocalRacetrack/prefabs/trackHunabashi";
				lmp = "LocalRacetrack/lightmaps/Hunabashikeiba";
				lmpCount = 4;
				break;
			case 13:
				mod = "LocalRacetrack/prefabs/trackOimati";
				lmp = "LocalRacetrack/lightmaps/Oikeiba";
				lmpCount = 4;
				break;
			case 14:
				mod = "LocalRacetrack/prefabs/trackOimatiNight";
				lmp = "LocalRacetrack/lightmaps/Oikeiba_night";
				lmpCount = 4;
				break;
			case 15:
				mod = "LocalRacetrack/prefabs/trackKawasaki";
				lmp = "LocalRacetrack/lightmaps/Kawasakikeiba";
				lmpCount = 4;
				break;
			case 16:
				mod = "LocalRacetrack/prefabs/trackKawasakiNight";
				lmp = "LocalRacetrack/lightmaps/Kawasakikeiba_night";
				lmpCount = 4;
				break;
			case 17:
				mod = "LocalRacetrack/prefabs/trackMorioka";
				lmp = "LocalRacetrack/lightmaps/Moriokakeiba";
				lmpCount = 4;
				break;
			case 18:
				mod = "LocalRacetrack/prefabs/trackUrawa";
				lmp = "LocalRacetrack/lightmaps/Urawakeiba";
				lmpCount = 4;
				break;

			// ------------------------
			case 19:
				mod = "KoreanRacetrack/prefabs/trackSeoul";
				lmp = "KoreanRacetrack/lightmaps/Seoulkeiba";
				lmpCount = 4;
				break;
			case 20:
				mod = "KoreanRacetrack/prefabs/trackPusan";
				lmp = "KoreanRacetrack/lightmaps/Pusankeiba";
				lmpCount = 4;
				break;
			case 21:
				mod = "KoreanRacetrack/prefabs/trackJeju";
				lmp = "KoreanRacetrack/lightmaps/Jejukeiba";
				lmpCount = 4;
				break;
			case 22:
				mod = "KoreanRacetrack/prefabs/trackSeoulNight";
				lmp = "KoreanRacetrack/lightmaps/SeoulkeibaNight";
				lmpCount = 4;
				break;
			case 23:
				mod = "KoreanRacetrack/prefabs/trackPusanNight";
				lmp = "KoreanRacetrack/lightmaps/PusankeibaNight";
				lmpCount = 4;
				break;
			case 24:
				mod = "KoreanRacetrack/prefabs/trackJejuNight";
				lmp = "KoreanRacetrack/lightmaps/JejukeibaNight";
				lmpCount = 4;
				break;

			// ------------------------
			case 25:
				mod = "OverseaRaceTrack/prefabs/trackSantaanita";
				lmp = "OverseaRaceTrack/lightmaps/Santaanita";
				lmpCount = 4;
				break;
			case 26:
				mod = "OverseaRaceTrack/prefabs/trackShatin";
				lmp = "OverseaRaceTrack/lightmaps/Shatin";
				lmpCount = 4;
				break;
			case 27:
				mod = "OverseaRaceTrack/prefabs/trackAscot";
				lmp = "OverseaRaceTrack/lightmaps/Ascot";
				lmpCount = 4;
				break;
			case 28:
				mod = "OverseaRaceTrack/prefabs/trackHappyvalley";
				lmp = "OverseaRaceTrack/lightmaps/Happyvalley";
				lmpCount = 4;
				break;
			case 29:
				mod = "OverseaRaceTrack/prefabs/trackHappyvalleyNight";
				lmp = "OverseaRaceTrack/lightmaps/HappyvalleyNight";
				lmpCount = 4;
				break;
			default:
				break;
		}

		Debug.Log (mod);
		// The track has no parent, so these local values place it at the world origin with no
		// rotation and unit scale.
		this.trackObj = (GameObject)GameObject.Instantiate (Resources.Load (mod));
		this.trackObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		this.trackObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		this.trackObj.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);

		LightmapData[] lightmapsArray = LightmapSettings.lightmaps;
		// Only the first lmpCount entries of the current lightmap array get a new far texture.
		// Example: id 3 loads lightmaps/Hanshinkeiba/LightmapFar-0 to LightmapFar-2 into entries 0
		// to 2 and leaves any later entries unchanged.
		for (int i = 0; i < lmpCount; ++i) {
			Debug.Log (lmp + "/LightmapFar-" + i);
			lightmapsArray [i].lightmapFar = Resources.Load (lmp + "/LightmapFar-" + i) as Texture2D;
		}
		// Assigning the array back to LightmapSettings.lightmaps applies the changed entries.
		LightmapSettings.lightmaps = lightmapsArray;
	}
}
