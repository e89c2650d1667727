/*
 * Runs XlsxToJson against the sample data folder and against an invalid workbook. The first test
 * checks the returned JSON and the PostgreSQL tables, and the second checks the output for an
 * unreadable file.
 */
using Npgsql;
using Server.Git;
using Xunit;

namespace Server.Tests
{
    public class XlsxToJsonTest
    {
        [Fact]
        public void ChangeScript()
        {
            using NpgsqlConnection conn = new("Host=localhost;Username=postgres;Password=postgres");
            conn.Open();
            // Drops the tables first, so the queries below can only pass if the conversion
            // recreates them.
            new NpgsqlCommand("DROP TABLE IF EXISTS \"Drop\", \"몬스터\"", conn).ExecuteNonQuery();
            string json = new XlsxToJson { repositoryPath = "../../../data" }.ChangeScript();
            // Numeric cells come back as doubles, so ids serialize as 1.0.
            Assert.Equal("{\"Item\":{\"1\":{\"id\":1.0,\"name\":\"검\"},\"2\":{\"id\":2.0,\"name\":\"방패\"}},\"몬스터\":{\"1\":{\"id\":1.0,\"name\":\"슬라임\",\"hp\":10.0},\"2\":{\"id\":2.0,\"name\":\"고블린\",\"hp\":20.0}}}", json);

            string sql = "SELECT string_agg(t::text, ';' ORDER BY id) FROM \"{0}\" t";
            // Each row is rendered as its tuple text, joined by ';' in id order.
            Assert.Equal("(1,1,0.5);(2,2,0.25)", new NpgsqlCommand(string.Format(sql, "Drop"), conn).ExecuteScalar());
            Assert.Equal("(1,슬라임,5);(2,고블린,7)", new NpgsqlCommand(string.Format(sql, "몬스터"), conn).ExecuteScalar());
        }

        [Fact]
        public void BrokenWorkbook()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(dir + "/bad.xlsx", "not a workbook");
            // A file that cannot be read as a workbook yields an empty string.
            Assert.Equal("", new XlsxToJson { repositoryPath = dir }.ChangeScript());
        }
    }
}
