/*
 * Supplies shared Tahoma fonts; each one is created on first access and then cached in a static
 * field, so every caller gets the same Font instance.
 */
using System.Drawing;

namespace Facilities.classes {
  public class Fontes {
    static Font regular;
    static Font bold;
    static Font bold10;
    static Font strykeOut;
    static Font italic;

    /// <summary>
    /// All are 8.25 points except Bold10 at 10. Callers share these instances, so no caller should
    /// dispose them.
    /// </summary>
    public static Font Regular {
      get {
        if (regular == null)
          regular = new Font("Tahoma", 8.25F, FontStyle.Regular);

        return regular;
      }
    }

    public static Font Bold {
      get {
        if (bold == null)
          bold = new Font("Tahoma", 8.25F, FontStyle.Bold);

        return bold;
      }
    }

    public static Font Bold10 {
      get {
        if (bold10 == null)
          bold10 = new Font("Tahoma", 10F, FontStyle.Bold);

        return bold10;
      }
    }

    public static Font StrykeOut {
      get {
        if (strykeOut == null)
          strykeOut = new Font("Tahoma", 8.25F, FontStyle.Strikeout);

        return strykeOut;
      }
    }

    public static Font Italic {
      get {
        if (italic == null)
          italic = new Font("Tahoma", 8.25F, FontStyle.Italic);

        return italic;
      }
    }
  }
}
