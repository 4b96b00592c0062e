// Stand-in for the Ninject.Web.Common package, which no registry here serves: one kernel for the site,
// MVC's controllers made by it, and the HTTP modules that NinjectWebCommon registers and binds.
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            ControllerBuilder.Current.SetControllerFactory(new KernelControllerFactory());
        }

        public void ShutDown()
        {
            if (kernel != null)
            {
                kernel.Dispose();
                kernel = null;
            }
        }

        private class KernelControllerFactory : DefaultControllerFactory
        {
            protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
            {
                return controllerType == null
                    ? base.GetControllerInstance(requestContext, controllerType)
                    : (IController)kernel.Get(controllerType);
            }
        }
    }

    /// <summary>
    /// Ends request-scoped objects; no binding of this site is request-scoped, so it has nothing to do.
    /// </summary>
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Initializes every IHttpModule bound in the kernel with the application.
    /// </summary>
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            foreach (var module in new Bootstrapper().Kernel.GetAll<IHttpModule>())
            {
                module.Init(context);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Injects the kernel's bindings into the application instance.
    /// </summary>
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> lazyKernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> lazyKernel)
        {
            this.lazyKernel = lazyKernel;
        }

        public void Init(HttpApplication context)
        {
            lazyKernel().Inject(context);
        }

        public void Dispose()
        {
        }
    }
}
