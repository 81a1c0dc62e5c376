/*
 * A singleton that posts a track and best-lap score to a remote leaderboard and parses the reply
 * into Record objects. A caller calls Leaderboard to store the inputs and enter the LEADERBOARD
 * state, then polls GetTransactionState. Each poll starts the WWW request if none exists, then
 * checks whether it has finished or passed a 30-second timeout, and sets a final state. After an
 * OK state, GetLeaderboard returns the parsed list.
 */
using System.Collections;
using System.Text;
using System;
using System.Security.Cryptography;
using UnityEngine;

public class LeaderboardManager
{
    // Main states available
    public enum SMStates
    {
        INITIAL = 0,
        LEADERBOARD = 1,
        TRANSACTION_FINISHED_OK = 2,
        /// <summary>
        /// NOK is set when the request reports a transport error; FAILED is set when a reply
        /// arrives, is not empty and parses to no records.
        /// </summary>
        TRANSACTION_FINISHED_NOK = 3,
        TRANSACTION_FINISHED_TIMEOUT = 4,
		TRANSACTION_FINISHED_FAILED = 5,
        TRANSACTION_FINISHED_INVALID_INPUT = 6,
        TRANSACTION_FINISHED_INVALID_HASH = 7

    }

    public static string FIELD_ERROR = "error";
    public static string FIELD_IDENTIFIER = "identifier";
    public static string FIELD_TRACK = "track";
    public static string FIELD_SCORE = "score";
    public static string FIELD_HASH = "hash";
    public static string FIELD_PLATAFORMA= "plataforma";

    private static LeaderboardManager _instance = null;

    /// <summary>
    /// Measured in seconds against Time.time, counted from when the request was created.
    /// </summary>
    private static int MAX_REQUEST_TIME = 30; // 30 seconds

    // Protocol stuff
    private static string PROTO_END="#end#";

    private const string LEADERBOARD_URL = "http://leaderboard.example/games/htr/smLeaderboard_android.php";

    // State machine stuff 
    private SMStates transactionState;

    // Requests
    private WWW _submit;

    // Track
    private string _track;

    // Score
    private string _score;
    
    // Tempo de espera na requisição
    private float _startTime;
    
    // Lista do resultado
    private ArrayList _leaderboard;

    // Private CTOR
    private LeaderboardManager()
    {
        _leaderboard = new ArrayList();
        _submit = null;
        _track = null;
        _score = null;
        transactionState = SMStates.INITIAL;
    }

    // Parse server response
    private ArrayList ParseLeaderboardRequest(string content)
    {
        // The reply is split into records at each PROTO_END, and each record into
        // semicolon-separated field=value pairs passed to Record.PopulateObject. For example,
        // "a=1;b=2#end#a=3#end#" gives two records. Pairs without '=' are skipped, and a null
        // reply gives an empty list.
        ArrayList data = new ArrayList();
	
        if (content != null)
        {
            int index = content.IndexOf(PROTO_END);

            while (index >= 0)
            {
                string item = content.Substring(0, index);

                Record record = new Record();
				
				foreach (string it in item.Split(';'))
				{
                	int sep = it.IndexOf('=');

                	if (sep >= 0)
					{                    
						string field = it.Substring(0, sep).Trim();
                    	string value = it.Substring(sep + 1).Trim();

						record.PopulateObject(field, value);
	                }
				} // end foreach

                data.Add(record);

                // Drops the record just read and its marker, so the next IndexOf finds the
                // following record.
                content = content.Substring(index + PROTO_END.Length);

                index = content.IndexOf(PROTO_END);
            }
        }
		
        return data;
    }

    // Testa se o checking do leaderboard já foi feito
    private void CheckingLeaderboard()
    {
        // The request is only built on the first poll, because CreateSubmit does nothing while
        // _submit is set; later polls just check progress.
        CreateSubmit(LEADERBOARD_URL);
        
        if (_submit.isDone)
        {
            if (_submit.error == null)
            {
				Encoding enc = Encoding.UTF8;
				
                _leaderboard = ParseLeaderboardRequest(enc.GetString(_submit.bytes));

                // Success means at least one record parsed, or the body was empty, which counts as
                // an empty leaderboard. A non-empty reply with no end markers is FAILED.
                if ((_leaderboard.Count > 0) || ((enc.GetString(_submit.bytes) != null) && (enc.GetString(_submit.bytes).Equals(string.Empty))))
                {
                    transactionState = SMStates.TRANSACTION_FINISHED_OK;
                }
                else
                {
                    transactionState = SMStates.TRANSACTION_FINISHED_FAILED;
                }
            }
            else
            {
                transactionState = SMStates.TRANSACTION_FINISHED_NOK;
            }
            
            // Clearing the request lets the next Leaderboard call build a fresh one instead of
            // reusing a finished request.
            _submit = null;
        }
        else
        {
            if (IsRequestTimeout())
            {
                transactionState = SMStates.TRANSACTION_FINISHED_TIMEOUT;
                _submit = null;
            }
        }
    }
    
    private bool IsRequestTimeout()
    {
        // Time.time follows Time.timeScale, so a zero time scale also stops this timeout from
        // advancing.
        return ((Time.time - _startTime) > MAX_REQUEST_TIME);
    }
    
    private void CreateSubmit(string url)
    {
        if (_submit == null) 
        {
            WWWForm form = new WWWForm();
            	
            // Each value is URL-escaped, then passed through HTRUtils.Encrypt. Track and score are
            // added only when set, and the platform field only on Android.
            form.AddField(FIELD_IDENTIFIER, HTRUtils.Encrypt(WWW.EscapeURL(iPhoneSettings.uniqueIdentifier)));
            form.AddField(FIELD_HASH, HTRUtils.Encrypt(WWW.EscapeURL(HTRUtils.Md5Sum("YOUR_HASH_SECRET"))));

            if (_track != null)
            {
                form.AddField(FIELD_TRACK, HTRUtils.Encrypt(WWW.EscapeURL(_track)));
            }

            if (_score != null)
            {
                form.AddField(FIELD_SCORE, HTRUtils.Encrypt(WWW.EscapeURL(_score)));
            }

			if (Application.platform == RuntimePlatform.Android)
			{
				form.AddField(FIELD_PLATAFORMA, "Android");
			}
			
            // Taken just before the request starts, so the timeout covers the whole request.
            _startTime = Time.time;
            _submit = new WWW(url, form);
        }
    }
    
    private void CleanAllFields()
    {
        _submit = null;
        _track = null;
        _score = null;
        _leaderboard.Clear();
    }

    #region Public methods

    // Instance accessor method
    public static LeaderboardManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LeaderboardManager();
        }

        return _instance;
    }

    // Leaderboard
    public void Leaderboard(string track, string bestLap)
    {       
        // Drops old results, inputs and any pending request. Entering LEADERBOARD makes the next
        // GetTransactionState poll send the request.
        CleanAllFields();

        _leaderboard.Clear();

        transactionState = SMStates.INITIAL;
        _track = track;
        _score = bestLap;
        
        transactionState = SMStates.LEADERBOARD;
    }

    // Get transaction info
    public SMStates GetTransactionState()
    {
        // Only LEADERBOARD does work. A finished state is returned unchanged until Leaderboard is
        // called again.
        switch (transactionState)
        {
            case SMStates.LEADERBOARD:
                CheckingLeaderboard();
                break;
        }

        return transactionState;
    }
    
    // Get lista do leaderboard
    public ArrayList GetLeaderboard()
    {
        // After an OK poll, this is the parser's new list, which replaces the list cleared in
        // Leaderboard.
        return _leaderboard;
    }

    #endregion
}
