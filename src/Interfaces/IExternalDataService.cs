/*
 * Reads and writes string values kept on an order under a key.
 */
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IExternalDataService
    {
        string TryGetOrderExternalData(string key, IOrder order);

        void SetOrderExternalData(string key, string value, IOrder order);
    }
}
