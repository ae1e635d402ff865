/*
 * A product offered in the position dialog; IsSelected is bound to its check box.
 */
using System;

namespace Plugin.App.Models
{
    public class PositionEntity
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsSelected { get; set; }
    }
}
