/*
 * Bundles the customer order with the language strings a connector uses when building passes.
 */
using System.Collections.Specialized;
using Calrevel.PassManagement.OrderContent;

namespace Calrevel.PassManagement.Contracts
{
    public class ConnectorPassRequest
    {
        public NameValueCollection LangElements { get; set; }
        public Order CustomerOrder { get; set; }
    }
}
