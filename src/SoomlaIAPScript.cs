using Soomla.Store;

public class SoomlaIAPScript : IStoreAssets {
    /*the store's assets, the unlock-all product is bought through it*/
    public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads_lifetime";
}
