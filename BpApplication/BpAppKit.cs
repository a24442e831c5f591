/*
 * Groups an Application, its AutoNotifications object and a System.Diagnostics Process in one
 * holder, filled through the constructor or the public setters.
 */
using BpNT;
using System.Diagnostics;

namespace BpApplication
{
    public class BpAppKit
    {
        public Application BpApp { get; set; }
        public AutoNotifications AutoNotification { get; set; }
        public Process Process { get; set; }

        /// <summary>
        /// Leaves all three properties null until they are assigned.
        /// </summary>
        public BpAppKit()
        {
        }

        public BpAppKit(Application bpApp, AutoNotifications autoNotification, Process process)
        {
            BpApp = bpApp;
            AutoNotification = autoNotification;
            Process = process;
        }
    }
}
