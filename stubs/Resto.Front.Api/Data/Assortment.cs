// Stand-in for the host's plug-in API: products.
using System;

namespace Resto.Front.Api.Data.Assortment
{
    public interface IProduct
    {
        Guid Id { get; }

        string Name { get; }

        string Number { get; }

        IProductScale Scale { get; }
    }

    public interface IProductScale
    {
        IProductSize DefaultSize { get; }
    }

    public interface IProductSize
    {
    }
}
