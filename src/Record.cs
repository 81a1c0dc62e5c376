/*
 * Fields arrive as text pairs matched to LeaderboardManager's names, and other names are ignored.
 * A score that fails to parse becomes 0.
 */
using System.Globalization;

// One row of the online leaderboard.
public class Record {
	
	public string identifier;
	public string track;
	public float score;
	
	public void PopulateObject(string field, string value){
		if(field == LeaderboardManager.FIELD_IDENTIFIER){
			identifier = value;
		}else if(field == LeaderboardManager.FIELD_TRACK){
			track = value;
		}else if(field == LeaderboardManager.FIELD_SCORE){
			float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out score);
		}
	}
}
