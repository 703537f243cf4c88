/*
 * Venue details attached to a session: address, name, coordinates, parking and transport notes,
 * and the venue's time zone.
 */
using System;

namespace Calrevel.PassManagement.OrderContent
{
    public class Cinema
    {
        public string Address { get; set; }
        public string Name { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string ParkingInstructions { get; set; }
        public string TransportInstructions { get; set; }
        public TimeZoneInfo TimeZone { get; set; }
        
    }
}
