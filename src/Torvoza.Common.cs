using System.Data;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Common
{
    public static class GenericCommon
    {
        /// <summary>
        /// Drops the table's primary key and the not-null rule it put on the key columns.
        /// </summary>
        public static void RemoveDataTableKey(DataTable dt)
        {
            DataColumn[] key = dt.PrimaryKey;
            dt.PrimaryKey = null;
            foreach (DataColumn dc in key)
            {
                dc.AllowDBNull = true;
            }
        }

        public static DataRow GetDataRowByDataTableSelect(DataTable dt, string filter)
        {
            return dt.Select(filter).FirstOrDefault();
        }

        public static void GridViewBestFitColumns(GridView view)
        {
            view.BestFitColumns();
        }
    }
}
