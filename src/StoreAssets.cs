/*
 * The game's store assets, handed to SoomlaStore.Initialize by GameManager: the coin currency that
 * levels pay out and that unlocks levels.
 */
namespace Soomla.Store
{
    public class StoreAssets : IStoreAssets
    {
        public const string COIN_CURRENCY_ITEM_ID = "coin_currency";

        public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency("Coins", "Coins earned in levels", COIN_CURRENCY_ITEM_ID);
    }
}
