/*
 * Kinds of pending sync requests SyncService records in the storage queue.
 */
namespace Plugin.App.Enums
{
    public enum QueueType
    {
        CreateCoupon,
        UpdateCoupon,
        RefundCoupon
    }
}
