/*
 * Turns in-app purchase results into game rewards. BuyCoinPack starts a purchase through
 * BillingFacade on Android, or only records the item elsewhere. Update polls the shared static
 * BillingFacadeObject state each frame, maps the first purchased product name to an ItemToBuy, and
 * grants it through ProcessItemBought. It then shows the "EARNED COINS" panel with the message
 * text. A name leaves purchasedList only when its grant succeeded.
 */
using UnityEngine;


public class MenuStore : MonoBehaviour
{
	/// <summary>
	/// Numbering starts at 1, so 0 means no item or an unknown one; the int casts in BuyCoinPack
	/// and GetPackName depend on these values, which run from 1 to 8.
	/// </summary>
	public enum ItemToBuy
	{
		BasicCoinsPack = 1,
		GreatCoinsPack,
		RichCoinsPack,
		MillionaireCoinsPack,
		PresidentialCoinsPack,
		SupremeCoinsPack,
		TrackSet1,
		TestePack
	};

	/// <summary>
	/// Product identifiers are sent to billing and matched back in GetItemIDByName; they must stay
	/// constants because they are used as switch case labels.
	/// </summary>
	const string BASIC_COINS_PACK =			"com.galbelor.htr.basic_coins_pack";
	const string GREAT_COINS_PACK =			"com.galbelor.htr.great_coins_pack";
	const string RICH_COINS_PACK =			"com.galbelor.htr.rich__coins_pack";
	const string MILLIONAIRE_COINS_PACK =	"com.galbelor.htr.millionaire_coins_pack";
	const string PRESIDENTIAL_COINS_PACK =	"com.galbelor.htr.presidential_coins_pack";
	const string SUPREME_COINS_PACK =		"com.galbelor.htr.supreme_coins_pack";
	const string EXTRA_TRACK_SET_1 =		"com.galbelor.htr.trackset1";
	const string TESTE_PACK =				"com.galbelor.htr.test001"; //Compra de teste 

	ItemToBuy itemToBuy = 0;
	bool checkTransaction;
	private float time;
	private float timeout; 
	private bool errorProblemItunes;
	private  float timerToShowErrorMessage=0 ;

	public GameObject[] locks;
	public UIPanelManager panelManager;
	public SpriteText earnedMessage;

	void Start( )
	{
		checkTransaction = false;
		errorProblemItunes = false;
		timerToShowErrorMessage=0f;
	}
	
	void Update( )
	{
		// Polling pauses while the result panel is current, so only one outcome is handled each
		// time the panel is shown.
		if ( panelManager.CurrentPanel.name != "EARNED COINS" )
		{
			
				if ( Application.isEditor )
				{
					// In the editor, a pending checkTransaction or any queued purchase is granted
					// at once; itemToBuy keeps the value BuyCoinPack stored unless the queue
					// supplies a name.
					if ( checkTransaction || BillingFacadeObject.purchasedList.Count >0 )
					{
						print( "Transacao finalizada com sucesso (MODO EDITOR)" );

						if ( BillingFacadeObject.purchasedList.Count >0 ) {
							itemToBuy = GetItemIDByName(BillingFacadeObject.purchasedList[0]);
						}

						if ( ProcessItemBought( ) )
						{
							errorProblemItunes = false;

							// The queue head is dropped and status reset only after a successful
							// grant, so an ungranted name stays queued.
							if ( BillingFacadeObject.purchasedList.Count >0 )
								BillingFacadeObject.purchasedList.RemoveAt (0);

							BillingFacadeObject.status = BillingFacadeObject.Estado.IDLE;
						}
							
						checkTransaction = false;

						panelManager.BringIn( "EARNED COINS" );
						return;
					}
				}

				if ( BillingFacadeObject.status == BillingFacadeObject.Estado.SUCESSO || 
					 BillingFacadeObject.status == BillingFacadeObject.Estado.CANCELADO || 
					 BillingFacadeObject.status == BillingFacadeObject.Estado.FALHA	||
					 BillingFacadeObject.purchasedList.Count >0
					)
				{
					//Sucesso
					if ( BillingFacadeObject.status == BillingFacadeObject.Estado.SUCESSO || 
						 BillingFacadeObject.purchasedList.Count >0
						) {
						print( "Transacao finalizada com sucesso " );

						// este item eh comprado infinitas vezes pois nao possui restore
						if ("com.galbelor.htr.test"== BillingFacadeObject.purchasedList[0]){
							BillingFacadeObject.purchasedList.RemoveAt(0);
							return;
						}	

						itemToBuy = GetItemIDByName(BillingFacadeObject.purchasedList[0]);

						if ( ProcessItemBought( ) )
						{
							errorProblemItunes = false;
							BillingFacadeObject.purchasedList.RemoveAt(0);
						} 

					}
					else //Falha ou Cancelado
					{
						print( "Transacao finalizada com erro: " );
						
						errorProblemItunes = true;
						timerToShowErrorMessage =0; 

						earnedMessage.Text = "AN ERROR OCCURED WHILE\nPROCESSING YOUR PURCHASE.";
					}	

					// Resetting to IDLE after every outcome keeps the same status from being
					// handled again on the next frame.
					BillingFacadeObject.status = BillingFacadeObject.Estado.IDLE;
					checkTransaction = false;
					
					panelManager.BringIn( "EARNED COINS" );

				}
		}
	}

