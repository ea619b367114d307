/*
 * Holds the 9x9 grid of Cell components and the rules that read it. Init publishes the board
 * through the static inst field and has every child Cell, inactive ones included, register itself
 * into cells by its own row and column, so Init must run before anything indexes the grid. The
 * curCell setter drives selection and highlighting, the row, column, box and peer helpers feed
 * both highlighting and CanPutDigit, and IsCompleted and Click report game state and hint-button
 * availability. Cell, Dealer and DigitButton reach the board through inst.
 */
using System.Collections.Generic;

public class Board : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject hintButton;
    /// <summary>
    /// Backing field for curCell; null means no cell is selected.
    /// </summary>
    private Cell _curCell;

    /// <summary>
    /// Set by Init rather than Awake, so it stays null until Init has run.
    /// </summary>
    public static Board inst = null;
    /// <summary>
    /// Indexed [row, col], both 0 to 8, and filled by Cell.InitOwn; a slot no child cell claims
    /// stays null.
    /// </summary>
    public Cell[,] cells = new Cell[9, 9];
    /// <summary>
    /// Init resets this to None and Dealer.Deal sets it to the dealt level.
    /// </summary>
    public Dealer.Level boardState = Dealer.Level.None;
    /// <summary>
    /// When true, selecting a locked cell highlights every locked cell with the same digit.
    /// </summary>
    [UnityEngine.HideInInspector]
    public bool autoSelectSame = true;
    public void Init()
    {
        Board.inst = this;
        // Passing true includes inactive children, so hidden cells are registered too.
        Cell[] children = base.GetComponentsInChildren<Cell>(true);
        for (int i = 0; i < children.Length; i++)
        {
            children[i].InitOwn();
        }
        this.boardState = Dealer.Level.None;
    }
    public Cell curCell
    {
        get
        {
            return this._curCell;
        }
        set
        {
            // Clearing runs only when a cell was selected before; it resets focus and focusSame on
            // all 81 cells, which turns off every highlight.
            if (this._curCell)
            {
                this._curCell.selected = false;
                for (int i = 0; i < 9; i++)
                {
                    for (int j = 0; j < 9; j++)
                    {
                        this.cells[i, j].focus = false;
                        this.cells[i, j].focusSame = false;
                    }
                }
            }
            this._curCell = value;
            if (this._curCell)
            {
                this._curCell.selected = true;
                // A locked cell highlights every locked cell holding its digit, itself included,
                // when autoSelectSame is on.
                if (this._curCell.locked)
                {
                    if (this.autoSelectSame)
                    {
                        List<Cell> allDigitCells = this.GetAllDigitCells(this._curCell.digit);
                        foreach (Cell current in allDigitCells)
                        {
                            current.focusSame = true;
                        }
                    }
                }
                else
                {
                    // An unlocked cell focuses its row and column; Cell.focus lights only cells
                    // that are selected or locked, so unlocked peers stay plain while givens and
                    // the chosen cell light up.
                    Cell[] rowCells = this.GetRowCells(this._curCell.row);
                    for (int i = 0; i < rowCells.Length; i++)
                    {
                        rowCells[i].focus = true;
                    }
                    Cell[] colCells = this.GetColCells(this._curCell.col);
                    for (int j = 0; j < colCells.Length; j++)
                    {
                        colCells[j].focus = true;
                    }
                }
            }
            // In note mode the note buttons are refreshed after every change of selection,
            // including a change to null.
            if (GameController.inst.isNoting)
            {
                GameController.inst.RefreshNoteButtons();
            }
        }
    }
    /// <summary>
    /// Returns a new array each call, ordered by column.
    /// </summary>
    public Cell[] GetRowCells(int row)
    {
        Cell[] array = new Cell[9];
        for (int i = 0; i < 9; i++)
        {
            array[i] = this.cells[row, i];
        }
        return array;
    }
    /// <summary>
    /// Returns the column top to bottom in a new array.
    /// </summary>
    public Cell[] GetColCells(int col)
    {
        Cell[] array = new Cell[9];
        for (int i = 0; i < 9; i++)
        {
            array[i] = this.cells[i, col];
        }
        return array;
    }
    public Cell[] GetRegionCells(int row, int col)
    {
        // Integer division snaps to the box origin: row 4, col 7 gives startRow 3 and startCol 6,
        // and the array holds the box row by row.
        int startRow = row / 3 * 3;
        int startCol = col / 3 * 3;
        Cell[] array = new Cell[9];
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                array[i * 3 + j] = this.cells[startRow + i, startCol + j];
            }
        }
        return array;
    }
    /// <summary>
    /// Collects the 20 cells sharing the row, column or box, without the cell itself and without
    /// repeats. For row 4, col 7: 8 column cells (index 4 skipped), 8 row cells (index 7 skipped)
    /// and the 4 box cells at rows 3 and 5, columns 6 and 8, which share neither line. The three
    /// kinds come interleaved rather than grouped.
    /// </summary>
    public Cell[] GetAllexclusiveCells(int row, int col)
    {
        Cell[] array = new Cell[20];
        int startRow = row / 3 * 3;
        int startCol = col / 3 * 3;
        int count = 0;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // index walks 0 to 8 once and serves as the row for column peers and as the column
                // for row peers.
                int index = i * 3 + j;
                if (index != row)
                {
                    array[count++] = this.cells[index, col];
                }
                if (index != col)
                {
                    array[count++] = this.cells[row, index];
                }
                if (startRow + i != row && startCol + j != col)
                {
                    array[count++] = this.cells[startRow + i, startCol + j];
                }
            }
        }
        return array;
    }
    /// <summary>
    /// Only locked cells count, so unlocked cells holding a dealt digit are skipped; the list is
    /// empty when nothing matches.
    /// </summary>
    public List<Cell> GetAllDigitCells(int digit)
    {
        List<Cell> list = new List<Cell>();
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (this.cells[i, j].digit == digit && this.cells[i, j].locked)
                {
                    list.Add(this.cells[i, j]);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// The board counts as complete when all 81 cells are locked; the first unlocked cell, scanned
    /// row by row, is logged and ends the check with false.
    /// </summary>
    public bool IsCompleted()
    {
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (!this.cells[i, j].locked)
                {
                    NGUIDebug.Log("Cell Position [Row, Col] => ["+i+", "+j+"] --- >  STATUS => "+this.cells[i, j].locked);
                    return false;
                }
            }
        }
        return true;
    }
    public bool CanPutDigitAtCurCell(int digit)
    {
        // False when no cell is selected.
        return this.curCell && this.CanPutDigit(digit, this.curCell.row, this.curCell.col);
    }
    /// <summary>
    /// Reads the digit field of every cell in the row, column and box, locked or not; the target
    /// cell is among them, so a cell already holding digit makes this false.
    /// </summary>
    public bool CanPutDigit(int digit, int row, int col)
    {
        Cell[] rowCells = this.GetRowCells(row);
        for (int i = 0;i < 9;i++)
        {
            if (rowCells[i].digit == digit)
            {
                return false;
            }
        }
        Cell[] colCells = this.GetColCells(col);
        for (int j = 0;j < 9;j++)
        {
            if (colCells[j].digit == digit)
            {
                return false;
            }
        }
        Cell[] regionCells = this.GetRegionCells(row, col);
        for (int k = 0;k < 9;k++)
        {
            if (regionCells[k].digit == digit)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Enables the hint button only when an unlocked cell is selected and note mode is off.
    /// </summary>
    public void Click()
	{
        if (!this.curCell || this.curCell.locked || GameController.inst.isNoting)
        {
            this.hintButton.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            this.hintButton.GetComponent<UIButton>().isEnabled = true;
        }
	}
}
