/*
 * Pulls numeric codes out of text by splitting it on runs of non-digits and reading the leading
 * pieces.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Facilities.classes {
  public class ExtratorDeCodigos {
    public int ExtraiCodigo(string text) {
      try {
        var split = Regex.Split(text, @"\D+");
        // "12-ABC" gives 12. Text that starts with a non-digit leaves an empty first piece; the
        // conversion throws and 0 is returned.
        return Convert.ToInt32(split.First());
      }
      catch {
        return 0;
      }
    }

    public int? ExtraiCodigo(string text, int? codigoDefault) {
      try {
        var split = Regex.Split(text, @"\D+");
        int value = Convert.ToInt32(split.First());

        return (value == 0) ? codigoDefault : value;
      }
      catch {
        return codigoDefault;
      }
    }
    
    public string ExtraiCodigoDeServicoISS(string text) {
      try {
        var split = Regex.Split(text, @"\D+");
        return split[0] + "." + split[1];
      }
      catch {
        return null;
      }
    }
  }
}
