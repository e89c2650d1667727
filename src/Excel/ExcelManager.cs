/*
 * Reads every worksheet of a workbook, opened with the given password, into sheet objects. The
 * first row supplies column names, the second supplies per-column target labels, and each later
 * row becomes a dictionary keyed by its first cell converted to long. Play fills the shared sheets
 * list and returns true, or returns false on any exception.
 */
using ExcelDataReader;

namespace Server
{
    public class sheet
    {
        public string name;
        public List<string> variable = new();
        public List<string> dataEnum = new();
        /// <summary>
        /// Row id taken from the first cell, mapped to that row's column-name/value pairs.
        /// </summary>
        public Dictionary<long, Dictionary<string, object>> dicViewer = new();
    }

    public class ExcelManager(string path, string password)
    {
        public List<sheet> sheets = new();

        //엑셀의 모든 시트 읽기, 읽지 못하면 false
        public bool Play()
        {
            try
            {
                // Registers legacy code pages, which ExcelDataReader needs on .NET Core to read
                // older .xls encodings.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                using IExcelDataReader reader = ExcelReaderFactory.CreateReader(File.OpenRead(path), new() { Password = password });
                do
                {
                    sheet s = new() { name = reader.Name };
                    for (int r = 0; reader.Read(); r++)
                    {
                        //1행 변수명, 2행 대상, 3행부터 데이터
                        object[] row = Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray();
                        // Rows 0 and 1 are headers; null cells become "" so positions still line
                        // up with the data columns.
                        if (r < 2)
                        {
                            (r == 0 ? s.variable : s.dataEnum).AddRange(row.Select(v => v?.ToString() ?? ""));
                        }
                        else if (row[0] != null)
                        {
                            // For example, variable ["id","name",""] and row [1.0,"검",x] give key
                            // 1 and {"id":1.0,"name":"검"}. Blank names are dropped, and for
                            // repeated names the first is kept. A repeated id makes Add throw.
                            s.dicViewer.Add(Convert.ToInt64(row[0]), s.variable.Zip(row).Where(v => v.First != "").DistinctBy(v => v.First).ToDictionary(v => v.First, v => v.Second));
                        }
                    }
                    sheets.Add(s);
                } while (reader.NextResult());
                return true;
            }
            catch
            {
                // Sheets added before the failure stay in the list.
                return false;
            }
        }
    }
}
