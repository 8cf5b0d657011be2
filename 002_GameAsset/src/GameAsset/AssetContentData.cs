namespace GameAsset
{
	public static class AssetContentData
	{
		/// <summary>
		/// Reward requests of the game's contents. EQUIPGIFT is the equipment book's gift: it is
		/// sent as the request type of a reward packet, and its answer comes back under the
		/// partner book request (eREQ_TYPE.REQ_USE_PARTNER_BOOK), which must have this value.
		/// </summary>
		public enum eContentType
		{
			EQUIPGIFT = 68,
		}
	}
}
