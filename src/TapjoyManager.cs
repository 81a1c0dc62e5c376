/*
 * Wraps a native Android ad and points handler behind one lazily created instance. GetInstance
 * builds it and runs Init, which on Android gets the handler through a plugin invoker and reads
 * the screen density; on other platforms every call is a no-op or returns false, empty or the
 * cached total. Requests run asynchronously. A Request method only sends the call, and the caller
 * then polls DidResponseReceived or DidRequestFailed with the matching k constant. A received
 * response sets the flags that the Show methods need, or refreshes the cached point total.
 */
using UnityEngine;


//
// Gerencia TAPJOY 
//
public class TapjoyManager 
{
	/// <summary>
	/// These are distinct bit values, but both polling methods match exact values, so a combined
	/// value such as 3 hits no case and reads as no response and no failure.
	/// </summary>
	public const int kRequestFeaturedApp	= 1 << 0;
	public const int kRequestDisplayAd		= 1 << 1;
	public const int kRequestGetPoints		= 1 << 2;
	public const int kRequestSpendPoints	= 1 << 3;
	public const int kRequestAwardPoints	= 1 << 4;
	
	private static TapjoyManager _instance;
	
	private AndroidJavaObject tapjoyConnectObject;

	private bool platformIsAndroid = false;
	/// <summary>
	/// Within this class both flags are only ever set to true, once DidResponseReceived sees the
	/// matching data.
	/// </summary>
	private bool canShowFeaturedApp = false;
	private bool canDisplayAd = false;
	
	/// <summary>
	/// Cached point balance, which stays 0 until a get, spend or award response has been polled.
	/// </summary>
	private int totalTapPoints = 0;
	
	/// <summary>
	/// Screen density is 1 off Android; it only scales the banner width in the three-argument
	/// ShowBannerAd.
	/// </summary>
	private float screenMetrics = 1f;

	/// <summary>
	/// An explicit static constructor, even an empty one, keeps the type from being marked
	/// beforefieldinit, so static fields are not initialised early.
	/// </summary>
	static TapjoyManager() 
	{
	}
	
	/// <summary>
	/// The private constructor means GetInstance is the only way to get an instance.
	/// </summary>
	TapjoyManager()
	{
	}
	
	public static TapjoyManager GetInstance()
	{
		if ( _instance == null )
		{
			_instance = new TapjoyManager( );
			_instance.Init( );
		}
		
		return _instance;
	}
	
	protected void Init( )
	{
		//Por enquanto o Tapjoy so possui plugin para Android
		if ( Application.platform == RuntimePlatform.Android ) 
		{
			// Attaches the current thread to the JVM before any Java object is used, as JNI calls
			// need an attached thread.
			AndroidJNI.AttachCurrentThread();
			AndroidJavaClass invokerClass = new AndroidJavaClass( "com.galbelor.plugins.Invoker" );
			
			AndroidJavaObject invoker = invokerClass.CallStatic< AndroidJavaObject >( "getInvoker" );
			
			tapjoyConnectObject = invoker.Call< AndroidJavaObject >( "getTapjoyConnectHandler" );
			
			invokerClass = new AndroidJavaClass( "com.galbelor.htr.HTRActivity" );
			screenMetrics = invokerClass.CallStatic< float >( "GetScreenDensity" );
			
			platformIsAndroid = true;
		}
	}
	
	/// <summary>
	/// Returns true once the request is sent, not when the points are spent; the outcome comes
	/// through DidResponseReceived(kRequestSpendPoints). Without network access nothing is sent.
	/// </summary>
	public bool RequestSpendTapPoints( int amount )
	{
		if ( platformIsAndroid == false )
			return false;
			
		if ( Application.internetReachability == NetworkReachability.NotReachable )
			return false;
			
		tapjoyConnectObject.Call( "spendTapPoints", amount );
		return true;
	}
	
	public bool RequestAwardTapPoints( int amount )
	{
		if ( platformIsAndroid == false )
			return false;
			
		if ( Application.internetReachability == NetworkReachability.NotReachable )
			return false;
			
		tapjoyConnectObject.Call( "awardTapPoints", amount );
		return true;
	}
	
	public bool RequestGetTapPoints( )
	{
		if ( platformIsAndroid == false )
			return false;
			
		if ( Application.internetReachability == NetworkReachability.NotReachable )
			return false;
			
		tapjoyConnectObject.Call( "getTapPoints" );
		return true;
	}
	
	public bool RequestDisplayAd( )
	{
		if ( platformIsAndroid == false )
			return false;
			
		if ( Application.internetReachability == NetworkReachability.NotReachable )
			return false;
			
		tapjoyConnectObject.Call( "getDisplayAd" );
		return true;
	}
	
	public bool RequestGetFeaturedApp( )
	{
		if ( platformIsAndroid == false )
			return false;
			
		if ( Application.internetReachability == NetworkReachability.NotReachable )
			return false;
			
		tapjoyConnectObject.Call( "getFeaturedApp" );
		return true;
	}
	
	public void SetFeaturedAppDisplayCount( int count )
	{
		if ( platformIsAndroid == false )
			return;
		
		tapjoyConnectObject.Call( "setFeaturedAppDisplayCount", count );
	}
	
	/// <summary>
	/// Works only after a featured-app response has been seen; before that it returns false without
	/// calling the handler.
	/// </summary>
	public bool ShowFeaturedAppFullScreen( )
	{
		if ( platformIsAndroid == false )
			return false;
			
		if ( canShowFeaturedApp )
		{
			tapjoyConnectObject.Call( "showFeaturedAppFullScreenAd" );
			return true;
		}
			
		return false;
	}
	
