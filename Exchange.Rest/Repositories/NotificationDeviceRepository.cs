/*
 * Sends notification device data to a REST service, where AddToken and AddDevice each post their
 * argument to the matching action of the NotificationDevice controller. Unlike the currency
 * repositories, this class derives from the plain REST base, so no constructor supplies a
 * controller name and each call names its controller itself.
 */
using Coddee.Data;
using Coddee.Data.REST;
using Exchange.Models;
using Exchange.Repositories;
using System;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace Exchange.Rest.Repositories
{
    [Repository(typeof(INotificationDeviceRepository), true)]
    public class NotificationDeviceRepository : RESTRepositoryBase<NotificationDevice, int>, INotificationDeviceRepository
    {
        public Task<IEnumerable<string>> GetTokens()
        {
            throw new NotImplementedException();
        }

        public Task AddToken(string token)
        {
            return Post("NotificationDevice", "AddToken", token);
        }

        public Task AddDevice(NotificationDevice notificationDevice)
        {
            return Post("NotificationDevice", "AddDevice", notificationDevice);
        }

        public Task<IEnumerable<NotificationDevice>> GetDevices()
        {
            throw new NotImplementedException();
        }
    }
}
