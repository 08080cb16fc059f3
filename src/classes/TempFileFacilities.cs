/*
 * Builds a unique file path in the user's temp folder without creating the file.
 */
using System;
using System.IO;

namespace Facilities.classes
{
    public class TempFileFacilities
    {
        public string GenerateFileName(string extension)
        {
            var tmp = Path.GetTempPath();
            var now = DateTime.Now;
            var year = now.Year.ToString("0000");
            var month = now.Month.ToString("00");
            var day = now.Day.ToString("00");
            var hour = now.Hour.ToString("00");
            var minute = now.Minute.ToString("00");
            var second = now.Second.ToString("00");
            extension = extension.Replace(".", string.Empty);
            // The name is a second-precision timestamp, an underscore and a 32-digit hex GUID;
            // every dot is stripped from extension, so "pdf" and ".pdf" both end in ".pdf".
            return tmp + year + month + day + hour + minute + second + "_" + Guid.NewGuid().ToString("N") + "." + extension;
        }
    }
}
