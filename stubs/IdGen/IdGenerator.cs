// Stand-in for the IdGen package: ids of milliseconds, a generator id (10 bits), a sequence (12).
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
