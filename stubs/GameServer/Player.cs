// Stand-in of the game's server: what it keeps per user id (in memory) and the rules that change it:
// energy regeneration, level and experience, balances.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer {
	class Player {
		public const int MaxEnergy = 5;
		public const int EnergyPeriod = 480;	// seconds for one energy point, as offline (StandaloneManager)
		public const int ExpPerLevelStep = 100;	// a level needs (2*level-1)*100 experience

		public string id;
		public string name;
		public List<string> friends = new List<string>();
		public bool plays;			// listed in the rankings
		public bool hasRecord;		// progress known before the first regisUser
		public bool registered;
		public bool isFirst;		// the account was created by regisUser: the next getInfo says is_first

		public int coin;
		public int diamond;
		public int score;			// best score
		public int level = 1;
		public int exp;				// experience inside the current level
		public int energy = MaxEnergy;
		public DateTime energySince = DateTime.UtcNow;	// start of the running regeneration period

		public int dailyReward;		// day 1-4 of the next daily reward, 0 for none
		public DateTime rewardDate = DateTime.MinValue;	// UTC date the last daily reward was given
		public string lastFriendRank;	// sent once, then cleared
		public string lastGlobalRank;
		public Dictionary<string, string> bonusPowerUp;	// kept until a playGame uses it
		public Dictionary<string, DateTime> energySent = new Dictionary<string, DateTime>();

		public static int ExpNeeded(int level) {
			return (2 * level - 1) * ExpPerLevelStep;
		}

		public float percent {
			get { return exp * 100f / ExpNeeded(level); }
			set { exp = (int)Math.Round(ExpNeeded(level) * value / 100f); }
		}

		// Adds the energy regenerated since energySince, up to the maximum.
		public void UpdateEnergy(DateTime now) {
			if(energy < MaxEnergy) {
				int periods = (int)((now - energySince).TotalSeconds / EnergyPeriod);
				if(periods > 0) {
					energy = Math.Min(MaxEnergy, energy + periods);
					energySince = energySince.AddSeconds(periods * EnergyPeriod);
				}
			}
			if(energy >= MaxEnergy) {
				energySince = now;
			}
		}

		// Seconds already spent in the running period (the client counts period - offset down).
		public int EnergyOffset(DateTime now) {
			return energy < MaxEnergy ? (int)(now - energySince).TotalSeconds : 0;
		}

		// Adds experience; each level reached gives 1 diamond and refills energy. Returns whether the
		// level went up.
		public bool AddExp(int gain, DateTime now) {
			bool levelUp = false;
			exp += gain;
			while(exp >= ExpNeeded(level)) {
				exp -= ExpNeeded(level);
				level++;
				diamond++;
				if(energy < MaxEnergy) {
					energy = MaxEnergy;
					energySince = now;
				}
				levelUp = true;
			}
			return levelUp;
		}

		public string PercentText() {
			return Math.Round(percent, 2).ToString(CultureInfo.InvariantCulture);
		}
	}
}
