/*
 * Helpers for upper-cased file extensions and timestamp-based file names.
 */
using System;
using System.Linq;

namespace Facilities.classes {
  public class FileNameFacilities {
    public static string GetFileExtension(string fileName) {
      var splitted = fileName.Split('.');
      // "a.tar.gz" gives "GZ"; a name with no dot gives null.
      return splitted.Length > 1 ? splitted.Last().ToUpper() : null;    
    }

    public static string FileNameFromCurrentDateTime() {
      return DateTime.Now.ToString("yyyyMMddHHmmssfff");
    }
  }
}
