/*
 * Totals item amounts per product number; two lines of product 1 with amount 1 each give {"1": 2}.
 */
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Extensions
{
    public static class OrderExtensions
    {
        public static Dictionary<string, decimal> GetPositionList(this IOrder order)
        {
            return order.Items.GroupBy(x => x.Product.Number).ToDictionary(x => x.Key, x => x.Sum(item => item.Amount));
        }
    }
}
