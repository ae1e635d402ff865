/*
 * What a redemption added; on refund it is read back from the order's CouponExtData.
 */
using System.Collections.Generic;

namespace Plugin.App.Models
{
    public class AddPositionResult
    {
        public string CouponNumber { get; set; }

        public int UsageAmount { get; set; }

        public List<string> ProductName { get; set; }
    }
}
