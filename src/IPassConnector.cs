/*
 * Contract for loadable pass connectors: the factory calls SetupConnector once before returning
 * one, then Service asks it for passes.
 */
using Calrevel.PassManagement.Contracts;
using Calrevel.PassManagement.OrderContent;

namespace Calrevel.PassManagement
{
    public interface IPassConnector
    {
        void SetupConnector(ConnectorSetupRequest request);
        ConnectorPassResponse GetPasses(ConnectorPassRequest request);
    }
}
