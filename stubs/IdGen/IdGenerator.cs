// Stand-in for the IdGen package: ids from the milliseconds since 1970 (41 bits), a generator id
// (10 bits) and a sequence within the millisecond (12 bits).
using System;

namespace IdGen
{
    public class IdGenerator
    {
        private readonly int _generatorId;
        private long _lastId;

        public IdGenerator(int generatorId)
        {
            _generatorId = generatorId & 0x3FF;
        }

        /// <summary>
        /// Within one millisecond, or after the clock went back, the id is the last one plus one.
        /// </summary>
        public long CreateId()
        {
            lock (this)
            {
                var id = (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() << 22) | ((long)_generatorId << 12);
                return _lastId = Math.Max(id, _lastId + 1);
            }
        }
    }
}
