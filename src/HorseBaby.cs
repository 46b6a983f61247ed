/*
 * Sets body and white-marking materials from Status, registers the standby clip from
 * animations/horse/horsebaby/, then plays it on a loop straight away.
 */
using UnityEngine;

public class HorseBaby : HorseBase {
	// Use this for initialization
	void Start () {
        setMaterialBabyBody((Status.hairColor));
        setMaterialBabyMark(Status.headWhitespot,
                            Status.legWhitespotFL,
                            Status.legWhitespotFR,
                            Status.legWhitespotBL,
                            Status.legWhitespotBR);

        string[] animes = { "horseBabyStandby" };
        Anime.setAnimationEvent(animes, "animations/horse/horsebaby/");
        Anime.playAnimationNow("horseBabyStandby", 0f, WrapMode.Loop);

	}

	// Update is called once per frame
	void Update () {

	}
}
