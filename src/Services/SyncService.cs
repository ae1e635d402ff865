/*
 * Keeps coupons in local storage and, for each change, appends a request to the storage queue for
 * later sync. A new coupon gets a fresh Guid, a number from a time-based id generator and status
 * Issued; it is inserted, then a CreateCoupon request with the order's number is queued. Use and
 * refund both go through Change, which loads the coupon by id, sets Redeemed or Issued, saves it
 * and queues the matching request.
 */
using System;
using System.Collections.Generic;
using IdGen;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.App.Models.Client;
using Plugin.App.Models.Sync;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Services
{
    public class SyncService : ISyncService
    {
        private readonly IStorageService _storageService;
        /// <summary>
        /// Generator id 0; one instance hands out increasing numbers, so its coupons never share
        /// one.
        /// </summary>
        private readonly IdGenerator _idGenerator = new IdGenerator(0);

        public SyncService(IStorageService storageService)
        {
            _storageService = storageService;
        }

        public IEnumerable<Coupon> Coupons => _storageService.Coupons.FindAll();

        public IEnumerable<MarketingCampaign> MarketingCampaigns => _storageService.Campaigns.FindAll();

        public string CreateCoupon(IOrder order, Guid marketingCampaignId)
        {
            var coupon = new Coupon { Id = Guid.NewGuid(), Number = _idGenerator.CreateId().ToString(), Status = CouponStatus.Issued, MarketingCampaignId = marketingCampaignId };
            _storageService.Coupons.Insert(coupon);
            _storageService.Enqueue(new CouponRequest { CouponId = coupon.Id, Number = coupon.Number, MarketingCampaignId = marketingCampaignId, OrderNumber = order.Number.ToString() }, QueueType.CreateCoupon);
            return coupon.Number;
        }

        public void UpdateCoupon(Guid couponId, int usageAmount, string orderNumber)
        {
            // Any use sets Redeemed whatever usageAmount is; the amount travels only in the queued
            // request.
            Change(CouponStatus.Redeemed, new CouponRequest { CouponId = couponId, UsageAmount = usageAmount, OrderNumber = orderNumber }, QueueType.UpdateCoupon);
        }

        public void RefundCoupon(Guid couponId, string orderNumber)
        {
            Change(CouponStatus.Issued, new CouponRequest { CouponId = couponId, OrderNumber = orderNumber }, QueueType.RefundCoupon);
        }

        private void Change(CouponStatus status, CouponRequest request, QueueType type)
        {
            var coupon = _storageService.Coupons.FindById(request.CouponId);
            coupon.Status = status;
            // The status is saved before the request is queued, so readers of Coupons see the
            // change even if queueing fails.
            _storageService.Coupons.Update(coupon);
            _storageService.Enqueue(request, type);
        }
    }
}
