/*
 * Reads and writes whole text files at the folder path joined to the file name with a slash, and
 * lists the files in one folder that have the .level extension.
 */
using System.IO;
using UnityEngine;

public class FileHelper
{
  public FileHelper()
  {
  }

  public static void WriteFile(string file_path, string file_name, string str_info)
  {
    // CreateText replaces any existing file, and WriteLine adds a line break after the text, so
    // ReadFile later returns the text followed by a newline.
    StreamWriter streamWriter = File.CreateText(file_path + "/" + file_name);
    streamWriter.WriteLine(str_info);
    streamWriter.Close();
    streamWriter.Dispose();
  }

  public static string ReadFile(string file_path, string file_name)
  {
    return File.ReadAllText(file_path + "/" + file_name);
  }
  
  public static FileInfo[] AllFileInfo(string directoryPath)
  {
    DirectoryInfo info = new DirectoryInfo(directoryPath);
    return info.GetFiles("*.level");
  }
}
