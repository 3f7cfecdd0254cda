/*
 * Collects the columns of one row in three parallel arrays and turns them into SQL INSERT or
 * UPDATE text. A caller adds columns through the Add overloads, which lowercase the name, convert
 * and optionally trim the value, and record whether it must be quoted. Each array grows by one
 * slot per column, so index i in all three always describes the same column. BuildCmd, BuildInsert
 * or BuildUpdate then walk the arrays in the order the columns were added, escaping quoted values
 * and quoting names that contain spaces. The collected columns stay in place across builds until
 * Clear empties them for the next statement.
 */
namespace NorleRio
{
    using System;
    using System.Globalization;

    /// <summary>
    /// SqlHelper class which builds SQL insert and update statements
    /// </summary>
    class SqlHelper
    {
		/// <summary>
		/// Auto declaration for column
		/// </summary>
        string[] ColumnList;
		/// <summary>
		/// Auto declaration for value array
		/// </summary>
        string[] ValueList;
		/// <summary>
		/// Auto declaration for quoted flags
		/// </summary>
        bool[] QuotedList;

		/// <summary>
		/// Auto declaration for culture info
		/// </summary>
        CultureInfo MyCultureInfo = new CultureInfo("en-US");
		
		/// <summary>
		/// SqlHelper class constructor
		/// </summary>
        public SqlHelper()
        {
            // Clear turns the null arrays into empty ones through ReDim, so the Length reads in
            // AddToArray, AnyQuery, FindIndex and the builders work from the first call.
            this.Clear();
        }

		/// <summary>
		/// Resizes the array to the specified dimension & length
		/// </summary>
		/// <param name="arr">Array</param>
		/// <param name="length">Integer</param>
        void ReDim(ref string[] arr, int length)
        {
            // A null array is treated as empty, which is how the first Clear in the constructor
            // creates the three arrays.
            if (arr == null)
            {
                arr = new string[0];
            }

            string[] result = new string[length];
            // Copies the smaller of the old and new lengths; growing a two-item array to three
            // copies two items and leaves the last slot null, while shrinking to zero copies
            // nothing.
            if (length > arr.Length)
            {
                System.Array.Copy(arr, 0, result, 0, arr.Length);
                arr = result;
            }
            else
            {
                System.Array.Copy(arr, 0, result, 0, length);
                arr = result;
            }
        }

		/// <summary>
		/// Resizes the array to the specified dimension & length
		/// </summary>
		/// <param name="arr">Array</param>
		/// <param name="length">Integer</param>
        void ReDim(ref bool[] arr, int length)
        {
            // Same resize rule as the string version, except that new slots start as false.
            if (arr == null)
            {
                arr = new bool[0];
            }

            bool[] result = new bool[length];
            if (length > arr.Length)
            {
                System.Array.Copy(arr, 0, result, 0, arr.Length);
                arr = result;
            }
            else
            {
                System.Array.Copy(arr, 0, result, 0, length);
                arr = result;
            }
        }
		
		/// <summary>
		/// Adds an specified string at the end of the array
		/// </summary>
		/// <param name="ary">Arry of strings</param>
		/// <param name="s">String</param>
		/// <returns>Int value</returns>
        int AddToArray(ref string[] ary, String s)
        {
            int oldlen = ary.Length;

            // Each append allocates a new array one longer and copies the old contents, so the old
            // length returned is the index of the new element; the third column added lands at
            // index 2.
            ReDim(ref ary, oldlen + 1);
            ary[oldlen] = s;

            return oldlen;
        }

		/// <summary>
		/// Adds an specified boolean value at the end of the array
		/// </summary>
		/// <param name="ary">Array of booleans</param>
		/// <param name="b">bool</param>
		/// <returns>int</returns>
        int AddToArray(ref bool[] ary, bool b)
        {
            int oldlen = ary.Length;

            ReDim(ref ary, oldlen + 1);
            ary[oldlen] = b;

            return oldlen;
        }

		/// <summary>
		/// Returns whether any column has been added
		/// </summary>
		/// <returns>bool</returns>
        public bool AnyQuery()
        {
            // True once at least one column has been added since the last Clear; the builders
            // still return text when the lists are empty, so this lets a caller tell that case
            // apart.
            return ColumnList.Length > 0;
        }

		/// <summary>
		/// Resizes the arrays to zero
		/// </summary>
        public void Clear()
        {
            // All three arrays are reset together so that their lengths stay equal.
            ReDim(ref ColumnList, 0);
            ReDim(ref ValueList, 0);
            ReDim(ref QuotedList, 0);
        }

		/// <summary>
		/// Returns the index value
		/// </summary>
		/// <param name="colName">String</param>
		/// <returns>int</returns>
        public int FindIndex(String colName)
        {
            // Add stores names in lowercase and the argument is lowercased here, so OrderId and
            // orderid find the same column; a miss returns -1.
            for (int Index = 0; Index < ColumnList.Length; Index++)
                if (ColumnList[Index] == colName.ToLower(MyCultureInfo))
                {
                    return Index;
                }

            return -1;
        }

