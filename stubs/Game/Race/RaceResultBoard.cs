// Stand-in for the race result flow (not in src): shows each winner's winners circle in turn, the next one on its pushNext.
using UnityEngine;
using System.Collections;

public class RaceResultBoard : MonoBehaviour
{
	// winners: WinnersCircleData (RaceWinnersCircle) or WinnersCircleDataCommon (RaceWinnersCircleCommon)
	public static GameObject open(ArrayList winners)
	{
		RaceResultBoard board = new GameObject("raceResultBoard").AddComponent<RaceResultBoard>();
		board.StartCoroutine(board.showWinners(winners));
		return board.gameObject;
	}

	IEnumerator showWinners(ArrayList winners)
	{
		foreach (object ws in winners) {
			bool common = ws is WinnersCircleDataCommon;
			GameObject panel = (GameObject)Instantiate(Resources.Load(common ? "prefabs/race/RaceWinnersCircleCommon" : "prefabs/race/RaceWinnersCircle"));
			panel.transform.parent = transform;
			panel.SendMessage("initialize", ws);
			if (common) {
				panel.name = "resultWinnersCircle";
				panel.GetComponent<RaceWinnersCircleCommon>().startReadJockeyImage();
			}
			while (!(common ? panel.GetComponent<RaceWinnersCircleCommon>().pushNextFlag : panel.GetComponent<RaceWinnersCircle>().pushNextFlag)) {
				yield return null;
			}
			DestroyObject(panel);
		}
		DestroyObject(gameObject);
	}
}
