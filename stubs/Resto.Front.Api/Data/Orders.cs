// Stand-in for the host's plug-in API: orders.
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrder
    {
        int Number { get; }

        IReadOnlyList<IOrderGuestItem> Guests { get; }

        IReadOnlyList<IOrderProductItem> Items { get; }
    }

    public interface IOrderGuestItem
    {
    }

    public interface IOrderProductItem
    {
        IProduct Product { get; }

        decimal Amount { get; }

        string Comment { get; }
    }
}