	private bool ProcessItemBought( )
	{
		// Coin packs set coinsToEarn above zero; TrackSet1 leaves it at 0, which later selects the
		// track-set message instead of the coin message.
		uint coinsToEarn = 0;
		bool result = false;
	
		
		// Values with no case, such as 0 or TestePack, leave result false and end in the
		// invalid-item message.
		switch ( itemToBuy )
		{
			case ItemToBuy.BasicCoinsPack:
				coinsToEarn = 30000;
				result = true;
				break;
				
			case ItemToBuy.GreatCoinsPack:
				coinsToEarn = 70000;
				result = true;
				break;
				
			case ItemToBuy.RichCoinsPack:
				coinsToEarn = 160000;
				result = true;
				break;
				
			case ItemToBuy.MillionaireCoinsPack:
				coinsToEarn = 350000;
				result = true;
				break;
			
			case ItemToBuy.PresidentialCoinsPack:
				coinsToEarn = 1000000;
				result = true;
				break;
			
			case ItemToBuy.SupremeCoinsPack:
				coinsToEarn = 2000000;
				result = true;
				break;
			
			case ItemToBuy.TrackSet1:
				// The unlock is stored in PlayerPrefs and mirrored in
				// TrackEditor.extraSetUnlocked; the first lock object is hidden if one is
				// assigned.
				PlayerPrefs.SetInt( "editorExtraSet1", 1 );
				
				if ( locks.Length >= 1 )
					locks[ 0 ].SetActiveRecursively( false );
					
				TrackEditor.extraSetUnlocked[ 0 ] = true;
				result = true;
				break;
		}

		if ( result )
		{
			if ( coinsToEarn > 0 )
			{
				MainScript.addToGrana( coinsToEarn );
				
				// The total is saved right after the addition; the largest pack, 2000000, fits in
				// the int cast.
				PlayerPrefs.SetInt( "grana", (int) MainScript.getGrana( ) );
				earnedMessage.Text = "CONGRATULATIONS! YOU\nEARNED " + coinsToEarn + " COINS!";
			}
			else
			{
				// Turns the item into a 1-based set number: TrackSet1 is 7, so 1 + 7 - 7 = 1.
				int v = ( 1 + ( (int) itemToBuy ) - (int) ItemToBuy.TrackSet1 );
				earnedMessage.Text = "CONGRATULATIONS! THE\nTRACK PIECE SET " +  v + "\nIS AVAILABLE IN EDITOR!";
			}
			
			SendStatistics.send( GetPackName( (int) itemToBuy ) );
		}
		else
		{
			earnedMessage.Text = "AN ERROR OCCURED WHILE\nPROCESSING YOUR PURCHASE.\nINVALID ITEM.";
		}
		
		return result;
	}
	
	
	/// <summary>
	/// Returns false only when the Android billing call refuses the request, and then itemToBuy and
	/// checkTransaction stay unchanged.
	/// </summary>
	public bool BuyCoinPack(int packID)
	{

		string pack = GetPackName( packID );
		
		print("Calling BuyCoinsPack()"); 

		if (Application.platform == RuntimePlatform.Android)
		{
			SendStatistics.send("TryBuy_"+pack);
			BillingFacadeObject.status= BillingFacadeObject.Estado.PROCESSANDO;
			
			time = 0;
			timeout = 15; 
			
			if (BillingFacade.getInstance().buy(pack)==false){
					return false; 
			}
		}
		
		itemToBuy = (ItemToBuy) packID;
		
		checkTransaction = true;
		
		return true;
	}

	private string GetPackName( int packID )
	{
		string pack = string.Empty;

		switch ( packID )
		{
			case (int) ItemToBuy.BasicCoinsPack:
				pack = BASIC_COINS_PACK;
				break;
				
			case (int) ItemToBuy.GreatCoinsPack: 
				pack = GREAT_COINS_PACK;
				break;
				
			case (int) ItemToBuy.RichCoinsPack:
				pack = RICH_COINS_PACK;
				break;
				
			case (int) ItemToBuy.MillionaireCoinsPack:
				pack = MILLIONAIRE_COINS_PACK;
				break;
			
			case (int) ItemToBuy.PresidentialCoinsPack:
				pack = PRESIDENTIAL_COINS_PACK;
				break;
			
			case (int) ItemToBuy.SupremeCoinsPack:
				pack = SUPREME_COINS_PACK;
				break;
			
			case (int) ItemToBuy.TrackSet1:
				pack = EXTRA_TRACK_SET_1;
				break;
			case (int) ItemToBuy.TestePack:
				pack = TESTE_PACK; 
			    break;
			default:
				return null;
		}
		
		return pack;
	}

	/// <summary>
	/// Does the reverse of GetPackName; any name with no match, including null, yields 0 cast to
	/// ItemToBuy.
	/// </summary>
	public static ItemToBuy GetItemIDByName(string packName)
	{

				switch(packName)
				{
					case BASIC_COINS_PACK:
						return ItemToBuy.BasicCoinsPack;

					case GREAT_COINS_PACK: 
						return ItemToBuy.GreatCoinsPack;

					case RICH_COINS_PACK:
						return ItemToBuy.RichCoinsPack;

					case MILLIONAIRE_COINS_PACK:
						return ItemToBuy.MillionaireCoinsPack;

			  case PRESIDENTIAL_COINS_PACK:
						return ItemToBuy.PresidentialCoinsPack;
					
				  case SUPREME_COINS_PACK:
						return ItemToBuy.SupremeCoinsPack;
					
					case EXTRA_TRACK_SET_1:
						return ItemToBuy.TrackSet1;
				case TESTE_PACK:
						return ItemToBuy.TestePack;

				default:
						return 0;
				}
	}

	
}
