using System;

///<summary>
///Represents a message from server. The information on this
///message is not a complete query. It is just
///the minimal to indicate what is happening.
///Ex: in invalid hash, some portion of database query will
///be available and other not
///</summary>
public class MessageJSON : ICloneable{
	
	///<summary>
	///Status message. Send by server if some
	///error occour
	///</summary>
	public string msgError = string.Empty;
	
	///<summary>
	///Flag that indicates error.
	///</summary>
	public int error = -1;
		
	///<summary>
	///Representes user name
	///</summary>
	public string userName = string.Empty;

	///<summary>
	///Representes the product in game
	///that user wants to buy.
	///Ex: 2500_coins, 2000_coins, 1500_coins, 1000_coins
	///</summary>
	public string product = string.Empty;	
		
	/// <summary>
	/// Builds a new instance with all four fields copied. A field added to this class must also be
	/// copied here, or clones will keep its default.
	/// </summary>
	public object Clone()
	{
		MessageJSON message = new MessageJSON();
		message.msgError = this.msgError;
		message.error = this.error;
		message.userName = this.userName;
		message.product = this.product;		
		return message;
	}
}
