/*
 * Decodes the reply to a redeem request into a MessageJSON with the error code, error text, user
 * name and product; the byte overload decodes UTF-8 and passes the text on.
 */
using UnityEngine;
using System.Collections;

public class RequestRedeemParseJSON : ParseJSON {
	
	public RequestRedeemParseJSON(){}
	
	public override MessageJSON Parse(byte[] json){
		
		return Parse(System.Text.Encoding.UTF8.GetString(json));
	}

	public override MessageJSON Parse(string json){

		MessageJSON message = null;

        object decodedJSON = MiniParseJSON.JsonDecode(json);
        // Any result other than a Hashtable returns null, and RedeemManager then records the
        // transaction as failed.
        if (decodedJSON is Hashtable)
        {
            Hashtable objectSerialized = (Hashtable)decodedJSON; 

			message = new MessageJSON();

			int error = -1;
			int.TryParse(objectSerialized[FIELD_ERROR].ToString(), out error);
			message.error = error;

			message.msgError = (string)objectSerialized[FIELD_MSG_ERROR];

			message.userName = (string)objectSerialized[FIELD_USER_NAME];
			message.product = (string)objectSerialized[FIELD_GAME_PRODUCT];			
        }
		
		return message;
	}
}
