// Stand-in for the WebActivatorEx package, which is not served here: ASP.NET runs Run at start,
// which runs each PreApplicationStartMethod of the site's assembly and each
// ApplicationShutdownMethod when the site stops.
[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    using System;

    public class MethodAttribute : Attribute
    {
        public MethodAttribute(Type type, string methodName) { Type = type; MethodName = methodName; }
        public Type Type { get; private set; }
        public string MethodName { get; private set; }
        public void Invoke() { Type.GetMethod(MethodName).Invoke(null, null); }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : MethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : MethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var assembly = typeof(ActivationManager).Assembly;
            // Scans only this assembly and runs methods in reflection order; the package also
            // searches the site's other assemblies and sorts by each attribute's Order.
            foreach (MethodAttribute start in assembly.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false)) start.Invoke();
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                foreach (MethodAttribute stop in assembly.GetCustomAttributes(typeof(ApplicationShutdownMethodAttribute), false)) stop.Invoke();
            };
        }
    }
}
