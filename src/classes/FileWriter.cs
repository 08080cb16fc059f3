/*
 * Writes a MemoryStream's bytes to a file and returns its path. By default the file goes to the
 * temp folder under a timestamp name ending in .pdf.
 */
using System;
using System.IO;

namespace Facilities.classes {
  public class FileWriter {
    public static string Write(MemoryStream stream) {
      var fileName = FileNameFacilities.FileNameFromCurrentDateTime() + ".pdf";
      return Write(stream, Path.GetTempPath(), fileName);
    }
    
    public static string Write(MemoryStream stream, string fileName) {
      return Write(stream, Path.GetTempPath(), fileName);
    }

    public static string Write(MemoryStream stream, string path, string fileName) {
      // Null arguments or a blank name return null and nothing is written.
      if (stream == null || path == null || fileName == null || fileName.Trim().Length == 0)
        return null;

      FileWriter writer = new FileWriter();
      writer.write(stream, path, fileName);

      // path and fileName are joined with no separator, so path must end with one, as
      // GetTempPath's result does.
      return path + fileName;
    }

    private void write(MemoryStream stream, string path, string fileName) {
      var fileInfo = new FileInfo(path + fileName);
      if (fileInfo.Exists)
        fileInfo.Delete();

      Stream objstream = fileInfo.Open(FileMode.OpenOrCreate);
      objstream.Write(stream.ToArray(), 0, stream.ToArray().Length);
      objstream.Dispose();
      objstream.Close();
    }
  }
}
