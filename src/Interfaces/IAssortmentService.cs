/*
 * Product lookups for the marketing service: ids on the host menu, and a product by number.
 */
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;

namespace Plugin.App.Interfaces
{
    public interface IAssortmentService
    {
        IReadOnlyList<Guid> GetProductIdsByHostRestraunt();

        IProduct GetProductByNumber(string number);
    }
}
