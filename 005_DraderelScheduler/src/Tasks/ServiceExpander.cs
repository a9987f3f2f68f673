/*
 * A Windows service base that also carries a licence flag and a licence mail field.
 */
using System.ServiceProcess;

namespace Draderel.Scheduler.Tasks
{
    public class ServiceExpander : ServiceBase
    {
        public bool LicenceActive = false;
        public string LicenceMail;
    }
}
