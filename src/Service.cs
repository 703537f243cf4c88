/*
 * Public entry point for passes. It builds a connector for a configured pass type through
 * PassManagerFactory and sends it the order together with the language strings chosen by
 * useAltlang. It returns the passes the connector produces, and it also lists the pass types
 * marked to always be emailed. A new factory and connector are created on every call.
 */
using System.Collections.Generic;
using Calrevel.PassManagement.Contracts;
using Calrevel.PassManagement.OrderContent;
using Calrevel.PassManagement.InternalHelpers;

namespace Calrevel.PassManagement
{
    public class Service
    {
        private readonly Calrevel.Data.DCEngine _dcEngine;

        public Service(Calrevel.Data.DCEngine dcEngine)
        {
            _dcEngine = dcEngine;
        }

        public IEnumerable<Pass> GetEventPassesForSelectedModel(string connectorType, Order customerOrder, bool useAltlang)
        {
            PassManagerFactory passConnectorFactory = new PassManagerFactory(_dcEngine);
            IPassConnector passConnector = passConnectorFactory.GetPassConnectorForConnectorType(connectorType);

            var response = passConnector.GetPasses(new ConnectorPassRequest { CustomerOrder = customerOrder, LangElements = Utility.GetLanguageForPass(useAltlang) });
            
            return response.Passes;
        }


        public IEnumerable<string> GetAlwaysEmailedPassTypes()
        {
            return Utility.GetAlwaysEmailedPassTypes(_dcEngine);
        }
    }
}
