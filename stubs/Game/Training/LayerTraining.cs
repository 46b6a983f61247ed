// Stand-in for the training screen's layer: the selection screen (trainingSelect), the preview
// pane, the condition, fatigue and growth gauges and the horse's rank.
using UnityEngine;

public class LayerTraining : MonoBehaviour
{
	public GameObject selectionScreen;
	public TrainingPaneInfo pane;
	// condition, fatigue, growth: dark the horse's now, light what the pane shows after training
	public TrainingGadge[] gadges;
	public TrainingGadgeRank rank;

	private HorseBase.STATUS status;

	public void setMyHorseId(HorseBase.STATUS status)
	{
		this.status = status;
		selectionScreen.GetComponent<TrainingSelectData>().status = status;
		pane.setData(status);
		rank.rank = status.rankCapacity;
		float[] now = { status.Mentality * 5 + 50, status.Tired, status.total_max_percent / 10f };
		for (int i = 0; i < gadges.Length; i++) {
			gadges[i].now = now[i] / 100f;
		}
	}

	public GameObject getSelectionScreen()
	{
		return selectionScreen;
	}

	void Update()
	{
		if (status == null) {
			return;
		}
		string[] shown = { pane.conditionStatePercent, pane.fatigueStatePercent, pane.growthStatePercent };
		for (int i = 0; i < gadges.Length; i++) {
			float v;
			if (float.TryParse(shown[i], out v) && gadges[i].then != v / 100f) {
				gadges[i].then = v / 100f;
			}
		}
	}
}
