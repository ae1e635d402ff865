// Stand-in for the plug-in maker's SDK: the terminal's ids.
using System;

namespace Plugin.Sdk.Models
{
    public class GeneralTerminalInfo
    {
        public Guid? RestaurantDepartmentId { get; set; }

        public Guid TerminalsGroupId { get; set; }

        public Guid TerminalId { get; set; }
    }
}
