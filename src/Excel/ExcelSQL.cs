/*
 * Copies each sheet into a PostgreSQL table of the same name, replacing any existing table. The
 * connection string comes from DB_CONNECTION or falls back to a local default. Columns are the
 * union of row keys in first-seen order, all typed text.
 */
using Npgsql;

namespace Server
{
    public class ExcelSQL(List<sheet> sheets)
    {
        //시트마다 테이블을 새로 만들고 모든 행 넣기
        public void DataUpdate()
        {
            using NpgsqlConnection conn = new(Environment.GetEnvironmentVariable("DB_CONNECTION") ?? "Host=localhost;Username=postgres;Password=postgres");
            conn.Open();
            foreach (sheet s in sheets)
            {
                var columns = s.dicViewer.Values.SelectMany(row => row.Keys).Distinct().ToList();
                // Positional placeholders $1..$n follow the column order, so each parameter lands
                // in its column.
                string table = Quote(s.name), insert = $"INSERT INTO {table} VALUES ({string.Join(", ", columns.Select((c, i) => "$" + (i + 1)))})";
                new NpgsqlCommand($"DROP TABLE IF EXISTS {table}; CREATE TABLE {table} ({string.Join(", ", columns.Select(c => Quote(c) + " text"))})", conn).ExecuteNonQuery();
                foreach (var row in s.dicViewer.Values)
                {
                    NpgsqlCommand cmd = new(insert, conn);
                    cmd.Parameters.AddRange(columns.Select(c => new NpgsqlParameter<string> { TypedValue = row[c]?.ToString() }).ToArray());
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Doubles embedded quotes, so a"b becomes "a""b".
        /// </summary>
        static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    }
}
