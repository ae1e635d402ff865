// Stand-in for the host's plug-in API.
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.Editors
{
    public interface IEditSession
    {
        bool HasChanges { get; }

        IOrderProductItem AddOrderProductItem(decimal amount, IProduct product, IOrder order, IOrderGuestItem guest, IProductSize size);

        void ChangeOrderItemComment(string comment, IOrder order, IOrderProductItem item);

        void AddOrderExternalData(string key, string value, IOrder order);
    }
}
