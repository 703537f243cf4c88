/*
 * Turns a pass type name into a ready connector. It looks up the active configuration row for that
 * type, loads the assembly the row names, and creates the first public class there that implements
 * IPassConnector. It then configures that instance with the row's settings before returning it.
 * Settings are stored as pipe-separated key=value text and parsed by Utility. Each call queries
 * the database and builds a fresh connector, with nothing cached.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Calrevel.PassManagement.Contracts;

namespace Calrevel.PassManagement.InternalHelpers
{
    internal class PassManagerFactory
    {
        private Calrevel.Data.DCEngine _dcEngine;

        public PassManagerFactory(Calrevel.Data.DCEngine dcEngine)
        {
            _dcEngine = dcEngine;
        }

        public IPassConnector GetPassConnectorForConnectorType(string connectorType)
        {
            //Find Connector with correct  name
            string sqlStr = "Select top 1 * from tblPassModuleConfig where PMC_strPassType = " + Calrevel.Data.DCEngine.SQLServerStr(connectorType) +
                " and PMC_strStatus = 'A'";

            Calrevel.Data.DCList list = null;
            
            if (!_dcEngine.GetList(sqlStr, ref list))
            {
                throw new ApplicationException("Could not retrieve configuration records from the Database. Please check the DBEngine Logs for more");
            }

            // MoveNext positions on the first row before the fields are read; an empty result,
            // meaning no active row for this type, raises an exception.
            if (list == null || list.RowCount < 1 || !list.MoveNext())
            {
                throw new ApplicationException("Could not find a record to match the requested type");
            }

            // Only the first service settings column is read into the service settings.
            string serviceSettings1 = (string)list.FieldValueNoNull("PMC_strServiceSettings1");
            string controlSettings = (string)list.FieldValueNoNull("PMC_strControlSettings");
            string assemblyName = (string)list.FieldValueNoNull("PMC_strAssemblyName");

            // The returned connector is already set up.
            return LoadConnectorWithSettings(connectorType, assemblyName, serviceSettings1, controlSettings);
        }
        private IPassConnector LoadConnectorWithSettings(string connectorType, string assemblyName, string serviceSettings, string controlSettings)
        {
            IPassConnector connector = Utility.GetImplementingClassFromAssembly(assemblyName, typeof(IPassConnector));

            NameValueCollection serviceSettingsCollection = Utility.CreateNameValueCollection(serviceSettings);
            NameValueCollection controlSettingsCollection = Utility.CreateNameValueCollection(controlSettings);

            // Setup runs here so that callers can go straight to GetPasses.
            connector.SetupConnector(new ConnectorSetupRequest { ControlSettings = controlSettingsCollection, ServiceSettings = serviceSettingsCollection });
            return connector;
        }
    }
    
}
