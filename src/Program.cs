/*
 * Converts the repository given as the first argument and prints the result.
 */
using Server.Git;

Console.WriteLine(new XlsxToJson { repositoryPath = args[0] }.ChangeScript());
