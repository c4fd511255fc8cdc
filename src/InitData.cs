namespace QuickGolf
{
	/// <summary>
	/// Ads and rate-us data. The rate-us turn is off: this game has no rate-us screen.
	/// </summary>
	public class InitData
	{
		public AdsData Ads = new AdsData();
		public RateData Rate = new RateData();
	}

	public class AdsData
	{
		public bool isAdmobEnabled = true;
		public bool isUnityEnabled = true;
		public int interAdChance = 3;
		public int revivePassedLevel = 3;
		public int minCoins = 10;
		public int maxCoins = 30;
	}

	public class RateData
	{
		public bool isEnabled;
		public int showAfter = 5;
	}
}
