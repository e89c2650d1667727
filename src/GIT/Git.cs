/*
 * Reads every .xlsx file under the repository path and splits each sheet's rows between a client
 * JSON payload and a server database update, according to the sheet's first dataEnum entry. Server
 * sheets go only to ExcelSQL and client sheets only to the JSON. Sheets marked all go to both
 * after filtering their columns. The database update runs once, after every file has parsed, and
 * the JSON string is returned.
 */
using Newtonsoft.Json;

namespace Server.Git
{
    public class XlsxToJson : AbstractGit
    {
        //해당 디렉토리의 모든 엑셀 파일을 읽어서 1차원 리스트에 정보 저장
        public override string ChangeScript()
        {
            List<string> paths = GetFiles(repositoryPath, ".xlsx");
            Dictionary<string, Dictionary<long, Dictionary<string, object>>> jsonObject = new();
            List<sheet> list_sheet = new();

            for (int i = 0; i < paths.Count; i++)
            {
                ExcelManager m = new ExcelManager(paths[i], "");
                if (m.Play())
                {
                    sheets = m.sheets;
                    for (int s = 0; s < sheets.Count; s++)
                    {
                        // This is the same reference as the sheet's data, so columns removed here
                        // also disappear from the sheet handed to ExcelSQL.
                        Dictionary<long, Dictionary<string, object>> serverJson = sheets[s].dicViewer;
                        // Copies each row's dictionary so that removing server-only columns leaves
                        // serverJson untouched.
                        Dictionary<long, Dictionary<string, object>> clientJson = sheets[s].dicViewer.ToDictionary(d => d.Key, d => new Dictionary<string, object>(d.Value));
                        // Any other first tag, or an empty tag list, skips the sheet.
                        switch (sheets[s].dataEnum.FirstOrDefault())
                        {
                            case "server":
                                //Client에서 필요없는 항목일 경우 제외시키기
                                list_sheet.Add(sheets[s]);
                                break;

                            case "client":
                                // Dictionary.Add throws if two sheets share a name.
                                jsonObject.Add(sheets[s].name, sheets[s].dicViewer);
                                break;

                            case "all":
                                // Index 0 is the sheet tag, and index k pairs a column tag with
                                // variable[k]. For example, tags all, client, server with
                                // variables id, hp, cost drop hp from the server rows and cost
                                // from the client rows.
                                for (int k = 1; k < sheets[s].dataEnum.Count; k++)
                                {
                                    if (sheets[s].dataEnum[k] == "client")
                                    {
                                        foreach (var dic in serverJson)
                                        {
                                            dic.Value.Remove(sheets[s].variable[k]);
                                        }
                                    }

                                    if (sheets[s].dataEnum[k] == "server")//서버인 경우
                                    {
                                        foreach (var dic in clientJson)
                                        {
                                            dic.Value.Remove(sheets[s].variable[k]);
                                        }
                                    }
                                }
                                list_sheet.Add(sheets[s]);
                                jsonObject.Add(sheets[s].name, clientJson);
                                break;
                        }
                    }
                }
                else
                {
                    // One unreadable file aborts the whole run with an empty string and no
                    // database update.
                    return "";
                }
            }

            if (sheets != null && list_sheet.Count != 0)
            {
                ExcelSQL db = new ExcelSQL(list_sheet);
                db.DataUpdate();
            }
            return JsonConvert.SerializeObject(jsonObject);
        }
    }
}
