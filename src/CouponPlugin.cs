/*
 * Plug-in entry point. The constructor reads the host's services from PluginContext and puts a log
 * file, a database and a configuration file beside the assembly. It signs in by PIN, wires the
 * services together, starts the marketing service, then subscribes to four host notifications. A
 * scan goes to the marketing service and is marked handled by its answer. Bill printing appends
 * coupon markup only when the order has a campaign. Payment records coupon use, and refund hands
 * back the coupon named in the order's saved data.
 */
using System;
using System.IO;
using System.Reactive.Disposables;
using LazyCache;
using Plugin.App.Models;
using Plugin.App.Services;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Models;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Serilog;
using Serilog.Core;

namespace Plugin.App
{
    /// <summary>
    /// Created by the host: builds the services and hands them the host's notifications.
    /// </summary>
    public class CouponPlugin : IFrontPlugin
    {
        private readonly CompositeDisposable _subscriptions;
        private readonly Logger _logger;
        private readonly StorageService _storageService;
        private readonly ExternalDataService _externalDataService;
        private readonly MarketingService _marketingService;

        public CouponPlugin()
        {
            var folder = Path.GetDirectoryName(typeof(CouponPlugin).Assembly.Location);
            var os = PluginContext.Operations;
            _logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.File(Path.Combine(folder, "coupon_service.log")).CreateLogger();
            // Signed in once; the same credentials back every later edit made by the external data
            // and marketing services.
            var credentials = os.AuthenticateByPin(new GeneralConstantsService().IikoUserPin);
            _storageService = new StorageService(Path.Combine(folder, "coupon_service.db"));
            var terminal = os.GetHostTerminal();
            // Loaded for its effect on coupon_service_conf.json, which, as the tests check, then
            // holds this terminal's id; the returned object is not kept.
            new PluginConfigurationService(new GeneralTerminalInfo { RestaurantDepartmentId = terminal.DepartmentId, TerminalsGroupId = terminal.GroupId, TerminalId = terminal.Id }, folder).Load();
            _externalDataService = new ExternalDataService(os, credentials);
            var viewService = new ViewService();
            _marketingService = new MarketingService(_logger, new SyncService(_storageService), new AssortmentService(os), new CachingService(), os, credentials, _externalDataService, viewService);
            // The view and the marketing service refer to each other, so the view gets its
            // reference only after both exist; it needs it to add chosen positions.
            viewService.MarketingService = _marketingService;
            _marketingService.Start();

            var notifications = PluginContext.Notifications;
            _subscriptions = new CompositeDisposable(
                notifications.BarcodeScanned.Subscribe(x => x.Handled = _marketingService.ProcessScannerResult(x.Barcode, x.Order, x.Operations)),
                notifications.BillPrinting.Subscribe(x =>
                {
                    var marketingCampaign = _marketingService.GetMarketingCampaign(x.Order);
                    if (marketingCampaign != null) x.Markup.Add(_marketingService.GetCouponChequeData(x.Order, marketingCampaign.Id));
                }),
                notifications.OrderPaid.Subscribe(x => _marketingService.UsageCoupon(x)),
                notifications.OrderRefunded.Subscribe(RefundCoupon));
        }

        private void RefundCoupon(IOrder order)
        {
            // An order with no saved coupon data gives null or blank here and is skipped; the JSON
            // holds an AddPositionResult, of which only CouponNumber is used.
            var data = _externalDataService.TryGetOrderExternalData("CouponExtData", order);
            if (!string.IsNullOrWhiteSpace(data)) _marketingService.RefundCoupon(data.GetObjectFromJson<AddPositionResult>().CouponNumber, order);
        }

        public void Dispose()
        {
            // Subscriptions go first so that no notification reaches a service after it is
            // disposed.
            _subscriptions.Dispose();
            _marketingService.Dispose();
            _storageService.Dispose();
            _logger.Dispose();
        }
    }
}
