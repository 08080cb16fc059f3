/*
 * Lays out cheque text as fixed-position lines: the amount, the amount in words over two
 * asterisk-filled lines, the payee, then place, day, month and year, placed by leading spaces and
 * blank lines.
 */
using System;
using System.Text;
using DataTransfer.DTO;

namespace Facilities.classes {
  public class FormatadorDeCheque	{
    private StringBuilder result;

    public string FormataPadraoSicredi(ChequeDTO cheque) {
      result = new StringBuilder();
      string[] lines = split(cheque.ValorPorExtenso, 58);

      write(50, string.Format("({0:#,##0.00})", cheque.Valor));
      skip(1);
      // When the words fit on one line, that line is padded to 58 with asterisks; the second line
      // is always padded to 56.
      write(8, string.IsNullOrEmpty(lines[1]) ? lines[0].PadRight(58, '*') : lines[0]);
      skip(1);
      write(2, lines[1].PadRight(56, '*'));
      skip(1);
      write(2, cheque.NomeDoFavorecido);
      skip(1);
      write(2, string.Format("{0}, {1:00}", cheque.Localidade.PadLeft(38), cheque.DataDeEmissao.Day));
      write(3, cheque.MesPorExtenso.PadRight(12));
      write(2, cheque.DataDeEmissao.Year.ToString("0000"));

      skip(8);

      return result.ToString();
    }

    /// <summary>
    /// Words split on spaces and commas go to the second line once adding one would pass maxLength,
    /// and the second line never wraps. With maxLength 10, "um dois tres quatro" gives "um dois "
    /// and "tres quatro ".
    /// </summary>
    private string[] split(string source, int maxLength)	{
      string[] splitted = new string[] { string.Empty, string.Empty };

      string[] words = source.Split(' ', ',');

      int position = 0;

      foreach (string word in words)
      {
        int spaceForSplittedPosition = splitted[position].Length + word.Length;
        if (spaceForSplittedPosition > maxLength && position < splitted.Length - 1)
          position++;

        splitted[position] += word + " ";
      }

      return splitted;
    }

    private void skip(int count)
    {
      for (int i=0;i<count;i++)
      {
        result.AppendLine();
      }
    }

    private void write(int spacesBefore, string text)
    {
      result.Append(new string(' ', spacesBefore) + text);
    }
  }
}
