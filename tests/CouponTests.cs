/*
 * Runs the plug-in end to end on the in-memory host with a LiteDB file seeded with one active
 * campaign and one coupon numbered 42. The campaign is triggered by two of product 1 and redeems
 * products 2 and 3. The constructor runs before each test and deletes the database and
 * configuration file, so no test sees another's state. The class implements IViewService itself:
 * errors are counted and every position is ticked. Status reopens the database to check the queued
 * kinds and a coupon's state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LazyCache;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Client;
using Plugin.App.Services;
using Plugin.Sdk.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.InMemory;
using Serilog;
using Xunit;

namespace Plugin.App.Tests
{
    /// <summary>
    /// The plug-in on the in-memory host; this class stands in for the WPF windows and ticks every position.
    /// </summary>
    public class CouponTests : IViewService
    {
        private static readonly string Folder = Path.GetDirectoryName(typeof(MarketingService).Assembly.Location);
        private readonly string _database = Path.Combine(Folder, "coupon_service.db");
        private readonly InMemoryHost _host = new InMemoryHost();
        private readonly Order _order;
        private MarketingService _service;
        private int _errors;

        public CouponTests()
        {
            // File.Delete does nothing when the file is absent, so a first run needs no setup.
            File.Delete(_database);
            File.Delete(Path.Combine(Folder, "coupon_service_conf.json"));
            // Closed before the plug-in or a service opens the same file.
            using (var storage = new StorageService(_database))
            {
                // These initializers add to the default dictionary and list rather than replacing
                // them.
                var campaign = new MarketingCampaign { Id = Guid.NewGuid(), IsActive = true, TriggerPosition = { ["1"] = 2 }, RedeemPosition = { "2", "3" } };
                storage.Campaigns.Insert(campaign);
                // Status is left at its default, Issued, the first enum value.
                storage.Coupons.Insert(new Coupon { Id = Guid.NewGuid(), Number = "42", MarketingCampaignId = campaign.Id });
            }

            _host.AddProduct("1", "Coffee");
            _host.AddProduct("2", "Refill");
            // A redeem position that is off the menu, so a scan must not add it.
            _host.AddProduct("3", "Other bar's refill", onMenu: false);
            PluginContext.Operations = _host;
            PluginContext.Notifications = _host;
            _order = _host.CreateOrder();
        }

        public void ShowErrorWindow(string message) => _errors++;

        public AddPositionResult ShowAddPositionWindow(IOperationService os, IOrder order, ICredentials credentials, ICollection<PositionEntity> positions, Coupon coupon)
        {
            // The assignment in Where ticks each position as it filters, so every position passes
            // and is marked selected.
            var names = _service.AddPositionToOrder(positions.Where(x => x.IsSelected = true).ToList(), order, os);
            return new AddPositionResult { ProductName = names, UsageAmount = names.Count };
        }

        /// <summary>
        /// Returns the status of the coupon whose "cpn::"-prefixed number equals qrcode, after
        /// asserting the queue holds exactly the given kinds; only the stored kinds are sorted, so
        /// queued must be listed in enum order.
        /// </summary>
        private CouponStatus Status(string qrcode, params QueueType[] queued)
        {
            using (var storage = new StorageService(_database))
            {
                Assert.Equal(queued, storage.Queue.FindAll().Select(x => x.Type).OrderBy(x => x).ToArray());
                return storage.Coupons.FindAll().Single(x => "cpn::" + x.Number == qrcode).Status;
            }
        }

        [Fact]
        public void Plugin_PrintsCoupon_RecordsUseOnPayment_AndGivesItBackOnRefund()
        {
            string qrcode;
            using (new CouponPlugin())
            {
                _host.AddItem(_order, "1");
                // One item of product 1 is below the trigger amount of 2, so the bill gets no
                // center element.
                Assert.Null(_host.PrintBill(_order).Element("center"));
                _host.AddItem(_order, "1");
                // The second item reaches 2, so the bill gains center/qrcode holding the new
                // coupon's code.
                qrcode = _host.PrintBill(_order).Element("center").Element("qrcode").Value;
                var config = File.ReadAllText(Path.Combine(Folder, "coupon_service_conf.json")).GetObjectFromJson<PluginConfiguration>();
                Assert.Equal(_host.GetHostTerminal().Id, config.TerminalId);
                Assert.Equal(Guid.Empty, config.SalePointId);
                _host.AddItem(_order, "2");
                // Sets the coupon data that refund reads later; Substring(5) drops the "cpn::"
                // prefix, e.g. "cpn::123" gives "123".
                _order.ExternalData["CouponExtData"] = $"{{\"CouponNumber\":\"{qrcode.Substring(5)}\",\"UsageAmount\":1}}";
                // Payment marks the coupon Redeemed and queues UpdateCoupon.
                _host.PayOrder(_order);
            }

            Assert.Equal(CouponStatus.Redeemed, Status(qrcode, QueueType.CreateCoupon, QueueType.UpdateCoupon));
            // A new plug-in on the same database finds the coupon; refund reads CouponExtData and
            // sets it back to Issued.
            using (new CouponPlugin())
            {
                _host.RefundOrder(_order);
            }

            // Paid after the plug-in is disposed: no one is subscribed, so the queue stays at
            // three requests.
            _host.PayOrder(_order);
            Assert.Equal(CouponStatus.Issued, Status(qrcode, QueueType.CreateCoupon, QueueType.UpdateCoupon, QueueType.RefundCoupon));
        }

        [Fact]
        public void ProcessScannerResult_AddsRedeemItemsOnTheMenuOnce()
        {
            using (var storage = new StorageService(_database))
            {
                var credentials = new Credentials();
                _service = new MarketingService(Log.Logger, new SyncService(storage), new AssortmentService(_host), new CachingService(), _host, credentials, new ExternalDataService(_host, credentials), this);
                _service.Start();

                // A code without the "cpn::" prefix is not taken.
                Assert.False(_service.ProcessScannerResult("42", _order));
                Assert.True(_service.ProcessScannerResult("cpn::42", _order));
                Assert.True(_service.ProcessScannerResult("cpn::42", _order));
            }

            // One error window over the three scans, and one added item: product 2 with its
            // comment, since product 3 is off the menu.
            Assert.Equal(1, _errors);
            Assert.Equal("Refill refill", _order.Items.Select(x => x.Product.Name + " " + x.Comment).Single());
            Assert.Contains("42", _order.ExternalData["CouponExtData"]);
        }
    }
}
