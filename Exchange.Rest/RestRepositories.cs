/*
 * Pairs each repository interface with its REST implementation so that the whole set can be
 * registered in one step.
 */
using System;
using System.Collections.Generic;

namespace Exchange.Rest
{
    public static class RestRepositories
    {

        /// <summary>
        /// Each entry maps an interface (Key) to its implementing class (Value). All four classes
        /// also carry a Repository attribute that names the same interface, so keep both in step
        /// when adding a repository.
        /// </summary>
        public static KeyValuePair<Type, Type>[] All = new[]
        {
           new KeyValuePair<Type, Type>(typeof(Exchange.Repositories.ICurrencyRepository),typeof(Repositories.CurrencyRepository)),
           new KeyValuePair<Type, Type>(typeof(Exchange.Repositories.INotificationDeviceRepository),typeof(Repositories.NotificationDeviceRepository)),
           new KeyValuePair<Type, Type>(typeof(Exchange.Repositories.ICurrencyChangeRepository),typeof(Repositories.CurrencyChangeRepository)),
           new KeyValuePair<Type, Type>(typeof(Exchange.Repositories.IVariableRepository),typeof(Repositories.VariableRepository)),
        };

    }
}
