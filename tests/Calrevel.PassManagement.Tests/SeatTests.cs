/*
 * Checks Session.GetFormattedSeats through two helpers that build a session from tickets. The
 * cases cover seat ranges, sorting of areas and rows, blank areas, repeats, unallocated seating
 * and blank rows.
 */
using Calrevel.PassManagement.OrderContent;
using Xunit;

namespace Calrevel.PassManagement.Tests
{
    public class SeatTests
    {
        static string Seats(bool allocatedSeating, params SessionTicket[] tickets)
        {
            return new Session { AllocatedSeating = allocatedSeating, Tickets = tickets }.GetFormattedSeats();
        }

        static SessionTicket Ticket(string area, string row, int seat)
        {
            return new SessionTicket("Adult", area, row, seat);
        }

        [Fact]
        public void SeatsOfARowShowAsRanges()
        {
            // Seats 5, 3, 4 and 9 sort to 3-4-5, which become one range, and 9 stands alone.
            Assert.Equal("Stalls B3-5, B9", Seats(true, Ticket("Stalls", "B", 5), Ticket("Stalls", "B", 3), Ticket("Stalls", "B", 4), Ticket("Stalls", "B", 9)));
        }

        [Fact]
        public void RowsAreasBlanksAndRepeatsFollowTheRules()
        {
            // Circle sorts before Stalls; areas are joined by a space, rows within an area by ",
            // ".
            Assert.Equal("Circle A2 Stalls B3, C1-2", Seats(true, Ticket("Stalls", "C", 2), Ticket("Stalls", "B", 3), Ticket("Circle", "A", 2), Ticket("Stalls", "C", 1)));
            // A null area shows no name and sorts first.
            Assert.Equal("A1 Stalls B2", Seats(true, Ticket("Stalls", "B", 2), Ticket(null, "A", 1)));
            // A repeated seat is listed twice, not made a range.
            Assert.Equal("B3, B3", Seats(true, Ticket("", "B", 3), Ticket("", "B", 3)));
            Assert.Equal("", Seats(false, Ticket("Stalls", "B", 3)));
            // One ticket with a blank row empties the whole result.
            Assert.Equal("", Seats(true, Ticket("Stalls", "B", 3), Ticket("Stalls", "", 4)));
        }
    }
}
