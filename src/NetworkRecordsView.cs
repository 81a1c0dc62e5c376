/*
 * Start requests the leaderboard for the static trackName and bestLap. Update polls the
 * transaction each frame and writes the text only once, after which mostrado stops any further
 * work.
 */
using UnityEngine;

public class NetworkRecordsView : MonoBehaviour {
	
	public static string trackName = null;
	public static string bestLap = null;
	
	public SpriteText recordsText;
	private bool mostrado = false;
	
	void Start () {
		LeaderboardManager.GetInstance().Leaderboard(trackName, bestLap);
	}
	
	void Update () {
		if(mostrado) return;
		
		switch(LeaderboardManager.GetInstance().GetTransactionState()){
		case LeaderboardManager.SMStates.TRANSACTION_FINISHED_OK:
			string texto = "";
			int posicao = 1;
			foreach(Record r in LeaderboardManager.GetInstance().GetLeaderboard()){
				// Writes one line per record in the order returned, e.g. "1. ABC 1:15.43".
				texto += posicao + ". " + r.identifier + " " + HTRUtils.FmtTime(r.score) + "\n";
				posicao++;
			}
			recordsText.Text = texto;
			mostrado = true;
			break;
		case LeaderboardManager.SMStates.TRANSACTION_FINISHED_NOK:
		case LeaderboardManager.SMStates.TRANSACTION_FINISHED_FAILED:
		case LeaderboardManager.SMStates.TRANSACTION_FINISHED_TIMEOUT:
			recordsText.Text = "COULD NOT GET THE RECORDS.";
			mostrado = true;
			break;
		}
	}
}
