// Stand-in for the host's plug-in API: a bill being printed.
using System.Xml.Linq;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.Data.Common
{
    public class BillPrinting
    {
        public IOrder Order { get; set; }

        public XElement Markup { get; set; }
    }
}
