/*
 * Base for repository converters that holds the repository path and parsed sheets and finds files
 * by extension in all subfolders.
 */
namespace Server.Git
{
    public abstract class AbstractGit
    {
        public string repositoryPath;
        public List<sheet> sheets;

        //하위 폴더까지 파일 찾기
        public List<string> GetFiles(string path, string extension)
        {
            return Directory.GetFiles(path, "*" + extension, SearchOption.AllDirectories).ToList();
        }

        public abstract string ChangeScript();
    }
}
