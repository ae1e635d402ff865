// Stand-in for the host's plug-in API: this terminal's ids.
using System;

namespace Resto.Front.Api.Data.Common
{
    public class Terminal
    {
        public Guid Id { get; set; }

        public Guid GroupId { get; set; }

        public Guid? DepartmentId { get; set; }
    }
}
