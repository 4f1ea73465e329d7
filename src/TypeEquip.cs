/// <summary>
/// How a shop knife is unlocked; DataKnifeShopDefault.Number is the amount the kind counts against.
/// </summary>
public enum TypeEquip
{
    // Games played.
    Check,
    // Coin balance reached.
    CountGetPoint,
    // Boss defeated.
    KillBoss,
    // Bought for coins.
    NumberSellPoint,
    // Rewarded videos watched.
    WatchVideoAds
}
