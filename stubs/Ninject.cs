// Stand-in for the Ninject and Ninject.Web.Common packages, which are not served here: only what
// App_Start/NinjectWebCommon.cs calls. The kernel builds what is bound to it, and any concrete class
// through its constructor; the Bootstrapper hands the kernel to MVC's DependencyResolver.
namespace Ninject
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public interface IKernel : IDisposable
    {
        BindingSyntax<T> Bind<T>();
        object Get(Type type);
    }

    public class BindingSyntax<T>
    {
        readonly Dictionary<Type, Func<IKernel, object>> bindings;
        internal BindingSyntax(Dictionary<Type, Func<IKernel, object>> bindings) { this.bindings = bindings; }
        public void To<TImplementation>() where TImplementation : T
        {
            // Binding the same type again replaces the earlier binding here; Ninject keeps both,
            // and resolving that type then fails as ambiguous.
            bindings[typeof(T)] = k => k.Get(typeof(TImplementation));
        }
        public void ToMethod(Func<IKernel, T> method)
        {
            bindings[typeof(T)] = k => method(k);
        }
    }

    public class StandardKernel : IKernel
    {
        readonly Dictionary<Type, Func<IKernel, object>> bindings = new Dictionary<Type, Func<IKernel, object>>();

        public BindingSyntax<T> Bind<T>() { return new BindingSyntax<T>(bindings); }

        public bool CanGet(Type type)
        {
            return bindings.ContainsKey(type) || (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters);
        }

        public object Get(Type type)
        {
            Func<IKernel, object> binding;
            if (bindings.TryGetValue(type, out binding)) return binding(this);
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }

        /// <summary>
        /// Only clears the bindings; Ninject's kernel also disposes the objects it tracks in its
        /// scopes.
        /// </summary>
        public void Dispose() { bindings.Clear(); }
    }
}

namespace Ninject.Web.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;

    public class Bootstrapper
    {
        static IKernel kernel;
        public IKernel Kernel { get { return kernel; } }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(new NinjectDependencyResolver((StandardKernel)kernel));
        }

        public void ShutDown() { kernel.Dispose(); }
    }

    class NinjectDependencyResolver : IDependencyResolver
    {
        readonly StandardKernel kernel;
        public NinjectDependencyResolver(StandardKernel kernel) { this.kernel = kernel; }
        public object GetService(Type serviceType) { return kernel.CanGet(serviceType) ? kernel.Get(serviceType) : null; }
        /// <summary>
        /// Yields at most one object; Ninject's resolver returns one for every binding of the type.
        /// </summary>
        public IEnumerable<object> GetServices(Type serviceType) { return new[] { GetService(serviceType) }.Where(s => s != null); }
    }

    // Starts each module bound to IHttpModule in the kernel with the application.
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { ((IHttpModule)new Bootstrapper().Kernel.Get(typeof(IHttpModule))).Init(context); }
        public void Dispose() { }
    }

    // The kernel builds nothing per request, so there is nothing to release when one ends.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }

    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }
}
