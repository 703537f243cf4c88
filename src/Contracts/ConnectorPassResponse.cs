/*
 * Carries the passes that a connector produced for one pass request.
 */
using System.Collections.Generic;

namespace Calrevel.PassManagement.Contracts
{
    public class ConnectorPassResponse
    {
        public IEnumerable<Pass> Passes { get; set; }
    }
}
