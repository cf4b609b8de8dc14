/*
 * Compile-time constants for the game ID, the development and production SKU IDs, and a URL, key
 * and secret for both a development and a production server.
 */
namespace LanvaTia
{
	public class V5Constant
	{
		public const string GameID = "YOUR_GAME_ID";
		public const string DevSkuID = "YOUR_DEV_SKU_ID";
		public const string ProdSkuID = "YOUR_PROD_SKU_ID";

		public const string DevServerUrl = "https://v5-api-staging.gameserver.example";
		public const string DevServerKey = "YOUR_DEV_SERVER_KEY";
		public const string DevServerSecret = "YOUR_DEV_SERVER_SECRET";

		public const string ProdServerUrl = "https://v5-api.gameserver.example";
		public const string ProdServerKey = "YOUR_PROD_SERVER_KEY";
		public const string ProdServerSecret = "YOUR_PROD_SERVER_SECRET";
	}
}
