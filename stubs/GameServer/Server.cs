// Stand-in of the game's server: the users from the data file (the Facebook stand-in's test users plus
// the server's own fields) and one handler per path Socket.cs uses. Replies have the shapes
// StandaloneManager builds; numbers the client reads "as string" are strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer {
	class Server {
		const int SendEnergyPeriod = 3600;	// seconds before the same friend can be sent a heart again
		const int EnergyPackPrice = 5;
		const int EnergyPackSize = 5;
		const int ExtraTimePrice = 3;
		static readonly Dictionary<int, int> coinPacks = new Dictionary<int, int> {
			{ 3, 3000 }, { 10, 11000 }, { 25, 30000 }, { 50, 65000 }, { 120, 168000 }
		};
		// What each daily reward day credits (coins, diamonds). The game's amounts are not in the
		// code (they were in the panel's art), so these are the stand-in's own.
		static readonly int[,] dailyRewards = { { 1000, 0 }, { 2000, 0 }, { 3000, 0 }, { 0, 3 } };

		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		readonly int errorMode;

		public Server(string dataFile, int errorMode) {
			this.errorMode = errorMode;
			using(JsonDocument doc = JsonDocument.Parse(File.ReadAllText(dataFile))) {
				foreach(JsonElement user in doc.RootElement.GetProperty("users").EnumerateArray()) {
					Player p = new Player();
					p.id = Text(user, "id");
					p.name = Text(user, "name") ?? string.Empty;
					JsonElement plays;
					p.plays = user.TryGetProperty("plays", out plays) && plays.ValueKind == JsonValueKind.True;
					JsonElement friends;
					if(user.TryGetProperty("friends", out friends)) {
						foreach(JsonElement friend in friends.EnumerateArray()) {
							p.friends.Add(friend.ToString());
						}
					}
					JsonElement record;
					foreach(string field in new[] { "coin", "diamond", "score", "level", "percent", "energy" }) {
						p.hasRecord |= user.TryGetProperty(field, out record);
					}
					p.coin = (int)Number(user, "coin", 0);
					p.diamond = (int)Number(user, "diamond", 0);
					p.score = (int)Number(user, "score", 0);
					p.level = Math.Max(1, (int)Number(user, "level", 1));
					p.percent = (float)Number(user, "percent", 0);
					p.energy = (int)Number(user, "energy", Player.MaxEnergy);
					p.dailyReward = (int)Number(user, "dailyreward", 0);
					p.lastFriendRank = Text(user, "lastfriendrank");
					p.lastGlobalRank = Text(user, "lastglobalrank");
					JsonElement bonus;
					if(user.TryGetProperty("bonuspowerup", out bonus) && bonus.ValueKind == JsonValueKind.Object) {
						p.bonusPowerUp = new Dictionary<string, string>();
						foreach(string field in new[] { "powerupid", "type", "price" }) {
							p.bonusPowerUp[field] = Text(bonus, field) ?? string.Empty;
						}
					}
					if(p.id != null) {
						players[p.id] = p;
					}
				}
			}
		}

		static string Text(JsonElement obj, string name) {
			JsonElement value;
			if(!obj.TryGetProperty(name, out value) || value.ValueKind == JsonValueKind.Null) {
				return null;
			}
			return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
		}

		static double Number(JsonElement obj, string name, double fallback) {
			string text = Text(obj, name);
			return text == null ? fallback : double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
		}

		public object Handle(string path, Dictionary<string, string> form) {
			if(errorMode == 101) {
				return Error(101, "The server is under maintenance. Please come back later.");
			}
			if(errorMode == 105) {
				return Error(105, "This version is out of date. Please update the game.");
			}
			if(errorMode != 0) {
				return Error(errorMode, "Server error " + errorMode + ".");
			}
			string name = path.EndsWith(".php") ? path.Substring(0, path.Length - 4) : path;
			string userId = Field(form, "userId");
			DateTime now = DateTime.UtcNow;
			try {
				if(name == "regisUser") {
					return RegisUser(userId, form, now);
				}
				Player p;
				if(userId == string.Empty || !players.TryGetValue(userId, out p)) {
					return Error(102, "Unknown user.");
				}
				p.UpdateEnergy(now);
				switch(name) {
					case "getInfo": return GetInfo(p, form, now);
					case "playGame": return PlayGame(p, form, now);
					case "score": return SendScore(p, form, now);
					case "sendEnergy": return SendEnergy(p, form, now);
					case "redeemEnergy": return Balance(p, now, 0, 0, Int(form, "amount"));
					case "exchangeDiamond": return ExchangeDiamond(p, Int(form, "diamond"), now);
					case "buyEnergy": return Buy(p, EnergyPackPrice, EnergyPackSize, now);
					case "buyExtraTime": return Buy(p, ExtraTimePrice, 0, now);
					case "getReward": return Balance(p, now, Int(form, "rewardCoin"), Int(form, "rewardDiamond"), Int(form, "rewardEnergy"));
				}
				return Error(102, "Unknown request " + path + ".");
			} catch(FormatException) {
				return Error(102, "Bad request.");
			} catch(OverflowException) {
				return Error(102, "Bad request.");
			}
		}

		static string Field(Dictionary<string, string> form, string key) {
			string value;
			return form.TryGetValue(key, out value) && value != null ? value : string.Empty;
		}

		static int Int(Dictionary<string, string> form, string key) {
			string value = Field(form, key);
			return value == string.Empty ? 0 : int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		static Dictionary<string, object> Error(int code, string message) {
			return new Dictionary<string, object> {
				{ "error", new Dictionary<string, object> { { "code", code }, { "message", message } } }
			};
		}

		// Uploads the local progress. A user the server has no progress for takes it as the new
		// account (and the next getInfo says is_first); a known account keeps its own.
		object RegisUser(string userId, Dictionary<string, string> form, DateTime now) {
			if(userId == string.Empty) {
				return Error(102, "Unknown user.");
			}
			Player p;
			if(!players.TryGetValue(userId, out p)) {
				p = new Player { id = userId, plays = true };
				players[userId] = p;
			}
			if(p.name == string.Empty) {
				p.name = Field(form, "userName");
			}
			if(!p.hasRecord && !p.registered) {
				p.level = Math.Max(1, Int(form, "userLevel"));
				string exp = Field(form, "userExp");
				p.exp = exp == string.Empty ? 0 : (int)float.Parse(exp, System.Globalization.CultureInfo.InvariantCulture);
				p.coin = Int(form, "userCoin");
				p.diamond = Int(form, "userDiamond");
				p.energy = form.ContainsKey("userCurrentEnergy") ? Int(form, "userCurrentEnergy") : Player.MaxEnergy;
				p.energySince = now;
				p.isFirst = true;
			}
			p.registered = true;
			p.plays = true;
			return new Dictionary<string, object> { { "uid", p.id } };
		}

		object GetInfo(Player p, Dictionary<string, string> form, DateTime now) {
			if(p.name == string.Empty) {
				p.name = Field(form, "userName");
			}
			string rewardDay = null;
			if(p.dailyReward > 0 && p.rewardDate < now.Date) {
				int day = (p.dailyReward - 1) % 4;
				p.coin += dailyRewards[day, 0];
				p.diamond += dailyRewards[day, 1];
				p.rewardDate = now.Date;
				rewardDay = (day + 1).ToString();
				p.dailyReward = (day + 1) % 4 + 1;	// the day given next time
			}
			Dictionary<string, object> res = Info(p, now);
			if(rewardDay != null) {
				res["getreward"] = rewardDay;
			}
			return Finish(res, p);
		}

		// Adds what getInfo carries once: is_first, last week's ranks, and the bonus power-up offer.
		Dictionary<string, object> Finish(Dictionary<string, object> res, Player p) {
			if(p.isFirst) {
				res["is_first"] = "True";
				p.isFirst = false;
			}
			Ranks(res, p);
			if(p.bonusPowerUp != null) {
				res["bonuspowerup"] = p.bonusPowerUp;
			}
			return res;
		}

		object PlayGame(Player p, Dictionary<string, string> form, DateTime now) {
			int paidCoin = Int(form, "paidCoin");
			int paidDiamond = Int(form, "paidDiamond");
			if(p.energy < 1) {
				return Error(102, "Your energy's not ready yet.");
			}
			if(paidCoin > p.coin || paidDiamond > p.diamond) {
				return Error(102, paidCoin > p.coin ? "Not enough coins." : "Not enough diamonds.");
			}
			p.coin -= paidCoin;
			p.diamond -= paidDiamond;
			p.energy--;
			if(form.ContainsKey("playBonusPowerup")) {
				p.bonusPowerUp = null;
			}
			return Balance(p, now, 0, 0, 0);
		}

		object SendScore(Player p, Dictionary<string, string> form, DateTime now) {
			int score = Int(form, "score");
			Dictionary<string, object> extra = new Dictionary<string, object>();
			if(score > p.score) {
				extra["highscore"] = "True";
				extra["oldhighscore"] = p.score.ToString();
				p.score = score;
			}
			if(p.AddExp(Int(form, "rewardExp"), now)) {
				extra["levelup"] = "True";
			}
			p.coin += Int(form, "rewardCoin");
			p.diamond += Int(form, "rewardDiamond");
			Dictionary<string, object> res = Info(p, now);
			foreach(KeyValuePair<string, object> pair in extra) {
				res[pair.Key] = pair.Value;
			}
			Ranks(res, p);
			return res;
		}

		object SendEnergy(Player p, Dictionary<string, string> form, DateTime now) {
			string receiver = Field(form, "reciever");
			if(receiver == string.Empty) {
				return Error(102, "No receiver.");
			}
			p.energySent[receiver] = now;
			return new Dictionary<string, object> { { "uid", receiver } };
		}

		object ExchangeDiamond(Player p, int diamond, DateTime now) {
			if(!coinPacks.ContainsKey(diamond)) {
				return Error(102, "Unknown coin pack.");
			}
			if(p.diamond < diamond) {
				return Error(102, "Not enough diamonds.");
			}
			return Balance(p, now, coinPacks[diamond], -diamond, 0);
		}

		object Buy(Player p, int price, int energy, DateTime now) {
			if(p.diamond < price) {
				return Error(102, "Not enough diamonds.");
			}
			return Balance(p, now, 0, -price, energy);
		}

		// Adds the amounts (as given: no cap, no floor) and replies with energy, profile, countdown.
		Dictionary<string, object> Balance(Player p, DateTime now, int coin, int diamond, int energy) {
			p.coin += coin;
			p.diamond += diamond;
			p.energy += energy;
			p.UpdateEnergy(now);
			Dictionary<string, object> res = new Dictionary<string, object>();
			Energy(res, p, now);
			res["myscore"] = MyScore(p);
			res["countdown"] = Countdown(now);
			return res;
		}

		Dictionary<string, object> Info(Player p, DateTime now) {
			Dictionary<string, object> res = Balance(p, now, 0, 0, 0);
			res["sendenergyperiod"] = SendEnergyPeriod.ToString();
			res["friendlist"] = FriendList(p, now);
			res["global"] = GlobalList(p);
			return res;
		}

		static void Energy(Dictionary<string, object> res, Player p, DateTime now) {
			res["currentenergy"] = p.energy.ToString();
			res["maxenergy"] = Player.MaxEnergy.ToString();
			res["period"] = Player.EnergyPeriod.ToString();
			res["offset"] = p.EnergyOffset(now).ToString();
		}

		static Dictionary<string, object> MyScore(Player p) {
			return new Dictionary<string, object> {
				{ "uid", p.id }, { "name", p.name }, { "score", p.score.ToString() }, { "highscore", p.score.ToString() },
				{ "level", p.level.ToString() }, { "percent", p.PercentText() },
				{ "coin", p.coin.ToString() }, { "diamond", p.diamond.ToString() }, { "myscore", "True" }
			};
		}

		static void Ranks(Dictionary<string, object> res, Player p) {
			if(p.lastFriendRank != null) {
				res["lastfriendrank"] = p.lastFriendRank;
				p.lastFriendRank = null;
			}
			if(p.lastGlobalRank != null) {
				res["lastglobalrank"] = p.lastGlobalRank;
				p.lastGlobalRank = null;
			}
		}

		// The player and the friends who play, with the time since the player last sent each one a heart.
		List<object> FriendList(Player p, DateTime now) {
			List<object> list = new List<object> { MyScore(p) };
			foreach(string id in p.friends) {
				Player friend;
				if(id == p.id || !players.TryGetValue(id, out friend) || !friend.plays) {
					continue;
				}
				Dictionary<string, object> row = new Dictionary<string, object> {
					{ "uid", friend.id }, { "name", friend.name }, { "score", friend.score.ToString() }
				};
				DateTime sent;
				if(p.energySent.TryGetValue(id, out sent) && (now - sent).TotalSeconds < SendEnergyPeriod) {
					row["sendenergyoffset"] = ((int)(now - sent).TotalSeconds).ToString();
				}
				list.Add(row);
			}
			return list;
		}

		// Everyone who plays, best score first; equal scores share a rank.
		List<object> GlobalList(Player p) {
			List<Player> ranked = players.Values.Where(x => x.plays).OrderByDescending(x => x.score).ToList();
			List<object> list = new List<object>();
			for(int i = 0; i < ranked.Count; i++) {
				int rank = i + 1;
				while(rank > 1 && ranked[rank - 2].score == ranked[i].score) {
					rank--;
				}
				Dictionary<string, object> row = new Dictionary<string, object> {
					{ "uid", ranked[i].id }, { "name", ranked[i].name }, { "score", ranked[i].score.ToString() }, { "rank", rank.ToString() }
				};
				if(ranked[i] == p) {
					row["myscore"] = "True";
				}
				list.Add(row);
			}
			return list;
		}

		// Time left to the weekly reset, Monday 00:00 UTC.
		static Dictionary<string, object> Countdown(DateTime now) {
			DateTime reset = now.Date.AddDays(((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7);
			if(reset <= now) {
				reset = reset.AddDays(7);
			}
			TimeSpan left = reset - now;
			return new Dictionary<string, object> {
				{ "days", left.Days.ToString() }, { "hours", left.Hours.ToString() },
				{ "minutes", left.Minutes.ToString() }, { "seconds", left.Seconds.ToString() }
			};
		}
	}
}
