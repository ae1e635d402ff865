// Stand-in for the host's plug-in API.
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrderProductItem
    {
        IProduct Product { get; }

        decimal Amount { get; }

        string Comment { get; }
    }
}
