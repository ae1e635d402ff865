/*
 * The marketing operation the view needs: add chosen positions to an order and return the added
 * names.
 */
using System.Collections.Generic;
using Plugin.App.Models;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IMarketingService
    {
        List<string> AddPositionToOrder(ICollection<PositionEntity> positions, IOrder order, IOperationService os = null);
    }
}