	public bool ShowBannerAd( int posX, int posY, int wid, int hei )
	{
		if ( platformIsAndroid == false )
			return false;
			
		if ( canDisplayAd )
		{
			tapjoyConnectObject.Call( "setBannerAdPosition", posX, posY );
			tapjoyConnectObject.Call( "setBannerAdDesiredSize", wid, hei );
			tapjoyConnectObject.Call( "showBannerAd" );
			return true;
		}
			
		return false;
	}
	
	/// <summary>
	/// The width is scaled by screen density and truncated, so 320 at density 1.5 gives 480; unlike
	/// the four-argument overload, no height is passed.
	/// </summary>
	public bool ShowBannerAd( int posX, int posY, int wid )
	{
		if ( platformIsAndroid == false )
			return false;
		
		if ( canDisplayAd )
		{
			tapjoyConnectObject.Call( "setBannerAdPosition", posX, posY );
			tapjoyConnectObject.Call( "setBannerAdDesiredSize", (int) ( wid * screenMetrics) );
			tapjoyConnectObject.Call( "showBannerAd" );
			return true;
		}
		
		return false;
	}
	
	public void RemoveBannerAd( )
	{
		if ( platformIsAndroid == false )
			return;
		
		tapjoyConnectObject.Call( "removeBannerAd" );
	}
	
	public void HideBannerAd( )
	{
		if ( platformIsAndroid == false )
			return;
			
		tapjoyConnectObject.Call( "hideBannerAd" );
	}
	
	public bool ShowOffers( )
	{
		if ( platformIsAndroid == false )
			return false;
			
		if ( Application.internetReachability == NetworkReachability.NotReachable )
			return false;
			
		tapjoyConnectObject.Call( "showOffers" );
		return true;
	}
	
	/// <summary>
	/// Returns the cached total with no native call; polling a points request refreshes it.
	/// </summary>
	public int GetTotalTapPoints( )
	{
		return totalTapPoints;
	}
	
	public string GetTapjoyVersion( )
	{
		if ( platformIsAndroid == false )
			return string.Empty;
			
		return tapjoyConnectObject.Call< string >( "getTapjoyVersion" );
	}
	
	public void ActionComplete( string actionID )
	{
		if ( platformIsAndroid == false )
			return;
		
		tapjoyConnectObject.Call( "actionComplete", actionID );
		Debug.Log( "tapjoy action completa - complete race" );
	}
	
	public void EnableLogging( bool enable )
	{
		if ( platformIsAndroid == false )
			return;
			
		AndroidJavaClass tapjoyLog = new AndroidJavaClass( "com.tapjoy.TapjoyLog" );
		tapjoyLog.CallStatic( "enableLogging", enable );
	}
	
	/// <summary>
	/// Off Android every request reports failure, while DidResponseReceived reports no response; an
	/// unknown request code returns false.
	/// </summary>
	public bool DidRequestFailed( int request )
	{
		if ( platformIsAndroid == false )
			return true;
		
		bool failed = false;
		
		switch ( request )
		{
			case kRequestFeaturedApp:
				failed = tapjoyConnectObject.Call< bool >( "didFailedFeaturedAppData" );
				break;
			
			case kRequestDisplayAd:
				failed = tapjoyConnectObject.Call< bool >( "didFailedDisplayAdData" );
				break;
			
			case kRequestGetPoints:
				failed = tapjoyConnectObject.Call< bool >( "didFailedGetTapPointsData" );
				break;
					
			case kRequestSpendPoints:
				failed = tapjoyConnectObject.Call< bool >( "didFailedSpendTapPointsData" );
				break;

			case kRequestAwardPoints:
				failed = tapjoyConnectObject.Call< bool >( "didFailedAwardTapPointsData" );
				break;
		}
		
		return failed;
	}
	
	/// <summary>
	/// For the three points requests, a true result also copies the handler's current total into
	/// totalTapPoints.
	/// </summary>
	public bool DidResponseReceived( int request )
	{
		if ( platformIsAndroid == false )
			return false;
			
		bool response = false;
		
		switch ( request )
		{
			case kRequestFeaturedApp:
				response = tapjoyConnectObject.Call< bool >( "didReceiveFeaturedAppData" );
				if ( response )
					canShowFeaturedApp = true;
			
				break;
			
			case kRequestDisplayAd:
				response = tapjoyConnectObject.Call< bool >( "didReceiveDisplayAdData" );
				if ( response )
					canDisplayAd = true;
				
				break;
			
			case kRequestGetPoints:
				response = tapjoyConnectObject.Call< bool >( "didReceiveGetTapPointsData" );
				if ( response )
					totalTapPoints = tapjoyConnectObject.Call< int >( "getTapPointsTotal" );
						
				break;
					
			case kRequestSpendPoints:
				response = tapjoyConnectObject.Call< bool >( "didReceiveSpendTapPointsData" );
				if ( response )
					totalTapPoints = tapjoyConnectObject.Call< int >( "getTapPointsTotal" );
				
				break;

			case kRequestAwardPoints:
				response = tapjoyConnectObject.Call< bool >( "didReceiveAwardTapPointsData" );
				if ( response )
					totalTapPoints = tapjoyConnectObject.Call< int >( "getTapPointsTotal" );
				
				break;
		}
		
		return response;
	}
	
}
