/*
 * Shows the plug-in's WPF dialogs on a new STA thread and blocks the caller until the window
 * closes. An error is a dialog with the message and an OK button. The position dialog shows a
 * check box per position bound to IsSelected. On Add, the ticked positions go to the marketing
 * service, and the added names come back with their count as the usage amount. MarketingService
 * must be set before a position dialog is confirmed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Plugin.App.Exceptions;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Client;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;

namespace Plugin.App.Services
{
    public class ViewService : IViewService
    {
        /// <summary>
        /// Created on the first dialog and reused for every later window.
        /// </summary>
        private SimpleResourceService _resourceService;

        public IMarketingService MarketingService { get; set; }

        public void ShowErrorWindow(string message)
        {
            ShowDialog("Error", message, new PositionEntity[0]);
        }

        public AddPositionResult ShowAddPositionWindow(IOperationService os, IOrder order, ICredentials credentials, ICollection<PositionEntity> positions, Coupon coupon)
        {
            // Only Add gives true; Cancel gives false and closing the window gives null, and both
            // throw.
            if (ShowDialog(coupon?.Number, null, positions) != true) throw new CancelOperationException();

            var names = MarketingService.AddPositionToOrder(positions.Where(x => x.IsSelected).ToList(), order, os);
            return new AddPositionResult { ProductName = names, UsageAmount = names.Count };
        }

        private bool? ShowDialog(string title, string message, ICollection<PositionEntity> positions)
        {
            _resourceService ??= new SimpleResourceService();
            bool? result = null;
            // WPF windows need an STA thread; the lambda writes result, and Join both waits for
            // the window and makes that write visible here.
            var thread = new Thread(() => result = ShowWindow(title, message, positions));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return result;
        }

        /// <summary>
        /// The message, a check box bound to IsSelected for each position, and Add and Cancel, or OK.
        /// </summary>
        private bool? ShowWindow(string title, string message, ICollection<PositionEntity> positions)
        {
            var panel = new StackPanel { Margin = new Thickness(16) };
            var window = new Window { Title = title, Content = panel, SizeToContent = SizeToContent.WidthAndHeight };
            window.Resources.MergedDictionaries.Add(_resourceService.Resources);
            window.SetResourceReference(Control.BackgroundProperty, "BackgroundBrush");
            window.SetResourceReference(Control.ForegroundProperty, "ForegroundBrush");
            panel.Children.Add(new TextBlock { Text = message });
            foreach (var position in positions)
            {
                var box = new CheckBox { Content = position.Name };
                box.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(PositionEntity.IsSelected)) { Source = position });
                panel.Children.Add(box);
            }

            // No positions means a message box with OK; any position gives Add and Cancel.
            foreach (var text in positions.Any() ? new[] { "Add", "Cancel" } : new[] { "OK" })
            {
                var button = new Button { Content = text };
                // Setting DialogResult closes the modal window and becomes ShowDialog's return, so
                // OK and Add give true and Cancel false.
                button.Click += (s, e) => window.DialogResult = text != "Cancel";
                panel.Children.Add(button);
            }

            return window.ShowDialog();
        }
    }
}
