/*
 * Stores notification targets in two forms, bare tokens and full device records, each with its own
 * add and list methods.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Coddee.Data;
using Exchange.Models;

namespace Exchange.Repositories
{
    public interface INotificationDeviceRepository : IRepository
    {
        Task<IEnumerable<string>> GetTokens();
        Task AddToken(string token);
        Task AddDevice(NotificationDevice notificationDevice);
        Task<IEnumerable<NotificationDevice>> GetDevices();
    }
}
