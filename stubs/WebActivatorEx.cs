// Stand-in for the WebActivatorEx package, which no registry here serves: it runs the methods that the
// site's assembly names in these attributes, before the application starts and when it shuts down.
using System;
using System.Reflection;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : Attribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var assembly = typeof(ActivationManager).Assembly;
            foreach (var start in assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>())
            {
                start.Type.GetMethod(start.MethodName).Invoke(null, null);
            }
            // The application's domain is unloaded when it shuts down.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                foreach (var stop in assembly.GetCustomAttributes<ApplicationShutdownMethodAttribute>())
                {
                    stop.Type.GetMethod(stop.MethodName).Invoke(null, null);
                }
            };
        }
    }
}
