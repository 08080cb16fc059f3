/*
 * Adds DataGridView extension methods for copying and pasting cell blocks, moving to the next
 * editable cell, and selecting rows or restoring a selection after a refresh. Paste runs a chain
 * of private steps that pass data along through the static fields. The clipboard text is split
 * into rows, counted, checked against the grid, parsed to decimals and written from one anchor
 * cell. The fields are static, so all grids share them and the steps must run in Paste's order.
 * BeginUpdate saves the selected row index in the grid's Tag and EndUpdate reads it back, so the
 * two are called as a pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Facilities.classes {
  public static class DataGridFacilities {
    private static decimal[,] clipBoardData;
    private static int numberOfRows;
    private static int numberOfColumns;
    /// <summary>
    /// Clipboard text split into lines, set by getRowRange and read by the counting, checking and
    /// parsing steps.
    /// </summary>
    private static string[] rowsInClipboard;

    public static void Copy(this DataGridView grid) {
      Clipboard.SetDataObject(grid.GetClipboardContent());
    }

    public static void Paste(this DataGridView grid) {
      Cursor.Current = Cursors.WaitCursor;
      validateEmptyClipboard();
      // Leaves a single selected cell so that pasteData and validateReadOnlyCells share one
      // top-left anchor.
      unselectSelectedCells(grid);
      rowsInClipboard = getRowRange();
      numberOfRows = getNumberOfRows();
      numberOfColumns = getNumberOfColumns();
      // Both checks throw before any cell is written, so a rejected paste changes no values.
      validateCellArea(grid);
      validateReadOnlyCells(grid);
      clipBoardData = new decimal[numberOfRows, numberOfColumns];
      // For clipboard text "1\t2\r\n3\t4" this gives a 2 by 2 array {{1,2},{3,4}}.
      clipBoardData = transformClipboardData();
      pasteData(grid);
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Steps right from the given cell, wrapping to column 0 of the next row, until it reaches a
    /// visible cell that is not read-only. On the last column of the last row it returns without
    /// moving. With 3 columns and column 2 of row 0, the next candidate is column 0 of row 1.
    /// </summary>
    public static void SelectCell(this DataGridView grid, int colIndex, int rowIndex) {
      do {
        if (colIndex == grid.Columns.Count - 1) {
          colIndex = 0;
          if (rowIndex == grid.Rows.Count - 1)
            return;

          rowIndex = Math.Min(grid.Rows.Count - 1, rowIndex + 1);
        }
        else
          colIndex = Math.Min(grid.Columns.Count - 1, colIndex + 1);
      } while (grid.Rows[rowIndex].Cells[colIndex].ReadOnly || !grid.Rows[rowIndex].Cells[colIndex].Visible);

      SetCell setCellDelegate = setCell;
      // BeginInvoke queues setCell on the grid's UI thread, so CurrentCell changes after the
      // current event handler has returned.
      grid.BeginInvoke(setCellDelegate, grid, colIndex, rowIndex);
    }

    public static void SelectRow(this DataGridView grid, int index) {
      grid.ClearSelection();
      if (grid.Rows.Count == 0)
        return;

      // Clamps the index, so 12 on a 5-row grid becomes 4 and -1 becomes 0; the first visible
      // column of that row then becomes the current cell.
      if (index >= grid.Rows.Count) index = grid.Rows.Count - 1;
      if (index < 0) index = 0;

      grid.Rows[index].Selected = true;

      foreach (DataGridViewColumn column in grid.Columns) {
        if (column.Visible) {
          grid.Rows[index].Cells[column.Index].Selected = true;
          grid.CurrentCell = grid.Rows[index].Cells[column.Index];
          break;
        }
      }
    }

    public static void SelectRows(this DataGridView grid, IEnumerable<int> indexes) {
      foreach (int index in indexes) {
        // Indexes outside the row range throw, and the empty catch skips them.
        try {
          grid.Rows[index].Selected = true;
        }
        catch {}
      }
    }

    public static void WrapColumnHeaders(this DataGridView grid) {
      foreach (DataGridViewColumn column in grid.Columns)
        column.HeaderText = column.HeaderText.Replace("_", "\n");
    }

    public static void BeginUpdate(this DataGridView grid) {
      // -1 means nothing was selected; EndUpdate hands it to SelectRow, which clamps it to row 0.
      grid.Tag = grid.SelectedRows.Count == 0 ? -1 : grid.SelectedRows[0].Index;
    }

    public static void EndUpdate(this DataGridView grid) {
      // Only columns without their own AutoSizeMode are resized to fit the displayed cells.
      for (int i = 0; i < grid.ColumnCount; i++)
        if (grid.Columns[i].AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet)
          grid.AutoResizeColumn(i, DataGridViewAutoSizeColumnMode.DisplayedCells);

      // The cast needs BeginUpdate to have stored an int in Tag first.
      var selectedRowIndex = (int)grid.Tag;
      grid.SelectRow(selectedRowIndex);
      grid.Focus();
    }

    public static int SelectedIndex(this DataGridView grid) {
      if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
        return grid.CurrentRow == null ? -1 : grid.CurrentRow.Index;

      return grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex;
    }

    public static int[] SelectedIndexes(this DataGridView grid) {
      return grid.SelectedRows.Count == 0 ? new int[0] : grid.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).ToArray();
    }

    public static void RefreshSelectedRows(this DataGridView grid) {
      // Re-applies the same selection after clearing it; an index that is no longer valid throws,
      // and the catch ends the loop.
      try {
        var indexes = grid.SelectedIndexes();
        grid.ClearSelection();
        foreach (int index in indexes) {
          grid.Rows[index].Selected = true;
        }
      }
      catch {}
    }

    public static int LastRowIndex(this DataGridView grid) {
      return grid.RowCount - 1;
    }

    public static DataGridViewRow LastRow(this DataGridView grid) {
      return grid.RowCount > 0 ? grid.Rows[grid.RowCount - 1] : null;
    }

    private static decimal[,] transformClipboardData() {
      for (int rowClipBoard = 0; rowClipBoard < numberOfRows; rowClipBoard ++) {
        // Each line is split on tabs, and every field is parsed with Convert.ToDecimal in the
        // current culture.
        string[] itensColumnClipboard = rowsInClipboard[rowClipBoard].Split('\t');
        for (int columnClipBoard = 0; columnClipBoard < numberOfColumns; columnClipBoard++) {
          decimal dado = Convert.ToDecimal(itensColumnClipboard[columnClipBoard]);
          clipBoardData[rowClipBoard,columnClipBoard] = dado;
        }
      }
      return clipBoardData;
    }

    private static int getNumberOfRows() {
      return rowsInClipboard.Length;
    }

    private static int getNumberOfColumns() {
      // The column count comes from the first line only.
      return rowsInClipboard[0].Split('\t').Length;
    }

    private static void pasteData(DataGridView grid) {
      // The anchor is the first selected cell, which after unselectSelectedCells is the only one
      // left; otherwise it is the current cell.
      int rowAtual = (grid.SelectedCells.Count > 0) ? grid.SelectedCells[0].RowIndex : grid.CurrentCell.RowIndex;
      int colAtual = (grid.SelectedCells.Count > 0) ? grid.SelectedCells[0].ColumnIndex : grid.CurrentCell.ColumnIndex;
      for (int i = 0; i < numberOfRows; i++) {
        for (int j = 0; j < numberOfColumns; j++) {
          var colIndex = colAtual + j;
          var rowIndex = rowAtual + i;
          grid.Rows[rowIndex].Cells[colIndex].Value = clipBoardData[i,j];
        }
      }
    }

    private delegate void SetCell(DataGridView grid, int colIndex, int rowIndex);

    private static string[] getRowRange() {
      char[] rowDelimiter = { '\r', '\n' };
      string clipboardData = Clipboard.GetText();
      // Splitting on both CR and LF with empty entries removed means "\r\n" endings, blank lines
      // and a trailing newline add no rows.
      rowsInClipboard = clipboardData.Split(rowDelimiter, StringSplitOptions.RemoveEmptyEntries);
      return rowsInClipboard;
    }

    private static void setCell(DataGridView grid, int colIndex, int rowIndex) {
      if (!grid.Columns[colIndex].Visible)
        return;

      grid.CurrentCell = grid.Rows[rowIndex].Cells[colIndex];
    }

    private static void unselectSelectedCells(DataGridView grid) {
      // Deselects every enumerated cell except the last. With 3 selected cells, index reaches 3
      // only on the third cell, which stays selected.
      int count = grid.GetCellCount(DataGridViewElementStates.Selected);
      int index = 1;
      foreach (DataGridViewCell cell in grid.SelectedCells) {
        if (index != count) {
          index++;
          cell.Selected = false;
        }
      }
    }

    private static void validateEmptyClipboard() {
      if (string.IsNullOrEmpty(Clipboard.GetText()))
        throw new Exception("Nada a colar!");
    }

    private static void validateCellArea(DataGridView grid) {
      // The rows from the current row to the end must cover the clipboard rows; with 10 rows and
      // current row 8 there is room for 2.
      int gridRowCount = grid.RowCount - grid.CurrentCell.RowIndex;
      if (gridRowCount < numberOfRows)
        throw new Exception("Número de linhas insuficiente!");

      string clipboardRow = rowsInClipboard.First();
      int clipboardColumnCount = clipboardRow.Split('\t').Length;
      int gridColumnCount = grid.ColumnCount - grid.CurrentCell.ColumnIndex;
      if (gridColumnCount < clipboardColumnCount)
        throw new Exception("Número de colunas insuficiente!");
    }

    private static void validateReadOnlyCells(DataGridView grid) {
      // Uses the same anchor as pasteData and throws on the first read-only cell in the target
      // block.
      int rowAtual = (grid.SelectedCells.Count > 0) ? grid.SelectedCells[0].RowIndex : grid.CurrentCell.RowIndex;
      int colAtual = (grid.SelectedCells.Count > 0) ? grid.SelectedCells[0].ColumnIndex : grid.CurrentCell.ColumnIndex;
      for (int i = 0; i < numberOfRows; i++) {
        for (int j = 0; j < numberOfColumns; j++) {
          var colIndex = colAtual + j;
          var rowIndex = rowAtual + i;
          if (grid.Rows[rowIndex].Cells[colIndex].ReadOnly)
            throw new Exception("Não foi possível colar os dados. Valores somente de leitura não podem ser modificados!");
        }
      }
    }
  }
}
