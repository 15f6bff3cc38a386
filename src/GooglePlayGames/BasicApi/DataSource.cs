/*
 * Chooses whether a read may use cached data or must go to the network, with explicit values 0 and
 * 1.
 */
namespace GooglePlayGames.BasicApi
{
	public enum DataSource
	{
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1,
	}
}
