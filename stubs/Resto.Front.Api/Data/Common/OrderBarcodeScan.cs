// Stand-in for the host's plug-in API: a barcode scanned on an open order.
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.Data.Common
{
    public class OrderBarcodeScan
    {
        public string Barcode { get; set; }

        public IOrder Order { get; set; }

        public IOperationService Operations { get; set; }

        public bool Handled { get; set; }
    }
}