		/// <summary>
		/// Returns the value of the column
		/// </summary>
		/// <param name="colName">String</param>
		/// <returns>String</returns>
        public String FindValue(String colName)
        {
            int Index = FindIndex(colName);
            if (Index != -1)
            {
                return ValueList[Index];
            }
            else
            {
                // A missing column yields an empty string, the same result as a column whose
                // stored value is empty.
                return string.Empty;
            }
        }

		/// <summary>
		/// SQL helper when colname is passed
		/// </summary>
		/// <param name="colName">String</param>
		/// <param name="value">String</param>
		/// <param name="quotes">Boolean</param>
		/// <param name="trimVal">Boolean</param>
		/// <returns>Int</returns>
        public int Add(String colName, String value, bool quotes, bool trimVal)
        {
            // If the column is already present, nothing is stored and its existing index is
            // returned, so the first value added under a name is the one the statement uses.
            int Result = FindIndex(colName);
            if (Result == -1)
            {
                String v;

                if (trimVal)
                {
                    v = value.Trim();
                }
                else
                {
                    v = value;
                }

                // An empty unquoted value becomes the literal text null, so Add("qty", "  ",
                // false) trims to an empty string and is later emitted as null rather than ''.
                if ((v.Length == 0) && (quotes == false))
                {
                    v = "null";
                }

                // The three appends must run together so that one index addresses the name, value
                // and quote flag of the same column.
                Result = AddToArray(ref ColumnList, colName.ToLower(MyCultureInfo));
                AddToArray(ref ValueList, v);
                AddToArray(ref QuotedList, quotes);
            }

            return Result;
        }

		/// <summary>
		/// SQL helper when colname is passed
		/// </summary>
		/// <param name="colName">String</param>
		/// <param name="value">String</param>
		/// <param name="quotes">Boolean</param>
		/// <returns>Int</returns>
        public int Add(String colName, String value, bool quotes)
        {
            // Values are trimmed unless the four-argument overload is called with false.
            return Add(colName, value, quotes, true);
        }
		
		/// <summary>
		/// SQL helper when colname is passed
		/// </summary>
		/// <param name="colName">String</param>
		/// <param name="value">String</param>
		/// <returns>Int</returns>
        public int Add(String colName, String value)
        {
            // Plain strings are stored as quoted values.
            return Add(colName, value, true);
        }

		/// <summary>
		/// Addss an integer value
		/// </summary>
		/// <param name="colName">String</param>
		/// <param name="i">Integer</param>
		/// <returns>Int</returns>
        public int Add(String colName, int i)
        {
            // Whole numbers are stored unquoted, as the text from ToString.
            return Add(colName, i.ToString(), false);
        }
		
		/// <summary>
		/// Adds a long value
		/// </summary>
		/// <param name="colName">String</param>
		/// <param name="i">long</param>
		/// <returns>Int</returns>
        public int Add(String colName, long i)
        {
            return Add(colName, i.ToString(), false);
        }

		/// <summary>
		/// Adds a double value
		/// </summary>
		/// <param name="colName">String</param>
		/// <param name="f">double</param>
		/// <returns>Int</returns>
        public int Add(String colName, double f)
        {
            // The en-US culture writes a dot as the decimal separator, as SQL reads it.
            return Add(colName, f.ToString(MyCultureInfo), false);
        }

		/// <summary>
		/// Adds a boolean value as 1 or 0
		/// </summary>
		/// <param name="colName">String</param>
		/// <param name="b">bool</param>
		/// <returns>Int</returns>
        public int Add(String colName, bool b)
        {
            if (b)
            {
                // True is stored as the unquoted number 1 and false as 0.
                return Add(colName, 1);
            }
            else
            {
                return Add(colName, 0);
            }
        }

		/// <summary>
		/// Formats date time value
		/// </summary>
		/// <param name="colName">String</param>
		/// <param name="dt">DateTime</param>
		/// <returns>Int</returns>
        public int Add(String colName, DateTime dt)
        {
            // The text is a four-digit year, month and day, a space, then 24-hour time; it goes
            // through the string overload, so it is trimmed and quoted.
            return Add(colName, dt.ToString("yyyyMMdd HH:mm:ss", null));
        }
		
		/// <summary>
		/// Escapes single quotes in the value
		/// </summary>
		/// <param name="Value">String</param>
		/// <returns>String</returns>
        private String FixUp(String Value)
        {
            // Doubling each single quote keeps the value inside its SQL literal, so it's becomes
            // it''s.
            return Value.Replace("'", "''");
        }
		
