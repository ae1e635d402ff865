/*
 * A pending sync request: its kind, its request as text, and its creation time.
 */
using System;
using Plugin.App.Enums;

namespace Plugin.App.Models
{
    public class QueueItem
    {
        public Guid Id { get; set; }

        public QueueType Type { get; set; }

        public string Payload { get; set; }

        public DateTime CreatedAt { get; set; }
    }
}
