namespace TalvoLio {
	/// <summary>
	/// A guild (the player's account) as the screens read it. GetVIPCost gives the VIP points a
	/// VIP level needs; the screens take the highest level whose cost the points reach.
	/// </summary>
	public partial class HiGuildData {
		// VIP points needed for levels 1 to 15.
		static readonly int[] VIP_COST = { 100, 300, 500, 1000, 2000, 3000, 5000, 7000, 10000, 15000, 20000, 30000, 50000, 70000, 100000 };

		/// <summary> Points needed for VIP level _lv (1 to 15). </summary>
		public static int GetVIPCost( int _lv ) {
			return VIP_COST[_lv - 1];
		}
	}
}
