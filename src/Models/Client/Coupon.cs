/*
 * A stored coupon; as the tests show, its scanned code is "cpn::" followed by Number.
 */
using System;
using Plugin.App.Enums;

namespace Plugin.App.Models.Client
{
    public class Coupon
    {
        public Guid Id { get; set; }

        public string Number { get; set; }

        public CouponStatus Status { get; set; }

        public Guid MarketingCampaignId { get; set; }
    }
}
