/*
 * Static event methods that each report an analytics event by writing one text message through
 * DebugHelper.FlurryLog. The class holds no state, so calls can come in any order and need no
 * setup first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flurry : MonoBehaviour
{

    public static void Initialize()
    {
        DebugHelper.FlurryLog("Initialize");
    }

    public static void Pass(string id, string type, string score)
    {
        // Type comes before id in the message, the reverse of the parameter order: Pass("3",
        // "RACE", "900") logs "Pass - PASS_RACE_3".
        DebugHelper.FlurryLog("Pass - PASS_" + type + "_" + id);

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("SCORE", score);
    }

    public static void Fail(string id, string position, string type, string score)
    {
        // Same pattern as Pass; position and score do not appear in the logged text.
        DebugHelper.FlurryLog("Fail - FAIL_" + type + "_" + id);

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("POSITION", position);
        parameters.Add("SCORE", score);
    }

    public static void CashEarnt(string type, string id, int amount)
    {
        // The message is fixed, so type, id and amount are not part of it.
        DebugHelper.FlurryLog("Cash Earnt");

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("AMOUNT", amount.ToString());
    }

    public static void Purchase(string id, string type)
    {
        DebugHelper.FlurryLog("Purchase");
    }

    public static void IAP(string id)
    {
        DebugHelper.FlurryLog("IAP");
    }

    public static void IAPFirst()
    {
        DebugHelper.FlurryLog("IAP First");
    }

    public static void RateApp()
    {
        DebugHelper.FlurryLog("RateApp");
    }

    public static void LAUNCH_FROM_PUSH(int flurryKey, int cash, int car)
    {
        // Ints concatenate as decimal text, so (2, 500, 1) logs "LAUNCH_FROM_PUSH_2_500_1".
        DebugHelper.FlurryLog("LAUNCH_FROM_PUSH_" + flurryKey + "_" + cash + "_" + car);
    }

    public static void EARN_ACHIEVEMENT(int AchievementID)
    {
        DebugHelper.FlurryLog("EARN_ACHIEVEMENT_" + AchievementID);
    }

    public static void UPLOAD_PHOTO(bool isFacebook)
    {
        // Any false input keeps TWITTER. No separator follows the prefix, so true logs
        // "UPLOAD_PHOTOFACEBOOK".
        string type = "TWITTER";
        if (isFacebook)
            type = "FACEBOOK";
        DebugHelper.FlurryLog("UPLOAD_PHOTO" + type);
    }

    public static void CRACKED_APP()
    {
        DebugHelper.FlurryLog("CRACKED_APP");
    }

    public static void ACCESS_LEADERBOARDS()
    {
        DebugHelper.FlurryLog("ACCESS_LEADERBOARDS");
    }

}
