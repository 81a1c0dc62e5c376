/*
 * Abstract base for turning a server reply into a MessageJSON from raw bytes or from text, plus
 * the key names that subclasses read from decoded replies and that RedeemManager sends as form
 * fields.
 */
using UnityEngine;

public abstract class ParseJSON {

	public static string FIELD_HASH = "hash";
	public static string FIELD_IDENTIFIER = "imei";
    public static string FIELD_CODE_REDEEM = "code";
	public static string FIELD_ERROR = "error";
	public static string FIELD_MSG_ERROR = "msgError";
	public static string FIELD_USER_NAME = "userName";
	public static string FIELD_GAME_ITEMS = "items";
    public static string FIELD_GAME_NAME = "game";	
	public static string FIELD_GAME_PRODUCT = "product";
	
    public abstract MessageJSON Parse(byte[] json);    
    public abstract MessageJSON Parse(string json);
}
