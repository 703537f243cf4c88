/*
 * A customer's booking holds identity and contact fields plus the booked sessions, which are added
 * only through AddSession.
 */
using System.Collections.Generic;
using System.Collections;

namespace Calrevel.PassManagement.OrderContent
{
    public class Order
    {
        /// <summary>
        /// SessionDetails hands out this list itself, so it reflects later AddSession calls.
        /// </summary>
        private List<Session> _sessions = new List<Session>();

        public IEnumerable<Session> SessionDetails
        {
            get { return _sessions; }
        }

        public void AddSession(Session sess)
        {
            _sessions.Add(sess);
        }

        public string BookingID { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerName { get; set; }
    }
}
