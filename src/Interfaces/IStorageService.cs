/*
 * LiteDB collections of coupons, campaigns and queued sync requests; Enqueue stores a request of
 * the given kind and returns the item.
 */
using LiteDB;
using Plugin.App.Enums;
using Plugin.App.Models;
using Plugin.App.Models.Client;

namespace Plugin.App.Interfaces
{
    public interface IStorageService
    {
        ILiteCollection<Coupon> Coupons { get; }

        ILiteCollection<MarketingCampaign> Campaigns { get; }

        ILiteCollection<QueueItem> Queue { get; }

        QueueItem Enqueue<T>(T request, QueueType type);
    }
}
