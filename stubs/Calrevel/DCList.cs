// Stand-in for Calrevel.Data.DCList, the maker's query result list: rows with a cursor that starts
// before the first row.
using System;
using System.Collections.Generic;

namespace Calrevel.Data
{
    public class DCList
    {
        readonly List<Dictionary<string, object>> _rows;
        int _position = -1;

        public DCList(List<Dictionary<string, object>> rows)
        {
            _rows = rows;
        }

        public int RowCount
        {
            get { return _rows.Count; }
        }

        public bool MoveNext()
        {
            if (_position + 1 >= _rows.Count)
                return false;
            _position++;
            return true;
        }

        public void MoveTo(int row)
        {
            _position = row;
        }

        /// <summary>
        /// The column's value in the current row, "" for a NULL.
        /// </summary>
        public object FieldValueNoNull(string column)
        {
            object value = _rows[_position][column];
            return value is DBNull ? "" : value;
        }
    }
}
