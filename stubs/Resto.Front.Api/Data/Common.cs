// Stand-in for the host's plug-in API: this terminal's ids and what the notifications carry.
using System;
using System.Xml.Linq;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.Data.Common
{
    public class Terminal
    {
        public Guid Id { get; set; }

        public Guid GroupId { get; set; }

        public Guid? DepartmentId { get; set; }
    }

    public class OrderBarcodeScan
    {
        public string Barcode { get; set; }

        public IOrder Order { get; set; }

        public IOperationService Operations { get; set; }

        /// <summary>
        /// Set by a plug-in that took the barcode.
        /// </summary>
        public bool Handled { get; set; }
    }

    public class BillPrinting
    {
        public IOrder Order { get; set; }

        public XElement Markup { get; set; }
    }
}
