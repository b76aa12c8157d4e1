// Stand-in for ClickOnce deployment (System.Deployment's ApplicationDeployment), which Mono lacks.
// It holds only what Utils.AppTitle calls; nothing started here is network deployed.
using System;

namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidOperationException("The application is not network deployed."); }
        }

        public Version CurrentVersion { get; }
    }
}
