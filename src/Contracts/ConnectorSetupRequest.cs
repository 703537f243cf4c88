/*
 * Holds the service and control settings, parsed from configuration, that a connector receives at
 * setup.
 */
using System.Collections.Specialized;

namespace Calrevel.PassManagement.Contracts
{
    public class ConnectorSetupRequest
    {
        public NameValueCollection ServiceSettings { get; set; }
        public NameValueCollection ControlSettings { get; set; }
    }
}
