/*
 * One square of the board: it places itself in Board.inst.cells from its GameObject name, stores a
 * digit and a list of notes, and turns its labels and highlight on and off from that state. digit,
 * notes and locked decide whether the digit label or the notes label shows, while selected, focus
 * and focusSame all write the same hilight sprite, so whichever is set last decides it. A click
 * makes the cell the board's current cell, and Board's setter then sets these flags.
 */
using System.Collections.Generic;

public class Cell : UnityEngine.MonoBehaviour
{
    public UILabel labelDigit;
    public UILabel labelNotes;
    public UISprite buttonLike;
    public UISprite hilight;
    public int row;
    public int col;
    public List<int> _notes = new List<int>();
    private UnityEngine.Color normalColor;
    private int _digit;
    private bool _selected;
    private bool _locked;
    private bool _focused;
    private bool _focusSame;
    private void Start()
    {
        this.normalColor = this.GetComponent<UIButton>().defaultColor;
    }
    public void InitOwn()
    {
        string name = base.gameObject.name;
        int length = name.Length;
        // The last two characters of the name are 1-based row and column digits: a name ending in
        // "35" gives row 2, col 4. Board.inst must already be set, as Board.Init ensures.
        this.row = int.Parse(name.Substring(length - 2, 1)) - 1;
        this.col = int.Parse(name.Substring(length - 1, 1)) - 1;
        Board.inst.cells[this.row, this.col] = this;
        this.Init();
    }
    public void Init()
    {
        // Every field is reset through its setter, so labels and highlight reset along with the
        // data.
        this.digit = 0;
        this.notes = new List<int>();
        this.locked = false;
        this.focus = false;
        this.focusSame = false;
        this.selected = false;
    }
    public int digit
    {
        get
        {
            return this._digit;
        }
        set
        {
            this._digit = value;
            // The digit label shows only for a locked cell with a nonzero digit; otherwise the
            // notes label shows.
            if (!this._locked || this.digit == 0)
            {
                this.labelDigit.enabled = false;
                this.labelNotes.enabled = true;
            }
            else
            {
                this.labelDigit.enabled = true;
                this.labelNotes.enabled = false;
                this.labelDigit.text = this.digit.ToString();
            }
        }
    }
    /// <summary>
    /// The getter hands out the stored list itself; changing it in place does not redraw labelNotes
    /// until a list is assigned.
    /// </summary>
    public List<int> notes
    {
        get
        {
            return this._notes;
        }
        set
        {
            // Notes on a locked cell are ignored and the old list is kept.
            if (!this._locked)
            {
                this._notes = value;
                // Up to four notes go two per line, more go three per line: [1,2,3,4,5] gives
                // "123\n45" and [1,2,3] gives "12\n3"; no newline follows the last note.
                int perLine = (this._notes.Count <= 4) ? 2 : 3;
                string text = string.Empty;
                for (int i = 0; i < this._notes.Count; i++)
                {
                    text += this._notes[i];
                    if (i % perLine == perLine - 1 && i != this._notes.Count - 1)
                    {
                        text += "\n";
                    }
                }
                this.labelNotes.text = text;
            }
        }
    }
    public bool focusSame
    {
        get
        {
            return this._focusSame;
        }
        set
        {
            this._focusSame = value;
            // Lights the cell only if it is locked, so unlocked cells never get this highlight.
            this.hilight.enabled = (this._focusSame && this.locked);
        }
    }
    public bool focus
    {
        get
        {
            return this._focused;
        }
        set
        {
            this._focused = value;
            // A focused cell lights only when it is also selected or locked.
            this.hilight.enabled = (this._focused && (this.selected || this.locked));
        }
    }
    public bool selected
    {
        get
        {
            return this._selected;
        }
        set
        {
            this._selected = value;
            this.hilight.enabled = this._selected;
        }
    }
    public bool locked
    {
        get
        {
            return this._locked;
        }
        set
        {
            this._locked = value;
            // A given is a locked cell with digit 1 to 9; only givens show the digit label and the
            // buttonLike sprite. The digit must be assigned before locked, as Dealer.Deal does,
            // for this check to see it.
            bool given = this._locked && this.digit > 0 && this.digit < 10;
            if (given)
            {
                this.labelDigit.enabled = true;
                this.labelNotes.enabled = false;
                this.labelDigit.text = this.digit.ToString();
            }
            else
            {
                this.labelDigit.enabled = false;
                this.labelNotes.enabled = true;
            }
            this.buttonLike.enabled = given;
        }
    }
    private void OnClick()
    {
        Board.inst.curCell = this;
    }
}
