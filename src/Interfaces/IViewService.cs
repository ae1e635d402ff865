/*
 * Dialogs the marketing service opens: an error message, and a choice of positions to add for a
 * coupon, returning what was added; ViewService throws CancelOperationException on cancel.
 */
using System.Collections.Generic;
using Plugin.App.Models;
using Plugin.App.Models.Client;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;

namespace Plugin.App.Interfaces
{
    public interface IViewService
    {
        void ShowErrorWindow(string message);

        AddPositionResult ShowAddPositionWindow(IOperationService os, IOrder order, ICredentials credentials, ICollection<PositionEntity> positions, Coupon coupon);
    }
}
