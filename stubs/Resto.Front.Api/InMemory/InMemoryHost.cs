// Stand-in for the host: products, menu, orders and edit sessions in memory; any PIN signs in.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Xml.Linq;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;

namespace Resto.Front.Api.InMemory
{
    public class InMemoryHost : IOperationService, INotificationService
    {
        private readonly List<IProduct> _products = new List<IProduct>();
        private readonly List<IProduct> _menu = new List<IProduct>();
        private readonly Terminal _terminal = new Terminal { Id = Guid.NewGuid(), GroupId = Guid.NewGuid() };
        private readonly Subject<OrderBarcodeScan> _barcodeScanned = new Subject<OrderBarcodeScan>();
        private readonly Subject<BillPrinting> _billPrinting = new Subject<BillPrinting>();
        private readonly Subject<IOrder> _orderPaid = new Subject<IOrder>();
        private readonly Subject<IOrder> _orderRefunded = new Subject<IOrder>();
        private int _lastOrderNumber;

        public void AddProduct(string number, string name, bool onMenu = true)
        {
            var product = new Product { Id = Guid.NewGuid(), Number = number, Name = name };
            _products.Add(product);
            if (onMenu) _menu.Add(product);
        }

        public void AddItem(Order order, string number, decimal amount = 1)
        {
            order.Items.Add(new OrderItem { Product = _products.Find(x => x.Number == number), Amount = amount });
        }

        public Order CreateOrder() => new Order { Number = ++_lastOrderNumber };

        public IEditSession CreateEditSession() => new EditSession();

        public void SubmitChanges(IEditSession editSession, ICredentials credentials) => ((EditSession)editSession).Changes.ForEach(x => x());

        public IProduct GetProductById(Guid productId) => _products.Find(x => x.Id == productId);

        public IReadOnlyList<IProduct> GetAllProducts() => _products;

        public IReadOnlyList<IProduct> GetHostMenu() => _menu;

        public string TryGetOrderExternalDataByKey(IOrder order, string key) => ((Order)order).ExternalData.TryGetValue(key, out var value) ? value : null;

        public ICredentials AuthenticateByPin(string pin) => new Credentials();

        public Terminal GetHostTerminal() => _terminal;

        public IObservable<OrderBarcodeScan> BarcodeScanned => _barcodeScanned;

        public IObservable<BillPrinting> BillPrinting => _billPrinting;

        public IObservable<IOrder> OrderPaid => _orderPaid;

        public IObservable<IOrder> OrderRefunded => _orderRefunded;

        public bool ScanBarcode(string barcode, IOrder order)
        {
            var scan = new OrderBarcodeScan { Barcode = barcode, Order = order, Operations = this };
            _barcodeScanned.OnNext(scan);
            return scan.Handled;
        }

        public XElement PrintBill(IOrder order)
        {
            var bill = new BillPrinting { Order = order, Markup = new XElement("doc") };
            _billPrinting.OnNext(bill);
            return bill.Markup;
        }

        public void PayOrder(IOrder order) => _orderPaid.OnNext(order);

        public void RefundOrder(IOrder order) => _orderRefunded.OnNext(order);
    }

    public class Product : IProduct
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public IProductScale Scale { get; set; }
    }

    public class Guest : IOrderGuestItem
    {
    }

    public class OrderItem : IOrderProductItem
    {
        public IProduct Product { get; set; }

        public decimal Amount { get; set; }

        public string Comment { get; set; }
    }

    public class Order : IOrder
    {
        public int Number { get; set; }

        public List<Guest> Guests { get; } = new List<Guest> { new Guest() };

        public List<OrderItem> Items { get; } = new List<OrderItem>();

        public Dictionary<string, string> ExternalData { get; } = new Dictionary<string, string>();

        IReadOnlyList<IOrderGuestItem> IOrder.Guests => Guests;

        IReadOnlyList<IOrderProductItem> IOrder.Items => Items;
    }

    public class Credentials : ICredentials
    {
    }

    public class EditSession : IEditSession
    {
        public List<Action> Changes { get; } = new List<Action>();

        public bool HasChanges => Changes.Count > 0;

        public IOrderProductItem AddOrderProductItem(decimal amount, IProduct product, IOrder order, IOrderGuestItem guest, IProductSize size)
        {
            var item = new OrderItem { Amount = amount, Product = product };
            Changes.Add(() => ((Order)order).Items.Add(item));
            return item;
        }

        public void ChangeOrderItemComment(string comment, IOrder order, IOrderProductItem item) => Changes.Add(() => ((OrderItem)item).Comment = comment);

        public void AddOrderExternalData(string key, string value, IOrder order) => Changes.Add(() => ((Order)order).ExternalData[key] = value);
    }
}
