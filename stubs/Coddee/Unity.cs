/*
 * Stand-in for Coddee's Unity adapter: hands each call on to the Unity container package.
 */
using System;
using Unity;

namespace Coddee.Unity
{
    public class CoddeeUnityContainer : IContainer
    {
        private readonly IUnityContainer _container = new UnityContainer();

        public void RegisterInstance(Type type, object instance) => _container.RegisterInstance(type, instance);

        public T Resolve<T>() => _container.Resolve<T>();
    }
}
