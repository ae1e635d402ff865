// Stand-in for the host's plug-in API.
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrder
    {
        int Number { get; }

        IReadOnlyList<IOrderGuestItem> Guests { get; }

        IReadOnlyList<IOrderProductItem> Items { get; }
    }
}
