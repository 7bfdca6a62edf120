using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrintReady.Util
{
    /// <summary>
    /// The DataUtil reshapes query tables for export
    /// </summary>
    public static class DataUtil
    {
        /// <summary>
        /// Turns a long table (one row per measurement) into a wide one: one row per group and key
        /// value, the group and key columns first, then one column per distinct pivot name (in the
        /// order first met) holding the pivot value. Rows are ordered by group, then key, so the
        /// rows of one group are contiguous, as SheetUtil's chart ranges require. A null or empty
        /// groupByColumn means no grouping.
        /// </summary>
        public static DataTable GetPivot(DataTable queryTable, string keyColumn, string pivotNameColumn, string pivotValueColumn, string groupByColumn)
        {
            bool grouped = !String.IsNullOrEmpty(groupByColumn);
            DataTable pivotTable = new DataTable(queryTable.TableName);
            if (grouped)
                pivotTable.Columns.Add(groupByColumn, queryTable.Columns[groupByColumn].DataType);
            pivotTable.Columns.Add(keyColumn, queryTable.Columns[keyColumn].DataType);

            Type valueType = queryTable.Columns[pivotValueColumn].DataType;
            foreach (DataRow dataRow in queryTable.Rows)
            {
                string pivotName = dataRow[pivotNameColumn].ToString();
                if (!pivotTable.Columns.Contains(pivotName))
                    pivotTable.Columns.Add(pivotName, valueType);
            }

            var orderedRows = queryTable.AsEnumerable()
                .OrderBy(dataRow => grouped ? dataRow[groupByColumn] : null, Comparer<object>.Default)
                .ThenBy(dataRow => dataRow[keyColumn], Comparer<object>.Default);

            DataRow pivotRow = null;
            foreach (DataRow dataRow in orderedRows)
            {
                // a new wide row starts whenever the group or the key value changes
                if (pivotRow == null || !pivotRow[keyColumn].Equals(dataRow[keyColumn]) ||
                    (grouped && !pivotRow[groupByColumn].Equals(dataRow[groupByColumn])))
                {
                    pivotRow = pivotTable.NewRow();
                    if (grouped)
                        pivotRow[groupByColumn] = dataRow[groupByColumn];
                    pivotRow[keyColumn] = dataRow[keyColumn];
                    pivotTable.Rows.Add(pivotRow);
                }
                pivotRow[dataRow[pivotNameColumn].ToString()] = dataRow[pivotValueColumn];
            }

            return pivotTable;
        }
    }
}
