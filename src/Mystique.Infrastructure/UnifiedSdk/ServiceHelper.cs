/*
 * Starts a Windows service if it is not already running and reports the outcome as a boolean
 * instead of throwing.
 */
using System;
using System.ServiceProcess;

namespace Mystique.Infrastructure.UnifiedSdk
{
    public static class ServiceHelper
    {
        /// <summary>
        /// Returns true if the service was running or reached Running within 30 seconds. Any
        /// exception, including a wait timeout or an unknown service name, returns false.
        /// </summary>
        public static bool EnsureServiceIsRunning(string serviceName)
        {
            try
            {
                using (var controller = new ServiceController(serviceName))
                {
                    if (controller.Status != ServiceControllerStatus.Running)
                    {
                        controller.Start(new[] { serviceName });
                        controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
