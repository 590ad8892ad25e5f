// Stand-in for the PlayHaven SDK's Reward: what an ad placement grants.
namespace PlayHaven
{
	public class Reward
	{
		public string name;
		public int quantity;
	}
}
