/*
 * Local side of coupon sync: lists stored coupons and campaigns, creates a coupon for an order and
 * returns its number, and changes a coupon's state on use or refund.
 */
using System;
using System.Collections.Generic;
using Plugin.App.Models.Client;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface ISyncService
    {
        IEnumerable<Coupon> Coupons { get; }

        IEnumerable<MarketingCampaign> MarketingCampaigns { get; }

        string CreateCoupon(IOrder order, Guid marketingCampaignId);

        void UpdateCoupon(Guid couponId, int usageAmount, string orderNumber);

        void RefundCoupon(Guid couponId, string orderNumber);
    }
}
