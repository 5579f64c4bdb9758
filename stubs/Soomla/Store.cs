// Stand-in for the Soomla store plug-in (not the plug-in itself): only the calls that src/ makes.
// Balances are kept per item id in the engine stand-in's PlayerPrefs, so they reset with it. It
// sells nothing: no purchase for real money can be made through it.
using UnityEngine;

namespace Soomla.Store
{
    /// <summary>What the game hands to SoomlaStore.Initialize: its currencies and goods.</summary>
    public interface IStoreAssets
    {
    }

    public class VirtualCurrency
    {
        public string Name;
        public string Description;
        public string ItemId;

        public VirtualCurrency(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }
    }

    public static class SoomlaStore
    {
        static IStoreAssets storeAssets;

        public static void Initialize(IStoreAssets assets)
        {
            storeAssets = assets;
            Debug.Log("Store initialized with " + assets.GetType().Name);
        }
    }

    public static class StoreInventory
    {
        static string Key(string itemId)
        {
            return "StoreBalance." + itemId;
        }

        public static int GetItemBalance(string itemId)
        {
            return PlayerPrefs.GetInt(Key(itemId));
        }

        public static void GiveItem(string itemId, int amount)
        {
            PlayerPrefs.SetInt(Key(itemId), GetItemBalance(itemId) + amount);
        }

        public static void TakeItem(string itemId, int amount)
        {
            PlayerPrefs.SetInt(Key(itemId), GetItemBalance(itemId) - amount);
        }
    }
}
