// Stand-in for the host's plug-in API: what the host hands the plug-in it creates.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;

namespace Resto.Front.Api
{
    public interface IOperationService
    {
        IEditSession CreateEditSession();

        void SubmitChanges(IEditSession editSession, ICredentials credentials);

        IProduct GetProductById(Guid productId);

        IReadOnlyList<IProduct> GetAllProducts();

        IReadOnlyList<IProduct> GetHostMenu();

        string TryGetOrderExternalDataByKey(IOrder order, string key);

        ICredentials AuthenticateByPin(string pin);

        Terminal GetHostTerminal();
    }

    public interface INotificationService
    {
        IObservable<OrderBarcodeScan> BarcodeScanned { get; }

        IObservable<BillPrinting> BillPrinting { get; }

        IObservable<IOrder> OrderPaid { get; }

        IObservable<IOrder> OrderRefunded { get; }
    }

    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static IOperationService Operations { get; set; }

        public static INotificationService Notifications { get; set; }
    }
}
