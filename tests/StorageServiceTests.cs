using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Plugin.App.Enums;
using Plugin.App.Models.Sync;
using Plugin.App.Services;
using Xunit;

namespace Plugin.App.Tests
{
    public class StorageServiceTests
    {
        [Fact]
        public void Enqueue_KeepsRequestAsJsonWithItsType_AfterReopen()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            var request = new CouponRequest { CouponId = Guid.NewGuid(), OrderNumber = "7" };
            using (var storage = new StorageService(file))
            {
                storage.Enqueue(request, QueueType.RefundCoupon);
            }

            using (var storage = new StorageService(file))
            {
                var item = storage.Queue.FindAll().Single();
                Assert.Equal(QueueType.RefundCoupon, item.Type);
                var kept = JsonConvert.DeserializeObject<CouponRequest>(item.Payload);
                Assert.Equal(request.CouponId, kept.CouponId);
                Assert.Equal("7", kept.OrderNumber);
            }
        }
    }
}
