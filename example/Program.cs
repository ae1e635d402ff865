/*
 * Runs the plug-in from the console against an in-memory host. Each argument of the form
 * number=name becomes a product on the menu. Each typed line is split on spaces and, if its first
 * word names a command, is dispatched to the host. The host goes into PluginContext before
 * CouponPlugin is constructed, because the constructor reads both services from there. The plug-in
 * stays subscribed until input ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api;
using Resto.Front.Api.InMemory;

namespace Plugin.App.Example
{
    /// <summary>
    /// The host's part: a menu of number=name arguments, and typed lines as notifications.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new InMemoryHost();
            foreach (var product in args.Select(x => x.Split('='))) host.AddProduct(product[0], product[1]);
            PluginContext.Operations = host;
            PluginContext.Notifications = host;
            var order = host.CreateOrder();
            var paid = order;
            var commands = new Dictionary<string, Action<string[]>>
            {
                ["add"] = x => host.AddItem(order, x[1], x.Length > 2 ? decimal.Parse(x[2]) : 1),
                ["bill"] = x => Console.WriteLine(host.PrintBill(order)),
                ["scan"] = x => Console.WriteLine(host.ScanBarcode(x[1], order)),
                ["pay"] = x =>
                {
                    // paid keeps the order just paid, so a later refund targets it even though
                    // order now points at a fresh one; before any pay, refund acts on the first
                    // order.
                    host.PayOrder(paid = order);
                    order = host.CreateOrder();
                },
                ["refund"] = x => host.RefundOrder(paid),
                ["show"] = x => order.Items.ForEach(item => Console.WriteLine($"{item.Product.Name} x{item.Amount} {item.Comment}")),
            };
            using (new CouponPlugin())
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var words = line.Split(' ');
                    if (commands.TryGetValue(words[0], out var command)) command(words);
                }
            }
        }
    }
}
