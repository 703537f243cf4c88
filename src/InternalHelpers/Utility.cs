/*
 * Static helpers behind the factory and Service. They load a connector class by reflection, parse
 * pipe-separated key=value settings text, and query the pass types flagged to always be emailed.
 * They also build the set of language strings sent to connectors from INI settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Calrevel.Common;
using Calrevel.PassManagement.Contracts;

namespace Calrevel.PassManagement.InternalHelpers
{
    static internal class Utility
    {
        /// <summary>
        /// Loads the named assembly and returns a new instance, made with the parameterless
        /// constructor, of the first public class that is assignable to interfaceType, in the order
        /// GetTypes yields them. The result is cast to IPassConnector whatever interfaceType is
        /// passed.
        /// </summary>
        public static IPassConnector GetImplementingClassFromAssembly(string assemblyName, Type interfaceType)
        {
            Assembly dynamicAssembly = Assembly.Load(assemblyName);

            foreach (Type t in dynamicAssembly.GetTypes())
            {
                if (!t.IsClass || !t.IsPublic)
                    continue;

                if (!interfaceType.IsAssignableFrom(t))
                    continue;
                
                t.GetInterfaceMap(interfaceType);

                //No exception means it is the class i am after
                return (IPassConnector)Activator.CreateInstance(t);
            }
            throw new ApplicationException("Could not find an assembly to match that in the configuration table - " + assemblyName);
        }

        /// <summary>
        /// Parses settings text such as "a=1|b=x=y||" into a→"1" and b→"x=y". Empty entries are
        /// dropped and each value is split at its first '='.
        /// </summary>
        public static NameValueCollection CreateNameValueCollection(string collectionValue)
        {
            NameValueCollection nvc = new NameValueCollection();
            string[] arrParams;
            string key, val;

            arrParams = collectionValue.Split(new string[1] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (string param in arrParams)
            {
                // An entry with no '=' makes IndexOf return -1, and Substring(0, -1) then throws.
                key = param.Substring(0, param.IndexOf("="));
                val = param.Substring(param.IndexOf("=") + 1);

                // Add keeps repeated keys, and the collection's indexer then returns their values
                // joined by commas.
                nvc.Add(key, val);
            }

            return nvc;
        }

        /// <summary>
        /// Returns the pass type of every active configuration row whose always-email flag is Y, in
        /// the order the database returns them.
        /// </summary>
        public static List<string> GetAlwaysEmailedPassTypes(Calrevel.Data.DCEngine data)
        {
            //Select the Alwaysemail target
            string sqlStr = "Select PMC_strPassType from tblPassModuleConfig where PMC_strAlwaysEmail = " + Calrevel.Data.DCEngine.SQLServerStr("Y") +
                " and PMC_strStatus = 'A'";

            Calrevel.Data.DCList list = null;
            if (!data.GetList(sqlStr, ref list))
            {
                throw new ApplicationException("Could not retrieve records from the Database. Please check the DBEngine Logs for more");
            }

            List<string> strList = new List<string>();
            // Rows are visited by index with MoveTo, so the loop does not depend on the list's
            // current position.
            for (int i = 0; i < list.RowCount; i++)
            {
                list.MoveTo(i);
                strList.Add((string)list.FieldValueNoNull("PMC_strPassType"));
            }
            return strList;
        }

        /// <summary>
        /// Builds a fixed set of thirteen label keys for connectors. Each value comes from
        /// GetLanguageElement, which selects the alt or primary setting by useAltLang and supplies
        /// the English text shown here as the default argument.
        /// </summary>
        public static NameValueCollection GetLanguageForPass(bool useAltLang)
        {
            NameValueCollection langStr = new NameValueCollection();
            langStr.Add("Film", GetLanguageElement(useAltLang, "Film", "Film"));
            // The collection key PassDescription is looked up under the setting name
            // EventPassDescription.
            langStr.Add("PassDescription", GetLanguageElement(useAltLang, "EventPassDescription", "Your Movie Tickets"));
            langStr.Add("Gratitude", GetLanguageElement(useAltLang, "Gratitude", "Thank you for your purchase"));
            langStr.Add("TicketInfoLeader", GetLanguageElement(useAltLang, "TicketInfoLeader", "Your ticket information"));
            langStr.Add("CinemaInfoLeader", GetLanguageElement(useAltLang, "CinemaInfoLeader", "Directions and parking information"));
            langStr.Add("SessionDate", GetLanguageElement(useAltLang, "SessionDate", "Start Time"));
            langStr.Add("Screen", GetLanguageElement(useAltLang, "Screen", "Screen"));
            langStr.Add("Seats", GetLanguageElement(useAltLang, "Seats", "Seats"));
            langStr.Add("Tickets", GetLanguageElement(useAltLang, "Tickets", "Tickets"));
            langStr.Add("Address", GetLanguageElement(useAltLang, "Address", "Address"));
            langStr.Add("Parking", GetLanguageElement(useAltLang, "Parking", "Parking"));
            langStr.Add("Transport", GetLanguageElement(useAltLang, "Transport", "Transport"));
            langStr.Add("Location", GetLanguageElement(useAltLang, "Location", "Location"));

            return langStr;
        }

        private static string GetLanguageElement(bool useAltLang, string langElement, string langDefault)
        {
            return Config.GetIniSetting("CalrevelPassManagement",
                                        useAltLang ? "alt" : "primary",
                                        langElement,
                                        langDefault);
        }
    }
}
