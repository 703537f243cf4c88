// Stand-in for a connector plug-in: renders each session of an order as a plain text pass.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calrevel.PassManagement;
using Calrevel.PassManagement.Contracts;
using Calrevel.PassManagement.OrderContent;

namespace TextPassConnector
{
    public class TextPassConnector : IPassConnector
    {
        ConnectorSetupRequest _settings;

        public void SetupConnector(ConnectorSetupRequest request)
        {
            _settings = request;
        }

        /// <summary>
        /// One pass per session; each line is a label from LangElements and its value.
        /// </summary>
        public ConnectorPassResponse GetPasses(ConnectorPassRequest request)
        {
            List<Pass> passes = new List<Pass>();
            Order order = request.CustomerOrder;

            foreach (Session session in order.SessionDetails)
            {
                StringBuilder text = new StringBuilder();
                string[,] lines =
                {
                    { "PassDescription", order.BookingID },
                    { "Film", session.FilmName },
                    { "SessionDate", session.SessionRealShow.ToString("yyyy-MM-dd HH:mm") },
                    { "Screen", session.SessionScreenName },
                    { "Seats", session.GetFormattedSeats() },
                    { "Tickets", string.Join(", ", session.Tickets.Select(t => t.TicketTypeName)) },
                    { "Address", session.CinemaLocation.Address },
                    { "Parking", session.CinemaLocation.ParkingInstructions },
                    { "Transport", session.CinemaLocation.TransportInstructions },
                };
                for (int i = 0; i < lines.GetLength(0); i++)
                    text.AppendLine(request.LangElements[lines[i, 0]] + ": " + lines[i, 1]);

                passes.Add(new Pass(_settings.ServiceSettings["PassModel"], _settings.ControlSettings["FileExtention"],
                                    Encoding.UTF8.GetBytes(text.ToString()), order.BookingID + "-" + session.SessionId));
            }
            return new ConnectorPassResponse { Passes = passes };
        }
    }
}
