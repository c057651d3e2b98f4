/*
 * Describes one registered notification device: its token, time offset, platform, hardware and OS
 * details, and country.
 */
using Coddee;

namespace Exchange.Models
{
    public class NotificationDevice : IUniqueObject<int>
    {
        public int Id { get; set; }
        public string Token { get; set; }
        public string TimeOffset { get; set; }
        public string Device { get; set; }
        public string DeviceType { get; set; }
        /// <summary>
        /// Exposes Id as the key that IUniqueObject&lt;int&gt; requires.
        /// </summary>
        public int GetKey => Id;
        public string OsVersion { get; set; }
        public string DeviceBrand { get; set; }
        public string DeviceName { get; set; }
        public string Country { get; set; }
    }
}
