/*
 * Imitates the game server offline. It keeps the player's energy, best score, level, experience
 * percent, coin and diamond as strings in PlayerPrefs and answers each request with a JSON string
 * shaped like a server reply. Most request methods first call UpdateEnergy, so energy regained
 * over time is counted before the reply is built. They then fill the energy fields, a one-player
 * friend list and global list, and a countdown. Reset deletes every PlayerPrefs key these methods
 * write, so later reads fall back to their defaults.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;
using System.Collections;

public class StandaloneManager : MonoBehaviour
{
    /// <summary>
    /// Seconds needed to regain one energy; 480 seconds is eight minutes.
    /// </summary>
    public static int period = 480;
    /// <summary>
    /// Base step of the experience curve: level L needs (2L-1) times this, so level 1 needs 100,
    /// level 2 needs 300 and level 3 needs 500.
    /// </summary>
    public static int expPerGame = 100;
    /// <summary>
    /// Diamonds that BuyEnergy charges for energyPackSize energy.
    /// </summary>
    public static int energyPackPrice = 5;
    public static int energyPackSize = 5;
    /// <summary>
    /// Diamonds that BuyExtraTime charges.
    /// </summary>
    public static int extraTimePrice = 3;

    public static void Reset()
    {
        // After deletion the readers use their defaults: energy 5 of 5, offset 0, level 1,
        // lastUpdate of now, and zero for score, percent, coin and diamond.
        Debug.Log("Reset Standalone Preferences");
        PlayerPrefs.DeleteKey("currentenergy");
        PlayerPrefs.DeleteKey("maxenergy");
        PlayerPrefs.DeleteKey("offset");
        PlayerPrefs.DeleteKey("lastUpdate");
        PlayerPrefs.DeleteKey("score");
        PlayerPrefs.DeleteKey("level");
        PlayerPrefs.DeleteKey("percent");
        PlayerPrefs.DeleteKey("coin");
        PlayerPrefs.DeleteKey("diamond");
    }

    /// <summary>
    /// Credits one energy for each full period elapsed since lastUpdate and carries the leftover
    /// seconds in offset, so partial periods are not lost between calls.
    /// </summary>
    public static void UpdateEnergy()
    {
        int currentenergy = int.Parse(PlayerPrefs.GetString("currentenergy", "5"));
        int maxenergy = int.Parse(PlayerPrefs.GetString("maxenergy", "5"));
        int offset = int.Parse(PlayerPrefs.GetString("offset", "0"));

        // With no stored time the default is now, so the first call sees zero elapsed seconds; the
        // time is written and parsed in DateTime's current-culture text form.
        var lastupdate = System.DateTime.Parse(PlayerPrefs.GetString("lastUpdate", System.DateTime.Now.ToString()));
        var now = System.DateTime.Now;
        System.TimeSpan timeDiff = now - lastupdate;
        // Example: 1000 seconds elapsed plus a stored offset of 100 gives diff 1100.
        int diff = (int)timeDiff.TotalSeconds + offset;

        if (currentenergy < maxenergy)
        {
            if (diff >= period)
            {
                // With period 480, diff 1100 adds 1100/480 = 2 energy, capped at maxenergy below.
                currentenergy += diff / period;
                if (currentenergy > maxenergy)
                {
                    currentenergy = maxenergy;
                }
            }

            // Leftover seconds are kept, so 1100 leaves offset 140; likewise, 300 seconds now and
            // 200 later add up to one energy with 20 seconds left over.
            offset = diff % period;
        }
        else
        {
            // At full energy no time is banked, so regaining starts fresh once energy is spent.
            offset = 0;
        }

        PlayerPrefs.SetString("currentenergy", currentenergy.ToString());
        PlayerPrefs.SetString("maxenergy", maxenergy.ToString());
        PlayerPrefs.SetString("offset", offset.ToString());
        // lastUpdate moves to now on every call, which is why the leftover seconds must live in
        // offset.
        PlayerPrefs.SetString("lastUpdate", now.ToString());
    }

    public static string GetInfo()
    {
        // Refreshes energy and then builds the info reply; only the energy keys change in storage.
        UpdateEnergy();
        // Starts from an empty JSON object decoded by the same library that encodes the reply at
        // the end.
        IDictionary res = (IDictionary)Prime31.Json.jsonDecode("{}");

        res["currentenergy"] = PlayerPrefs.GetString("currentenergy");
        res["maxenergy"] = PlayerPrefs.GetString("maxenergy");
        res["period"] = period.ToString();
        res["offset"] = PlayerPrefs.GetString("offset");

        Dictionary<string, string> myscore = new Dictionary<string, string>();
        // The player is always uid 1 named Me and is the only entry in both the friend list and
        // the global list.
        myscore["uid"] = "1";
        myscore["name"] = "Me";
        myscore["score"] = PlayerPrefs.GetString("score", "0");
        myscore["level"] = PlayerPrefs.GetString("level", "1");
        myscore["percent"] = PlayerPrefs.GetString("percent", "0");
        myscore["coin"] = PlayerPrefs.GetString("coin", "0");
        myscore["diamond"] = PlayerPrefs.GetString("diamond", "0");
        myscore["myscore"] = "True";
        // highscore mirrors the stored best score.
        myscore["highscore"] = myscore["score"];
        res["myscore"] = myscore;

        List<Dictionary<string, string>> friendlist = new List<Dictionary<string, string>>();
        friendlist.Add(myscore);
        res["friendlist"] = friendlist;

        Dictionary<string, string> mySingleScore = new Dictionary<string, string>();
        mySingleScore["uid"] = "1";
        mySingleScore["name"] = "Me";
        mySingleScore["score"] = PlayerPrefs.GetString("score", "0");
        mySingleScore["rank"] = "1";
        mySingleScore["myscore"] = "True";

        List<Dictionary<string, string>> global = new List<Dictionary<string, string>>();
        global.Add(mySingleScore);
        res["global"] = global;

        Dictionary<string, string> countdown = new Dictionary<string, string>();
        // The countdown fields are fixed at 99 in every reply from this class.
        countdown["days"] = "99";
        countdown["hours"] = "99";
        countdown["minutes"] = "99";
        countdown["seconds"] = "99";
        res["countdown"] = countdown;
		
		// Boolean true, unlike the other fields, which are all strings.
		res["standalone"] = true;

        return Prime31.Json.jsonEncode(res);
    }

    public static string PlayGame(int paidCoin, int paidDiamond)
    {
        // Charges one energy plus the coin and diamond paid to start a game.
        UpdateEnergy();

		IDictionary res = (IDictionary)Prime31.Json.jsonDecode("{}");
		
        res["currentenergy"] = PlayerPrefs.GetString("currentenergy");
        res["maxenergy"] = PlayerPrefs.GetString("maxenergy");
        res["period"] = period.ToString();
        res["offset"] = PlayerPrefs.GetString("offset");

        // The balances are read before the charge, and the paid amounts are subtracted from them
        // as given.
        int coin = int.Parse(PlayerPrefs.GetString("coin", "0"));
        int diamond = int.Parse(PlayerPrefs.GetString("diamond", "0"));

        Dictionary<string, string> countdown = new Dictionary<string, string>();
        countdown["days"] = "99";
        countdown["hours"] = "99";
        countdown["minutes"] = "99";
        countdown["seconds"] = "99";
        res["countdown"] = countdown;
		res["standalone"] = true;

        // Read after UpdateEnergy, so energy regained over time can be spent on this game.
        int curenergy = int.Parse(PlayerPrefs.GetString("currentenergy"));
        // Costs one energy and the coins and diamonds paid; at 0 nothing is charged and an error
        // object is added, which the reply checks treat as a failure.
        if (curenergy > 0)
        {
            // The reply carries the reduced energy, while maxenergy, period and offset keep their
            // refreshed values.
            res["currentenergy"] = (curenergy - 1).ToString();
            PlayerPrefs.SetString("currentenergy", res["currentenergy"].ToString());
            PlayerPrefs.SetString("coin", (coin - paidCoin).ToString());
            PlayerPrefs.SetString("diamond", (diamond - paidDiamond).ToString());
        }
        else
        {
            Dictionary<string, string> error = new Dictionary<string, string>();
            error["message"] = "Your energy's not ready yet.";
            res["error"] = error;
        }

        return Prime31.Json.jsonEncode(res);
    }

    public static string SendScore(string data)
    {
        // Expects data as score:coin:diamond:exp, for example "500:1:2:100", and updates the best
        // score, level, percent and balances.
        UpdateEnergy();

        // The data needs at least four colon-separated integers, or the split index or the parse
        // throws.
        int score = int.Parse(data.Split(':')[0]);
        int coin = int.Parse(data.Split(':')[1]);
        int diamond = int.Parse(data.Split(':')[2]);
        int expGain = int.Parse(data.Split(':')[3]);

        IDictionary res = (IDictionary)Prime31.Json.jsonDecode("{}");
        res["currentenergy"] = PlayerPrefs.GetString("currentenergy");
        res["maxenergy"] = PlayerPrefs.GetString("maxenergy");
        res["period"] = period.ToString();
        res["offset"] = PlayerPrefs.GetString("offset");

        Dictionary<string, string> myscore = new Dictionary<string, string>();
        myscore["uid"] = "1";
        myscore["name"] = "Me";
        myscore["score"] = PlayerPrefs.GetString("score", "0");
        myscore["level"] = PlayerPrefs.GetString("level", "1");
        myscore["percent"] = PlayerPrefs.GetString("percent", "0");
        myscore["coin"] = PlayerPrefs.GetString("coin", "0");
        myscore["diamond"] = PlayerPrefs.GetString("diamond", "0");
        myscore["myscore"] = "True";

        // Only a strictly higher score replaces the best; a tie sets no highscore flag and keeps
        // the old value.
        if (score > int.Parse(myscore["score"]))
        {
            res["highscore"] = "True";
            res["oldhighscore"] = myscore["score"];
            myscore["score"] = score.ToString();
            PlayerPrefs.SetString("score", myscore["score"]);
        }
        myscore["highscore"] = myscore["score"];

        int level = int.Parse(myscore["level"]);
        // Requirement of the current level; with expPerGame 100, level 2 needs 300.
        float currentLevelExp = (2 * level - 1) * expPerGame;
        // The stored percent is rounded up before it is turned back into experience. Example: at
        // level 2 with percent 40 and gain 100, 300 × 40 / 100 = 120, plus 100 gives 220, which is
        // below 300, so there is no level-up.
        float currentExp = currentLevelExp * Mathf.Ceil(float.Parse(myscore["percent"])) / 100f + expGain;

        // At most one level is gained per call; any surplus stays in currentExp even when it
        // exceeds the new requirement.
        if (currentExp >= currentLevelExp)
        {
            // A level-up also grants one diamond, stored before the earned coin and diamond are
            // added below.
            int curdiamond = int.Parse(PlayerPrefs.GetString("diamond", "0")) + 1;
            PlayerPrefs.SetString("diamond", curdiamond.ToString());
            myscore["diamond"] = PlayerPrefs.GetString("diamond", "0");

            level++;
            // Example: level 1 needs 100; 150 experience gives level 2 with 50 left, and 50/300
            // makes the percent about 16.67.
            currentExp -= currentLevelExp;
            currentLevelExp = (2 * level - 1) * expPerGame;
            myscore["level"] = level.ToString();
            PlayerPrefs.SetString("level", level.ToString());
            res["levelup"] = "True";
            
            int curenergy = int.Parse(res["currentenergy"].ToString());
            int maxenergy = int.Parse(res["maxenergy"].ToString());
            // Level-up refills energy to max but leaves alone any energy already at or above max.
            if (curenergy < maxenergy)
            {
                curenergy = maxenergy;
                PlayerPrefs.SetString("currentenergy", curenergy.ToString());
                res["currentenergy"] = PlayerPrefs.GetString("currentenergy");
            }
        }
        // The percent is of the level reached: after a level-up, of the new level's requirement.
        float percent = currentExp / currentLevelExp * 100;
        myscore["percent"] = percent.ToString();
        PlayerPrefs.SetString("percent", percent.ToString());

        // Earned amounts are added to myscore's values, which already include any level-up
        // diamond.
        int totalcoin = coin + int.Parse(myscore["coin"]);
        int totaldiamond = diamond + int.Parse(myscore["diamond"]);
        PlayerPrefs.SetString("coin", totalcoin.ToString());
        PlayerPrefs.SetString("diamond", totaldiamond.ToString());
        myscore["coin"] = PlayerPrefs.GetString("coin", "0");
        myscore["diamond"] = PlayerPrefs.GetString("diamond", "0");

        res["myscore"] = myscore;

        List<Dictionary<string, string>> friendlist = new List<Dictionary<string, string>>();
        friendlist.Add(myscore);
        res["friendlist"] = friendlist;

        Dictionary<string, string> mySingleScore = new Dictionary<string, string>();
        mySingleScore["uid"] = "1";
        mySingleScore["name"] = "Me";
        mySingleScore["score"] = PlayerPrefs.GetString("score", "0");
        mySingleScore["rank"] = "1";
        mySingleScore["myscore"] = "True";
        
        List<Dictionary<string, string>> global = new List<Dictionary<string, string>>();
        global.Add(mySingleScore);
        res["global"] = global;

        Dictionary<string, string> countdown = new Dictionary<string, string>();
        countdown["days"] = "99";
        countdown["hours"] = "99";
        countdown["minutes"] = "99";
        countdown["seconds"] = "99";
        res["countdown"] = countdown;

        return Prime31.Json.jsonEncode(res);
    }

    public static string ExchangeDiamond(int diamond)
    {
        // Energy is neither refreshed nor included in this reply, and the reply has no standalone
        // flag.
        IDictionary res = (IDictionary)Prime31.Json.jsonDecode("{}");

        int curdiamond = int.Parse(PlayerPrefs.GetString("diamond", "0"));
        int curcoin = int.Parse(PlayerPrefs.GetString("coin", "0"));

        // Only packs of 3, 10, 25, 50 and 120 diamonds trade, for 3000, 11000, 30000, 65000 and
        // 168000 coins.
        if (diamond == 3)
        {
            int coin = 3000;
            // Too few diamonds, or a pack size not listed, leaves the balances unchanged, and the
            // reply carries no error.
            if (curdiamond >= diamond)
            {
                PlayerPrefs.SetString("diamond", (curdiamond - diamond).ToString());
                PlayerPrefs.SetString("coin", (curcoin + coin).ToString());
            }
        }
        else if (diamond == 10)
        {
            int coin = 11000;
            if (curdiamond >= diamond)
            {
                PlayerPrefs.SetString("diamond", (curdiamond - diamond).ToString());
                PlayerPrefs.SetString("coin", (curcoin + coin).ToString());
            }
        }
        else if (diamond == 25)
        {
            int coin = 30000;
            if (curdiamond >= diamond)
            {
                PlayerPrefs.SetString("diamond", (curdiamond - diamond).ToString());
                PlayerPrefs.SetString("coin", (curcoin + coin).ToString());
            }
        }
        else if (diamond == 50)
        {
            int coin = 65000;
            if (curdiamond >= diamond)
            {
                PlayerPrefs.SetString("diamond", (curdiamond - diamond).ToString());
                PlayerPrefs.SetString("coin", (curcoin + coin).ToString());
            }
        }
        else if (diamond == 120)
        {
            int coin = 168000;
            if (curdiamond >= diamond)
            {
                PlayerPrefs.SetString("diamond", (curdiamond - diamond).ToString());
                PlayerPrefs.SetString("coin", (curcoin + coin).ToString());
            }
        }

        Dictionary<string, string> myscore = new Dictionary<string, string>();
        myscore["uid"] = "1";
        myscore["name"] = "Me";
        myscore["score"] = PlayerPrefs.GetString("score", "0");
        myscore["level"] = PlayerPrefs.GetString("level", "1");
        myscore["percent"] = PlayerPrefs.GetString("percent", "0");
        myscore["coin"] = PlayerPrefs.GetString("coin", "0");
        myscore["diamond"] = PlayerPrefs.GetString("diamond", "0");
        myscore["myscore"] = "True";

        res["myscore"] = myscore;

        Dictionary<string, string> countdown = new Dictionary<string, string>();
        countdown["days"] = "99";
        countdown["hours"] = "99";
        countdown["minutes"] = "99";
        countdown["seconds"] = "99";
        res["countdown"] = countdown;

        return Prime31.Json.jsonEncode(res);
    }

    public static string BuyEnergy()
    {
        // Refreshes energy and then spends energyPackPrice diamonds for energyPackSize energy.
        UpdateEnergy();

        IDictionary res = (IDictionary)Prime31.Json.jsonDecode("{}");

        res["currentenergy"] = PlayerPrefs.GetString("currentenergy");
        res["maxenergy"] = PlayerPrefs.GetString("maxenergy");
        res["period"] = period.ToString();
        res["offset"] = PlayerPrefs.GetString("offset");

        int curdiamond = int.Parse(PlayerPrefs.GetString("diamond", "0"));
        // With too few diamonds nothing changes, and no error is added to the reply.
        if (curdiamond >= energyPackPrice)
        {
            // Energy is added without the max cap, so 4 of 5 becomes 9, and UpdateEnergy then
            // regains nothing until it drops below max.
            PlayerPrefs.SetString("currentenergy", (int.Parse(res["currentenergy"].ToString()) + energyPackSize).ToString());
            res["currentenergy"] = PlayerPrefs.GetString("currentenergy");
            PlayerPrefs.SetString("diamond", (curdiamond - energyPackPrice).ToString());
        }

        Dictionary<string, string> myscore = new Dictionary<string, string>();
        myscore["uid"] = "1";
        myscore["name"] = "Me";
        myscore["score"] = PlayerPrefs.GetString("score", "0");
        myscore["level"] = PlayerPrefs.GetString("level", "1");
        myscore["percent"] = PlayerPrefs.GetString("percent", "0");
        myscore["coin"] = PlayerPrefs.GetString("coin", "0");
        myscore["diamond"] = PlayerPrefs.GetString("diamond", "0");
        myscore["myscore"] = "True";

        res["myscore"] = myscore;

        Dictionary<string, string> countdown = new Dictionary<string, string>();
        countdown["days"] = "99";
        countdown["hours"] = "99";
        countdown["minutes"] = "99";
        countdown["seconds"] = "99";
        res["countdown"] = countdown;
		
		res["standalone"] = true;
        return Prime31.Json.jsonEncode(res);
    }

    public static string BuyExtraTime()
    {
        IDictionary res = (IDictionary)Prime31.Json.jsonDecode("{}");

        int curdiamond = int.Parse(PlayerPrefs.GetString("diamond", "0"));
        // Deducts the price only when it is affordable; energy is neither refreshed nor reported.
        if (curdiamond >= extraTimePrice)
        {
            PlayerPrefs.SetString("diamond", (curdiamond - extraTimePrice).ToString());
        }

        Dictionary<string, string> myscore = new Dictionary<string, string>();
        myscore["uid"] = "1";
        myscore["name"] = "Me";
        myscore["score"] = PlayerPrefs.GetString("score", "0");
        myscore["level"] = PlayerPrefs.GetString("level", "1");
        myscore["percent"] = PlayerPrefs.GetString("percent", "0");
        myscore["coin"] = PlayerPrefs.GetString("coin", "0");
        myscore["diamond"] = PlayerPrefs.GetString("diamond", "0");
        myscore["myscore"] = "True";

        res["myscore"] = myscore;

        Dictionary<string, string> countdown = new Dictionary<string, string>();
        countdown["days"] = "99";
        countdown["hours"] = "99";
        countdown["minutes"] = "99";
        countdown["seconds"] = "99";
        res["countdown"] = countdown;
		
		res["standalone"] = true;
        return Prime31.Json.jsonEncode(res);
    }

    public static string GetReward(string data)
    {
        // Data is energy:coin:diamond, for example "1:200:0"; all three parts must parse as
        // integers.
        int energy = int.Parse(data.Split(':')[0]);
        int coin = int.Parse(data.Split(':')[1]);
        int diamond = int.Parse(data.Split(':')[2]);

        UpdateEnergy();

        IDictionary res = (IDictionary)Prime31.Json.jsonDecode("{}");

        // Reward energy is added on top of the refreshed value with no cap, as in BuyEnergy.
        res["currentenergy"] = (int.Parse(PlayerPrefs.GetString("currentenergy", "5")) + energy).ToString();
        PlayerPrefs.SetString("currentenergy", res["currentenergy"].ToString());
        // Reads back the stored string, so the reply matches what PlayerPrefs holds.
        res["currentenergy"] = PlayerPrefs.GetString("currentenergy");
        res["maxenergy"] = PlayerPrefs.GetString("maxenergy");
        res["period"] = period.ToString();
        res["offset"] = PlayerPrefs.GetString("offset");

        Dictionary<string, string> myscore = new Dictionary<string, string>();
        myscore["uid"] = "1";
        myscore["name"] = "Me";
        myscore["score"] = PlayerPrefs.GetString("score", "0");
        myscore["level"] = PlayerPrefs.GetString("level", "1");
        myscore["percent"] = PlayerPrefs.GetString("percent", "0");
        myscore["coin"] = PlayerPrefs.GetString("coin", "0");
        myscore["diamond"] = PlayerPrefs.GetString("diamond", "0");
        myscore["myscore"] = "True";
        res["myscore"] = myscore;

        // The coin and diamond rewards are added to the stored balances and written back at once.
        myscore["coin"] = (int.Parse(myscore["coin"]) + coin).ToString();
        PlayerPrefs.SetString("coin", myscore["coin"]);
        myscore["diamond"] = (int.Parse(myscore["diamond"]) + diamond).ToString();
        PlayerPrefs.SetString("diamond", myscore["diamond"]);

        Dictionary<string, string> countdown = new Dictionary<string, string>();
        countdown["days"] = "99";
        countdown["hours"] = "99";
        countdown["minutes"] = "99";
        countdown["seconds"] = "99";
        res["countdown"] = countdown;
        res["standalone"] = true;

        return Prime31.Json.jsonEncode(res);
    }
}
