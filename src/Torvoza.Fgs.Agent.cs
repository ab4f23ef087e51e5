/*
 * Each call opens its own adapter on the "Wms" connection string and selects a whole table by its
 * quoted name. A table read with GetTableData, changed and passed back to SaveDataSet has its
 * added, changed and deleted rows written to the table of the same name.
 */
using System.Configuration;
using System.Data;
using Npgsql;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// Reads whole tables, each with its key in a DataSet of its own, and writes back their changed rows.
    /// </summary>
    public static class Generic
    {
        public static DataTable GetTableData(string tableName)
        {
            DataSet ds = new DataSet();
            using (NpgsqlDataAdapter da = CreateAdapter(tableName))
            {
                // AddWithKey also loads the primary key, which the command builder needs in order
                // to build its UPDATE and DELETE statements.
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                da.Fill(ds, tableName);
            }
            return ds.Tables[tableName];
        }

        public static void SaveDataSet(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
            {
                using (NpgsqlDataAdapter da = CreateAdapter(dt.TableName))
                using (new NpgsqlCommandBuilder(da))
                {
                    // Only rows whose RowState is Added, Modified or Deleted are written; once a
                    // row is written, its changes are accepted.
                    da.Update(dt);
                }
            }
        }

        private static NpgsqlDataAdapter CreateAdapter(string tableName)
        {
            // Because the name is quoted, PostgreSQL matches it with its exact case.
            return new NpgsqlDataAdapter("SELECT * FROM \"" + tableName + "\"", ConfigurationManager.ConnectionStrings["Wms"].ConnectionString);
        }
    }
}