		/// <summary>
		/// Quotes the column name when it contains a space
		/// </summary>
		/// <param name="Field">String</param>
		/// <returns>String</returns>
        private String FieldFixUp(String Field)
        {
            // A name containing a space is wrapped in double quotes, so unit price becomes "unit
            // price"; other names are emitted as stored.
            if (Field.IndexOf(' ') >= 0)
            {
                Field = '"' + Field + '"';
            }
            return Field;
        }

		/// <summary>
		/// SQL helper command which builds the sql statement
		/// </summary>
		/// <param name="table">String</param>
		/// <param name="insert">Boolean</param>
		/// <param name="suffix">String</param>
		/// <returns>String</returns>
        public String BuildCmd(String table, bool insert, String suffix)
        {
            // An insert never receives the suffix; only the update path uses it.
            if (insert)
            {
                return BuildInsert("INSERT INTO " + table);
            }

            return BuildUpdate("UPDATE " + table, suffix);
        }

		/// <summary>
		/// SQL helper command which builds the sql statement
		/// </summary>
		/// <param name="table">String</param>
		/// <param name="insert">Boolean</param>
		/// <returns>String</returns>
        public String BuildCmd(String table, bool insert)
        {
            return BuildCmd(table, insert, string.Empty);
        }

		/// <summary>
		/// Builds the update statement
		/// </summary>
		/// <param name="prefix">String</param>
		/// <param name="suffix">String</param>
		/// <returns>String</returns>
        public String BuildUpdate(String prefix, String suffix)
        {
            // Builds prefix SET col=val pairs, separated by commas, in the order the columns were
            // added.
            string Result = prefix + " SET ";
            for (int Index = 0; Index < ColumnList.Length; Index++)
            {
                if (Index != 0)
                {
                    Result += ", ";
                }

                Result = Result + FieldFixUp(ColumnList[Index]) + "=";

                {
                    string Val = ValueList[Index];
                    // Values that are flagged as quoted or are empty are escaped and wrapped in
                    // single quotes, and all others are written raw; with qty added as 5 and note
                    // as it's, the result is UPDATE t SET qty=5, note='it''s'.
                    if (QuotedList[Index] || (Val.Length == 0))
                    {
                        Result = Result + "'" + FixUp(Val) + "'";
                    }
                    else
                    {
                        Result = Result + Val;
                    }
                }
            }

            // A non-empty suffix, such as a condition, follows after a single space.
            if (suffix.Length > 0)
            {
                Result = Result + " " + suffix;
            }
            return Result;
        }

		/// <summary>
		/// Builds the update statement
		/// </summary>
		/// <param name="prefix">String</param>
		/// <returns>String</returns>
        public string BuildUpdate(string prefix)
        {
            return BuildUpdate(prefix, string.Empty);
        }
		
		/// <summary>
		/// Builds the insert statement
		/// </summary>
		/// <param name="prefix">String</param>
		/// <param name="mid">String</param>
		/// <param name="suffix">String</param>
		/// <returns>String</returns>
        public String BuildInsert(String prefix, String mid, String suffix)
        {
            // The column list is written first and the value list second; both loops rely on the
            // arrays having the same length and order.
            string Result = prefix + " (";
            for (int Index = 0; Index < ColumnList.Length; Index++)
            {
                if (Index != 0)
                {
                    Result += ", ";
                }

                Result += FieldFixUp(ColumnList[Index]);
            }

            // The mid text goes between the two lists, and the one-argument overload passes
            // VALUES.
            Result = Result + ") " + mid + " (";

            for (int Index = 0; Index < ValueList.Length; Index++)
            {
                if (Index != 0)
                {
                    Result += ", ";
                }

                {
                    string Val = ValueList[Index];
                    // Uses the same quoting rule as BuildUpdate; after Add("id", 7) and
                    // Add("name", "it's"), BuildCmd("t", true) returns INSERT INTO t (id, name)
                    // VALUES (7, 'it''s').
                    if (QuotedList[Index] || (Val.Length == 0))
                    {
                        Result = Result + "'" + FixUp(Val) + "'";
                    }
                    else
                    {
                        Result = Result + Val;
                    }
                }
            }
            // The suffix is joined directly after the closing parenthesis with no space, unlike in
            // BuildUpdate.
            return Result + ")" + suffix;
        }

		/// <summary>
		/// Builds the insert statement
		/// </summary>
		/// <param name="prefix">String</param>
		/// <param name="mid">String</param>
		/// <returns>String</returns>
        public String BuildInsert(String prefix, String mid)
        {
            return BuildInsert(prefix, mid, string.Empty);
        }
		
		/// <summary>
		/// Formats the insert statement
		/// </summary>
		/// <param name="prefix">String</param>
		/// <returns>String</returns>
        public String BuildInsert(String prefix)
        {
            return BuildInsert(prefix, "VALUES");
        }

    }
}
