/*
 * Handles coupon refills in orders. A scanned "cpn::" code is resolved to an issued or partially
 * redeemed coupon and its active campaign. The campaign's redeem positions available in the host
 * restaurant are offered to the user, and the result is stored as order external data under
 * "CouponExtData". UsageCoupon later reads that data back to mark the coupon used, and
 * RefundCoupon reverses it. GetCouponChequeData prints a QR code for a newly created coupon in the
 * format the scanner expects. Coupons and campaigns come from ISyncService, and Start must run
 * before GetPositionList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Xml.Linq;
using IdGen;
using LazyCache;
using Newtonsoft.Json;
using Plugin.App.Enums;
using Plugin.App.Exceptions;
using Plugin.App.Extensions;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Client;
using Plugin.App.Models.Sync;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Serilog;

namespace Plugin.App.Services
{
    public class MarketingService : IMarketingService, IDisposable
    {
        private readonly ILogger _logger;
        private readonly ISyncService _syncService;
        private readonly IAssortmentService _assortmentService;
        private readonly IAppCache _appCache;
        private readonly IOperationService _operationService;
        private readonly ICredentials _credentials;
        private readonly IExternalDataService _externalDataService;
        private readonly IViewService _viewService;

        /// <summary>
        /// Filled by Start. GetPositionList reads it whenever a position is not cached, so Start
        /// must be called first.
        /// </summary>
        private IReadOnlyList<Guid> _productIdsByHostRestraunt { get; set; }
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public MarketingService(
            ILogger logger,
            ISyncService syncService,
            IAssortmentService assortmentService,
            IAppCache appCache,
            IOperationService operationService, 
            ICredentials credentials, 
            IExternalDataService externalDataService, 
            IViewService viewService
            )
        {
            _logger = logger;
            _syncService = syncService;
            _assortmentService = assortmentService;
            _appCache = appCache;
            _operationService = operationService;
            _credentials = credentials;
            _externalDataService = externalDataService;
            _viewService = viewService;
        }

        public void Start()
        {
            _productIdsByHostRestraunt = _assortmentService.GetProductIdsByHostRestraunt();
        }

        /// <summary>
        /// Maps the active campaign's redeem product numbers to unselected positions. An unknown or
        /// inactive campaign id yields an empty list, as do products missing from the host
        /// restaurant.
        /// </summary>
        public ICollection<PositionEntity> GetPositionList(Guid marketingCampaignId)
        {
            var result = new List<PositionEntity>();
            var marketingCampaign = _syncService.MarketingCampaigns.FirstOrDefault(x => x.Id == marketingCampaignId && x.IsActive);
            if (marketingCampaign != null)
            {
                foreach (var redeem in marketingCampaign.RedeemPosition)
                {
                    // The key depends only on the product number, so one cached entry is shared by
                    // every campaign that redeems that product.
                    var cacheKey = $"mc_{redeem}";
                    var position = _appCache.GetOrAdd(cacheKey, (entry) =>
                    {
                        var product = _assortmentService.GetProductByNumber(redeem);
                        if (product != null && _productIdsByHostRestraunt.Any(x => x == product.Id))
                        {
                            // A found product stays cached for four hours, and the assortment and
                            // host-restaurant list are not rechecked for it in that time.
                            entry.AbsoluteExpiration = DateTime.Now.AddHours(4);
                            return new PositionEntity
                            {
                                Id = product.Id,
                                Name = product.Name,
                                IsSelected = false,
                            };
                        }

                        _logger.Debug("[{method}] Redeem position {item} not found in a restaurant", "GetPositionList", redeem);
                        // A miss expires after 100 ms, so a later call looks the product up again
                        // instead of reusing the null.
                        entry.AbsoluteExpiration = DateTime.Now.AddMilliseconds(100);
                        return null;
                    });
                    if (position != null)
                    {
                        result.Add(position);
                    }
                }
            }
            _logger.Debug("[{method}] Find redeem position {@item}","GetPositionList", result);
            return result;
        }

        /// <summary>
        /// Adds one unit of each position's product to the order in a single edit session, comments
        /// each new item "refill", and returns the names of the products added. Products that can't
        /// be resolved or that are already in the order are skipped. A failure on one item is
        /// logged, and the remaining items are still processed.
        /// </summary>
        public List<string> AddPositionToOrder(ICollection<PositionEntity> positions, IOrder order, IOperationService os = null)
        {
            // A caller-supplied operation service takes precedence; null falls back to the
            // injected one.
            os ??= _operationService;
            var list = new List<string>();

            var orderEditSession = os.CreateEditSession();
            
            foreach (var item in positions)
            {
                try
                {
                    var product = os.GetProductById(item.Id);

                    if (product == null) continue;

                    // The position list is keyed by product number, so a product already in the
                    // order is not added twice.
                    if (order.GetPositionList().Keys.Any(x => x.Equals(product.Number))) continue;

                    // The item goes to the first guest if there is one, with the product's default
                    // scale size when the product has a scale.
                    var newItem = orderEditSession.AddOrderProductItem(1, product, order, order.Guests?.FirstOrDefault(), product.Scale?.DefaultSize);
                    orderEditSession.ChangeOrderItemComment("refill", order, newItem);
                    
                    list.Add(product.Name);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "[{method}] failed add position {name}", "AddPositionToOrder", item.Name);
                }
            }

            // Changes are submitted once, and only if at least one item was added, so a run where
            // every item is skipped submits nothing.
            if (orderEditSession.HasChanges) os.SubmitChanges(orderEditSession, _credentials);

            return list;
        }

        /// <summary>
        /// Reads the coupon info saved by ProcessScannerResult. It reports UsageAmount for the
        /// order number only when the order still holds one of the campaign's redeem positions and
        /// the coupon is Issued or PartiallyRedeemed. Returns true whenever the coupon and its
        /// active campaign are found, even if nothing was updated. Returns false when there is no
        /// data, no coupon, or no active campaign.
        /// </summary>
        public bool UsageCoupon(IOrder order)
        {
            var data = _externalDataService.TryGetOrderExternalData("CouponExtData", order);

            if (string.IsNullOrWhiteSpace(data)) return false;
            
            var couponInfo = data.GetObjectFromJson<AddPositionResult>();
            
            // Lowercasing both sides makes the number match case-insensitive.
            var coupon = _syncService.Coupons.FirstOrDefault(x => x.Number.ToLower().Equals(couponInfo.CouponNumber.ToLower()));

            _logger.Information("[{method}] marked update coupon {@coupon}", "UsageCoupon", coupon);

            if (coupon != null)
            {
                var mc = _syncService.MarketingCampaigns.FirstOrDefault(x =>
                    x.Id == coupon.MarketingCampaignId && x.IsActive);
                if (mc != null)
                {
                    if (order.GetPositionList().Keys.Any(x => mc.RedeemPosition.Contains(x)))
                    {
                        if (coupon.Status == CouponStatus.Issued || coupon.Status == CouponStatus.PartiallyRedeemed)
                            _syncService.UpdateCoupon(coupon.Id, couponInfo.UsageAmount, order.Number.ToString());
                    }
                    return true;
                } 
            } 

            return false;
        }

        /// <summary>
        /// Refunds the coupon for this order number only when the coupon exists and its campaign is
        /// still active; the coupon status is not checked here.
        /// </summary>
        public void RefundCoupon(string couponNumber, IOrder order)
        {
            var coupon = _syncService.Coupons.FirstOrDefault(x => x.Number.ToLower().Equals(couponNumber.ToLower()));

            _logger.Information("[{method}] marked update coupon {@coupon}", "RefundCoupon", coupon);

            if (coupon != null)
            {
                var mc = _syncService.MarketingCampaigns.FirstOrDefault(x =>
                    x.Id == coupon.MarketingCampaignId && x.IsActive);
                if (mc != null)
                {
                    _syncService.RefundCoupon(coupon.Id, order.Number.ToString());
                } 
            } 
        }

        /// <summary>
        /// Returns true only after the user's choice has been saved to the order. Every other
        /// outcome, including a cancellation, is logged and returns false.
        /// </summary>
        public bool ProcessScannerResult(string scanValue, IOrder order, IOperationService os = null)
        {
            try
            {
                os ??= _operationService;

                _logger.Information("[{method}] barcode scan: {scan}", "ProcessScannerResult", scanValue);
                if (string.IsNullOrWhiteSpace(scanValue)) return false;

                // Only codes with the prefix that GetCouponChequeData prints are accepted; for
                // example, "cpn::ABC" becomes coupon number "ABC".
                if (!scanValue.StartsWith("cpn::"))
                {
                    _viewService.ShowErrorWindow("This scan result is not a valid coupon.");
                    return false;
                }

                scanValue = scanValue.Substring("cpn::".Length);
                var marketingCampaign = GetMarketingCampaign(scanValue);
                // Null here covers an unknown coupon, a status other than Issued or
                // PartiallyRedeemed, or an inactive campaign.
                if (marketingCampaign == null)
                {
                    _viewService.ShowErrorWindow("This coupon can’t be applied to the order.\nRequired items are missing from the order.");
                    return false;
                }

                var positions = GetPositionList(marketingCampaign.Id);
                // When no redeem position is available in this restaurant, the method ends without
                // showing a window.
                if (!positions.Any()) return false;
                var coupon = _syncService.Coupons.FirstOrDefault(x=>x.Number.Equals(scanValue, StringComparison.InvariantCultureIgnoreCase));
                var result = _viewService.ShowAddPositionWindow(os, order, _credentials, positions, coupon);
                result.CouponNumber = scanValue;
                _logger.Information("[{method}] User add position list {@result}]", "ProcessScannerResult", result.ProductName);

                // Saved as indented JSON under the key UsageCoupon reads back, including the
                // coupon number set above.
                _externalDataService.SetOrderExternalData("CouponExtData", result.ToJson(Formatting.Indented), order);

                return true;
            }
            catch (CancelOperationException c)
            {
                _logger.Information(c, "[{method}] User cancelled operation", "ProcessScannerResult");
                return false;
            }
            catch (Exception e)
            {
                _logger.Error(e, "[{method}] Error", "ProcessScannerResult");
                return false;
            }
        }

        /// <summary>
        /// Resolves a coupon number case-insensitively to its active campaign, but only for coupons
        /// that are Issued or PartiallyRedeemed. Any exception is logged and yields null.
        /// </summary>
        public MarketingCampaign GetMarketingCampaign(string scanResult)
        {
            try
            {
                var coupon = _syncService.Coupons.FirstOrDefault(x => x.Number.ToLower().Equals(scanResult.ToLower()));
                if(coupon == null) return null;
                
                if(coupon.Status != CouponStatus.Issued && coupon.Status != CouponStatus.PartiallyRedeemed) return null;

                return _syncService.MarketingCampaigns.FirstOrDefault(x => x.Id == coupon.MarketingCampaignId && x.IsActive);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Coupon not found");
                return null;
            }
        }

        /// <summary>
        /// Picks the first active campaign whose trigger positions are all in the order in at least
        /// the required quantity. For example, trigger {A: 2} matches an order with 3 of A but not
        /// one with 1 of A. A campaign with no triggers matches any order, because All is true on
        /// an empty set.
        /// </summary>
        public MarketingCampaign GetMarketingCampaign(IOrder order)
        {
            var positions = order.GetPositionList();

            return _syncService.MarketingCampaigns.FirstOrDefault(x => x.IsActive && x.TriggerPosition.All(trigger => positions.TryGetValue(trigger.Key, out var quantity) && quantity >= trigger.Value));
        }

        /// <summary>
        /// Builds a centered receipt fragment. For an unknown or inactive campaign it returns an
        /// empty center element; otherwise it adds a line, the description and a QR code.
        /// </summary>
        public XElement GetCouponChequeData(IOrder order, Guid marketingCampaignId)
        {
            var receipt = new XElement("center");

            var marketingCampaign = _syncService.MarketingCampaigns.FirstOrDefault(x => x.Id == marketingCampaignId && x.IsActive);

            if (marketingCampaign == null)
                return receipt;

            receipt.Add(new XElement("line"));

            if (!string.IsNullOrWhiteSpace(marketingCampaign.Description))
            {
                // "%t" is replaced with local time plus one day; printed at 10:00 on a given day,
                // it shows 10:00 on the next day in dd-MM-yyyy HH:mm format.
                receipt.Add(new XElement("wrap", marketingCampaign.Description.Replace("%t", DateTime.Now.AddDays(1).ToString("dd-MM-yyyy HH:mm"))));
            }
            // Every call creates a new coupon through the sync service and encodes its number with
            // the "cpn::" prefix that ProcessScannerResult requires.
            receipt.Add(new XElement("qrcode",  new XAttribute("size", "normal"), new XAttribute("correction", "medium"), new XAttribute("align", "center"), $"cpn::{_syncService.CreateCoupon(order, marketingCampaign.Id)}"));

            return receipt;
        }

        public void Dispose()
        {
            _disposables.Dispose();
        }
    }
}
