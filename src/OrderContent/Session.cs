/*
 * Describes one booked screening and its tickets, and turns the tickets' seats into a single
 * summary line through TicketDisplayHandler. SessionTicket holds one ticket's type, area category
 * and optional seat.
 */
using System;
using System.Collections.Generic;
using Calrevel.PassManagement.InternalHelpers;

namespace Calrevel.PassManagement.OrderContent
{
    public class Session
    {
        public string Barcode { get; set; }
        public Cinema CinemaLocation { get; set; }
        public string FilmName { get; set; }
        public int FilmDuration { get; set; }
        public bool AllocatedSeating { get; set; }
        public string SessionId { get; set; }
        public string OrderTotalFormatted { get; set; }
        public string SessionScreenName { get; set; }
        public DateTime SessionRealShow { get; set; }

        /// <summary>
        /// Returns an empty string when seating is unallocated, when Tickets is null, or when any
        /// ticket has an empty SeatRow. Otherwise, tickets in area Stalls with seats A1, A2 and A4
        /// become "Stalls A1-2, A4".
        /// </summary>
        public string GetFormattedSeats()
        {
            if ((!AllocatedSeating) || (Tickets == null))
                return "";

            TicketDisplayHandler seatDisplayCalc = new TicketDisplayHandler();

            if(Tickets != null)
                foreach (var ticket in Tickets)
                {
                    // A single unseated ticket blanks the whole summary.
                    if(ticket.SeatRow == "")
                        return "";

                    seatDisplayCalc.AddTicket(ticket.AreaCategory, ticket.SeatRow, ticket.SeatNumber);
                }
            return seatDisplayCalc.ToString();
        }

        public IEnumerable<SessionTicket> Tickets { get; set; }
    }

    public class SessionTicket
    {
        private string _areaCategory;

        public SessionTicket()
        {
        }

        public SessionTicket(string ticketTypeName, string areaCategory, string seatRow, int seatNumber)
        {
            TicketTypeName = ticketTypeName;
            AreaCategory = areaCategory;
            SeatRow = seatRow;
            SeatNumber = seatNumber;
        }

        /// <summary>
        /// Constructor for tickets without a seat: SeatRow stays null and SeatNumber stays 0.
        /// </summary>
        public SessionTicket(string ticketTypeName, string areaCategory)
        {
            TicketTypeName = ticketTypeName;
            AreaCategory = areaCategory;
        }

        public string TicketTypeName { get; set; }
        public string SeatRow { get; set; }
        public int SeatNumber { get; set; }

        /// <summary>
        /// A null area category reads back as empty, so TicketDisplayHandler's keys and blank-area
        /// checks never see null.
        /// </summary>
        public string AreaCategory
        {
            get { return _areaCategory ?? ""; }
            set { _areaCategory = value; }
        }
    }
}
