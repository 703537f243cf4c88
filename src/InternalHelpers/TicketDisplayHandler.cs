/*
 * Builds a compact seat summary from individual tickets. Each seat is filed under a key made of
 * area category and row joined by a pipe. The SortedList orders these keys with the default string
 * comparer, so rows of one area come out together and in key order. ToString prints each area
 * category once, followed by each row's runs of consecutive seats, for example "Stalls A1-3, A5,
 * B2 Circle C7". Clear empties the handler so it can be reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calrevel.PassManagement.OrderContent;

namespace Calrevel.PassManagement.InternalHelpers
{
    public class TicketDisplayHandler
    {
        /// <summary>
        /// ToString splits each key at its first pipe to recover the area category and the row.
        /// </summary>
        SortedList<string, List<int>> m_Transactions = new SortedList<string, List<int>>();

        /// <summary>
        /// Every list is created holding one seat, so no stored list is ever empty.
        /// </summary>
        public void AddTicket(string areaCat, string row, int seat)
        {
            if (m_Transactions.ContainsKey(areaCat + "|" + row))
            {
                m_Transactions[areaCat + "|" + row].Add(seat);
            }
            else
            {
                List<int> list = new List<int>();
                list.Add(seat);
                m_Transactions.Add(areaCat + "|" + row, list);
            }
        }

        /// <summary>
        /// Keys arrive in sorted order, so all rows of one area category are adjacent and the area
        /// name is printed only when it changes.
        /// </summary>
        public override string ToString()
        {
            StringBuilder output = new StringBuilder();

            string lastAreaCategory = "";
            bool firstSeat = true;

            foreach (string cat in m_Transactions.Keys)
            {
                string areaCat = cat.Substring(0, cat.IndexOf("|"));
                string row = cat.Substring(cat.IndexOf("|") + 1);
                // On an area change, the first group prints the name only if it is non-blank, and
                // later groups are separated by a space, with the name added when it is non-blank.
                // Resetting firstSeat keeps the next row from getting a leading comma.
                if (lastAreaCategory != areaCat)
                {
                    if (output.Length == 0)
                    {
                        if(areaCat.Trim().Length != 0)
                            output.Append(areaCat + " ");
                    }
                    else
                    {
                        if (areaCat.Trim().Length == 0)
                        {
                            output.Append(" ");
                        }
                        else
                        {
                            output.Append(" " + areaCat + " ");
                        }
                    }
                    firstSeat = true;
                }
                lastAreaCategory = areaCat;

                if (firstSeat)
                    output.Append(GetSeatStringForRow(row, m_Transactions[cat]));
                else
                    output.Append(", " + GetSeatStringForRow(row, m_Transactions[cat]));

                // Later rows within the same area are joined by ", ".
                firstSeat = false;
            }

            return output.ToString();
        }

        private string GetSeatStringForRow(string row, List<int> seatList)
        {
            StringBuilder output = new StringBuilder();

            // Sorts in place, which also reorders the list stored in m_Transactions.
            seatList.Sort();

            List<int> seatBuffer = new List<int>();

            for (int i = 0; i < seatList.Count; i++)
            {
                if (seatBuffer.Count == 0)
                {
                    seatBuffer.Add(seatList[i]);
                }
                else
                {
                    // Any gap other than exactly 1 ends the current run. The run is written out
                    // and a new one starts with this seat. For example, seats 1,2,3,5 give "A1-3"
                    // and then "A5".
                    if ((seatList[i] - seatBuffer[seatBuffer.Count - 1]) != 1)
                    {
                        if (output.Length == 0)
                        {
                            output.Append(GetSeatString(row, seatBuffer));
                        }
                        else
                        {

                            output.Append(", " + GetSeatString(row, seatBuffer));
                        }
                        seatBuffer.Clear();
                        seatBuffer.Add(seatList[i]);
                    }
                    else
                    {
                        seatBuffer.Add(seatList[i]);
                    }
                }
            }

            // The last run is still in the buffer after the loop and is flushed here. The buffer
            // is non-empty because every stored list holds at least one seat.
            if (output.Length == 0)
            {
                output.Append(GetSeatString(row, seatBuffer));
            }
            else
            {
                output.Append(", " + GetSeatString(row, seatBuffer));
            }

            return output.ToString();

        }

        /// <summary>
        /// A single seat prints as row plus number (A5). A run prints its first and last seat with
        /// the row only once (A1-3).
        /// </summary>
        private string GetSeatString(string row, List<int> seatList)
        {
            if (seatList.Count == 1)
            {
                return row + seatList[0];
            }
            else
            {
                return row + seatList[0] + "-" + seatList[seatList.Count - 1];
            }
        }

        public void Clear()
        {
            m_Transactions.Clear();
        }
    }
}
