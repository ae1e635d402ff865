/*
 * Keeps coupons, campaigns and a request queue in one LiteDB database, opened from the connection
 * string and closed on Dispose. Enqueue serializes any request to JSON and inserts it as a new
 * queue item with a fresh id and a UTC timestamp.
 */
using System;
using LiteDB;
using Newtonsoft.Json;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Client;

namespace Plugin.App.Services
{
    public class StorageService : IStorageService, IDisposable
    {
        private readonly LiteDatabase _db;

        public StorageService(string connectionString)
        {
            _db = new LiteDatabase(connectionString);
        }

        /// <summary>
        /// Each access asks LiteDB for the named collection. The names decide where documents are
        /// stored, so renaming one leaves the existing data unreachable.
        /// </summary>
        public ILiteCollection<Coupon> Coupons => _db.GetCollection<Coupon>("coupons");

        public ILiteCollection<MarketingCampaign> Campaigns => _db.GetCollection<MarketingCampaign>("campaigns");

        public ILiteCollection<QueueItem> Queue => _db.GetCollection<QueueItem>("queue");

        public QueueItem Enqueue<T>(T request, QueueType type)
        {
            var item = new QueueItem
            {
                Id = Guid.NewGuid(),
                Type = type,
                Payload = JsonConvert.SerializeObject(request),
                CreatedAt = DateTime.UtcNow
            };

            Queue.Insert(item);
            return item;
        }

        public void Dispose() => _db.Dispose();
    }
}
