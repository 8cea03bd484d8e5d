using System;

namespace zaltanix.coreserver.controllers
{
    /// <summary>
    /// Stands in for the game server's clock with this machine's.
    /// </summary>
    public class ServerTimeController
    {
        public int GetServerTimestamp()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
