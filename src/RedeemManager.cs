using UnityEngine;

public class RedeemManager : MonoBehaviour {

	private const string REQUEST_REDEEM_URL = "http://www.redeem-server.example/games/redeem/request_redeem.php";
	private const string REQUEST_REDEEM_DONE_URL = "http://www.redeem-server.example/games/redeem/request_redeem_done.php";

	/// <summary>
	/// The order matters: IsDone treats every value from TRANSACTION_FINISHED_OK onward as
	/// finished.
	/// </summary>
	public enum SMStates	{
		INITIAL=0, 				//initial state before some transaction ocurr		
		REQUEST_REDEEM, 	  	//querying user cash			
		REQUEST_REDEEM_DONE,	//confirm transation from client finished ok
		TRANSACTION_FINISHED_OK, //query finished sucessfull		
		TRANSACTION_FINISHED_TIMEOUT, //query timeout		
		TRANSACTION_FINISHED_FAILED, //some error from server side occurr
	}	
	
	private static int MAX_REQUEST_TIME = 30; 

	private MessageJSON _message;
	private SMStates transactionState;
	private ParseJSON _json;
    private WWW _submit;
	
	private float _startTime;
	
	private string _gameName;
	private string _redeem;
	private string _gameItems;
	
	private string _url;

	/// <summary>
	/// Polls the request once per call. The request is only created on the first poll, so nothing
	/// is sent until IsDone is called.
	/// </summary>
	private void CheckingServerResponse(){
		
		CreateSubmit();
		// A finished request is handled even after MAX_REQUEST_TIME; the timeout only applies
		// while the request is still pending.
		if (_submit.isDone){
            if (_submit.error == null)
            {
				byte[] data = _submit.bytes;				
				// Runs before parsing, so a subclass sees the raw reply even when parsing returns
				// null.
				BeforeParseRequest(data);
				MessageJSON message = _json.Parse(data);
				if(message != null){
					_message = message;
					transactionState = SMStates.TRANSACTION_FINISHED_OK;
				}
				else
					transactionState = SMStates.TRANSACTION_FINISHED_FAILED;
            }
            else
            {
                print(_submit.error);
                transactionState = SMStates.TRANSACTION_FINISHED_FAILED;
            }
        }
        else if(IsRequestTimeout())
            transactionState = SMStates.TRANSACTION_FINISHED_TIMEOUT;		
	}
	
	private bool IsRequestTimeout(){
		// Measured in scaled game seconds from when the request was sent, so it stops advancing
		// while Time.timeScale is 0.
		float timeElapsed = Time.time - _startTime;
		return ( timeElapsed > MAX_REQUEST_TIME);
	}
	
	private void CreateSubmit(){
		// Only one request is built per transaction. CleanAllFields nulls _submit so that the next
		// transaction can build a new one.
		if(_submit == null){
		WWWForm form = new WWWForm();
			form.AddField(ParseJSON.FIELD_HASH, "DEFINIR_UM_HASH_CODE");
			form.AddField(ParseJSON.FIELD_IDENTIFIER, SystemInfo.deviceUniqueIdentifier);			
			// Null arguments are left out of the form rather than sent empty.
			if(_gameName != null)
				form.AddField(ParseJSON.FIELD_GAME_NAME, _gameName);
			if(_redeem != null)
				form.AddField(ParseJSON.FIELD_CODE_REDEEM, _redeem);			
			if(_gameItems != null)
				form.AddField(ParseJSON.FIELD_GAME_ITEMS, _gameItems);
				
			_startTime = Time.time;
			_submit = new WWW(_url, form);
		}
	}
	
	private void CleanAllFields(){
		transactionState = SMStates.INITIAL;
		_submit = null;
		_message = null;
		_json = null;
		_gameName = null;
		_url = null;
		_redeem = null;
		_gameItems = null;
	}

	private void UpdateTransactionState(){
		
		switch (transactionState)
        {
            case SMStates.INITIAL:
                break;

            case SMStates.REQUEST_REDEEM:
            case SMStates.REQUEST_REDEEM_DONE:
                CheckingServerResponse();
                break;
		}
		
	}
	

	public void RequestRedeem(string gameName, string redeem, string items){
		
		// Clearing first drops any pending request and the previous message. GetMessage then
		// returns null until the new reply is parsed.
		CleanAllFields();
		
		_json = new RequestRedeemParseJSON();
		
		_gameName = gameName;
		_redeem = redeem;		
		_gameItems = items;
		_url = REQUEST_REDEEM_URL;
		
		transactionState = SMStates.REQUEST_REDEEM;
	}
	
	public void RequestRedeemDone(string redeem){
		
		CleanAllFields();
		
		_json = new RequestRedeemDoneParseJSON();
		_redeem = redeem;		
		_url = REQUEST_REDEEM_DONE_URL;
		
		transactionState = SMStates.REQUEST_REDEEM_DONE;
	}
	
	/// <summary>
	/// Verified if the transaction finished
	/// or timeout
	/// </summary>
	public bool IsDone(){
		UpdateTransactionState();
		
		// INITIAL counts as done, so a caller polling with no transaction started does not wait
		// forever.
		return transactionState == SMStates.INITIAL || transactionState >= SMStates.TRANSACTION_FINISHED_OK;
	}
	
	/// <summary>
	/// Does not verify if transaction finished. If the query
	/// is not ready, the message at this point
	/// has null object. Do it before acess or verified
	/// if query done with: 
	/// if(IsDone()) {...}
	/// if the message not null, and with some status, transaction finished
	/// </summary>
	/// <returns>a geat message or null</returns>
	public MessageJSON GetMessage(){
		return _message;
	}
	
	/// <summary>
	///	This method will be called just before the serialization of message. Subclasses that
	/// what to save the result of request, can override this method.
	/// </summary>
	/// <param name = "data">the data response</param>	
	public virtual void BeforeParseRequest(byte[] data){}	
}
