/*
 * Each static method logs its own name, with any argument appended, through
 * DebugHelper.EtceteraLog and has no other visible effect. ShowActivityView, AskForReview and
 * showBezelActivityViewWithLabel then call HideActivityView, which adds a second log entry. No
 * state is kept, so calls may come in any order.
 */
using UnityEngine;

public class EtceteraGeneric : MonoBehaviour
{
	public static void ShowActivityView()
	{	
		DebugHelper.EtceteraLog( "ShowActivityView" );
		HideActivityView();
	}
	
	
	public static void HideActivityView()
	{
		DebugHelper.EtceteraLog( "HideActivityView" );
	}
	
	
	public static void AskForReview()
	{
		DebugHelper.EtceteraLog( "AskForReview" );
		HideActivityView();
	}
	
	
	public static void SetBadgeCount( int badgeCount )
	{
		// No separator precedes the number, so a count of 5 logs as SetBadgeCount5.
		DebugHelper.EtceteraLog( "SetBadgeCount"+badgeCount );
	}
	
	public static void showBezelActivityViewWithLabel( string label )
	{
		// The label is appended with no separator, so a label of Loading logs as
		// showBezelActivityViewWithLabelLoading.
		DebugHelper.EtceteraLog( "showBezelActivityViewWithLabel"+label );
		HideActivityView();
	}
	
	public static void CheckForNotifications()
	{
		DebugHelper.EtceteraLog( "CheckForNotifications" );
	}
	
	
	public static void CancelNotification( int notificationID )
	{
		DebugHelper.EtceteraLog( "CancelNotification: " + notificationID );
	}
	
	
	/// <summary>
	/// Returns 0 for every input, and none of the arguments are read.
	/// </summary>
	public static int ScheduleNotification( long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int badgeCount, string sound, string launchImage )
	{
	 
		return 0;
	}
	
	public static void OnEnable()
	{
		DebugHelper.EtceteraLog( "OnEnable" );
	}
	
	
	public static void OnDisable()
	{
		DebugHelper.EtceteraLog( "OnDisable" );
	}
	
	public static void notificationReceivedEvent( string extraData )
	{
		// A null extraData concatenates as an empty string, so the entry then ends right after the
		// colon and space.
		DebugHelper.EtceteraLog( "notificationReceivedEvent: " + extraData );
	}
}
