/*
 * Coupon states; SyncService sets Redeemed on use and Issued on refund.
 */
namespace Plugin.App.Enums
{
    public enum CouponStatus
    {
        Issued,
        PartiallyRedeemed,
        Redeemed
    }
}
