/*
 * TriggerPosition maps product numbers to the amount that earns a coupon (the tests use {"1": 2});
 * RedeemPosition lists the product numbers a coupon may add.
 */
using System;
using System.Collections.Generic;

namespace Plugin.App.Models.Client
{
    public class MarketingCampaign
    {
        public Guid Id { get; set; }

        public bool IsActive { get; set; }

        public string Description { get; set; }

        public List<string> RedeemPosition { get; set; } = new List<string>();

        public Dictionary<string, decimal> TriggerPosition { get; set; } = new Dictionary<string, decimal>();
    }
}
