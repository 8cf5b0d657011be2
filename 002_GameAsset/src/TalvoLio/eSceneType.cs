namespace TalvoLio
{
	/// <summary>
	/// The scenes SceneManager tells apart; the scene named "Stage" is Game.
	/// </summary>
	public enum eSceneType
	{
		None = 0,
		Login,
		House,
		Game,
		Reward,
		Clan,
	}
}
