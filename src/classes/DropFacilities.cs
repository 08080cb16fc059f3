using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Facilities.classes {
  public class DropFacilities {
    /// <summary>
    /// Returns the path of a single dropped file, or null when the drop carries neither a file list
    /// nor a file group descriptor.
    /// </summary>
    public string FileDrop(DragEventArgs args) {
      if (args.Data.GetDataPresent(DataFormats.FileDrop)) {
        // Files dragged from disk arrive as a path array, and nothing is copied. Dropping more
        // than one file throws.
        string[] files = (string[]) args.Data.GetData(DataFormats.FileDrop);
        if (files.Count() > 1)
          throw new Exception("Apenas um arquivo por vez!");

        return files[0];
      }

      // This branch handles a dropped item that has no path on disk. Only the first descriptor's
      // name and the matching contents are used, and they are written to the temp folder.
      if (args.Data.GetDataPresent("FileGroupDescriptor")) {
        var ms = (Stream) args.Data.GetData("FileGroupDescriptor");
        var shellFileGroupDescriptor = new byte[512];
        ms.Read(shellFileGroupDescriptor, 0, 512);
        //To retrieve the file name, start from the 76th byte.
        var fileName = new StringBuilder("");
        for (int i = 76; shellFileGroupDescriptor[i] != 0; i++) {
          //add the contents of the file name to fileName String
          fileName.Append(Convert.ToChar(shellFileGroupDescriptor[i]));
        }

        ms.Close();
        //Glue the file name to the temp path
        string tempPath = Path.GetTempPath();
        // GetFileName strips any directory parts from the name. The check below then rejects any
        // name whose full path does not resolve directly inside the temp folder.
        string saveFilePath = Path.GetFullPath(Path.Combine(tempPath, Path.GetFileName(fileName.ToString())));
        string tempDirectory = Path.GetFullPath(tempPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        if (!string.Equals(Path.GetDirectoryName(saveFilePath), tempDirectory, StringComparison.OrdinalIgnoreCase))
          throw new Exception("Nome de arquivo inválido!");
        //Abstract the file contents in the form of an array of bytes
        var insideFile = (MemoryStream)args.Data.GetData("FileContents", true);
        var buffer = new byte[insideFile.Length];
        insideFile.Position = 0;
        //Read from index 0 to the end
        insideFile.Read(buffer, 0, (int) insideFile.Length);
        //Write the contents to the temp file with FileMode.Create
        var fw = new FileStream(saveFilePath, FileMode.Create);
        fw.Write(buffer, 0, buffer.Length);
        fw.Close();

        return new FileInfo(saveFilePath).FullName;
      }

      return null;
    }
  }
}
