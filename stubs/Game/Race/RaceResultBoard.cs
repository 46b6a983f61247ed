// Stand-in for the race result flow (not in src): shows the winners circles of the race's first
// two across the line in turn, the winner's with the race, the jockey's face and the share widget,
// the next on pushNext.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaceResultBoard : MonoBehaviour
{
	public static GameObject open(RaceManager race)
	{
		// Each horse runs the same course at its own steady speed, so the fastest finishes first.
		List<RaceHorse> horses = new List<RaceHorse>(race.GetComponentsInChildren<RaceHorse>());
		horses.Sort((a, b) => b.maxSpeed.CompareTo(a.maxSpeed));
		OneRaceRaceData raceData = race.raceData.raceData;
		OneRaceHorseData first = (OneRaceHorseData)race.raceData.horseDataList[horses[0].horseNumber];
		OneRaceHorseData second = (OneRaceHorseData)race.raceData.horseDataList[horses[1].horseNumber];

		// The race's data holds no owners, jockeys or careers; its riders all wear jockey 1.
		WinnersCircleDataCommon winner = new WinnersCircleDataCommon();
		winner.horseName = first.name;
		winner.sex = first.sex;
		winner.age = first.age;
		winner.jockeyID = 1;
		winner.raceName = raceData.name;
		winner.raceID = raceData.race_id;
		winner.raceRank = raceData.rank;
		winner.money = raceData.money;
		WinnersCircleData next = new WinnersCircleData();
		next.horseName = second.name;
		next.sex = second.sex;
		next.age = second.age;
		next.money = second.all_money;

		RaceResultBoard board = new GameObject("raceResultBoard").AddComponent<RaceResultBoard>();
		board.StartCoroutine(board.showWinners(new object[] { winner, next }));
		return board.gameObject;
	}

	IEnumerator showWinners(object[] winners)
	{
		foreach (object ws in winners) {
			bool common = ws is WinnersCircleDataCommon;
			GameObject panel = (GameObject)Instantiate(Resources.Load(common ? "prefabs/race/RaceWinnersCircleCommon" : "prefabs/race/RaceWinnersCircle"));
			panel.transform.parent = transform;
			panel.SendMessage("initialize", ws);
			if (common) {
				panel.name = "resultWinnersCircle";
				panel.GetComponent<RaceWinnersCircleCommon>().startReadJockeyImage();
				// the share widget, as the born screen makes it
				GameObject sns = (GameObject)Instantiate(Resources.Load("prefabs/Common/socialNetworkingUI"));
				sns.name = "socialNetworkingUI";
				sns.transform.parent = panel.transform;
				sns.AddComponent<SNManager>().type = SNManager.SN_WINNERS_CIRCLE;
			}
			while (!(common ? panel.GetComponent<RaceWinnersCircleCommon>().pushNextFlag : panel.GetComponent<RaceWinnersCircle>().pushNextFlag)) {
				yield return null;
			}
			DestroyObject(panel);
		}
		DestroyObject(gameObject);
	}
}
