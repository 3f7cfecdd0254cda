// Stand-in for SQL Server Compact's SqlCeDataReader: holds all rows of a SQLite result, read up
// front, and converts SQLite's values (Int64, Double, text, blob) to what the program asks for.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeDataReader : IDisposable
    {
        private readonly string[] names;
        private readonly List<object[]> rows = new List<object[]>();
        private int row = -1;

        internal SqlCeDataReader(SqliteDataReader reader)
        {
            names = new string[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
                names[i] = reader.GetName(i);
            while (reader.Read())
            {
                object[] values = new object[names.Length];
                reader.GetValues(values);
                rows.Add(values);
            }
        }

        public bool Read()
        {
            if (row < rows.Count)
                row++;
            return row < rows.Count;
        }

        public void Close() { }

        public void Dispose() { }

        // Column names match in any case ("MANIDATE" finds manidate).
        public int GetOrdinal(string name)
        {
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                    return i;
            throw new IndexOutOfRangeException("No column named " + name);
        }

        public bool IsDBNull(int ordinal)
        {
            return Value(ordinal) is DBNull;
        }

        public string GetString(int ordinal)
        {
            return Convert.ToString(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public int GetInt32(int ordinal)
        {
            return Convert.ToInt32(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        public double GetDouble(int ordinal)
        {
            return Convert.ToDouble(NotNull(ordinal), CultureInfo.InvariantCulture);
        }

        // BIT columns hold 1 or 0.
        public bool GetBoolean(int ordinal)
        {
            object value = NotNull(ordinal);
            string text = value as string;
            if (text != null)
                return text.Trim() == "1" || text.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        // Dates are stored as text in the one form the stand-in writes.
        public DateTime GetDateTime(int ordinal)
        {
            return DateTime.ParseExact((string)NotNull(ordinal), SqlCeTranslate.DateForm, CultureInfo.InvariantCulture);
        }

        // Copies up to length bytes from dataIndex into buffer at bufferIndex; returns the count.
        public long GetBytes(int ordinal, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            byte[] data = (byte[])NotNull(ordinal);
            int count = (int)Math.Min(length, data.Length - dataIndex);
            Array.Copy(data, dataIndex, buffer, bufferIndex, count);
            return count;
        }

        private object Value(int ordinal)
        {
            return rows[row][ordinal] ?? DBNull.Value;
        }

        private object NotNull(int ordinal)
        {
            object value = Value(ordinal);
            if (value is DBNull)
                throw new SqlNullValueException("Column " + names[ordinal] + " is null.");
            return value;
        }
    }
}
