/*
 * Stand-in for the Coddee framework's core types (no registry serves Coddee): the container
 * abstraction, unique objects, the task helper, the application builder, reactive commands, the
 * authentication response and the API exception. Only what the project's files call.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Coddee
{
    public interface IUniqueObject<TKey>
    {
        TKey GetKey { get; }
    }

    public interface IContainer
    {
        void RegisterInstance(Type type, object instance);
        T Resolve<T>();
    }

    public static class TaskExtensions
    {
        /// <summary>
        /// Runs the action on the task's result once it is there; a fault passes on to the caller.
        /// </summary>
        public static async Task ContinueWithResult<T>(this Task<T> task, Action<T> action)
        {
            action(await task);
        }
    }
}

namespace Coddee.AppBuilder
{
    public class ApplicationBuilder
    {
        public ApplicationBuilder(IContainer container)
        {
            Container = container;
        }

        public IContainer Container { get; }
    }
}

namespace Coddee.Commands
{
    public interface IReactiveCommand : ICommand
    {
    }

    public class ReactiveCommand : IReactiveCommand
    {
        private readonly Action _action;

        public ReactiveCommand(Action action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _action();
    }
}

namespace Coddee.Security
{
    public class AuthenticationResponse<TUser>
    {
    }
}

namespace Coddee.Exceptions
{
    /// <summary>
    /// Thrown by the REST repositories when the API answers with a failure status.
    /// </summary>
    public class APIException : Exception
    {
        public APIException(string message)
            : base(message)
        {
        }
    }
}
