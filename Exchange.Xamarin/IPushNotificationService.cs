/*
 * Exposes the current push token and an event that carries each refreshed token value.
 */
using System;

namespace Exchange.Xamarin
{
    public interface IPushNotificationService
    {
        string Token { get; }

        event EventHandler<string> TokenRefreshed; 
    }
}
