/*
 * Loads four TextAsset resources named after the levels, cuts each into 81-byte puzzles and deals
 * one at random onto the board. Each byte is one cell, row by row; a value above 9 marks an
 * unlocked cell whose digit is the value minus 10, anything else a locked given. Deal then records
 * the level in Board.boardState.
 */
using System.Collections.Generic;

public class Dealer : UnityEngine.MonoBehaviour
{
    public enum Level
    {
        None = -1,
        Easy,
        Medium,
        Hard,
        Expert
    }

    /// <summary>
    /// One list per level, indexed by the Level value 0 to 3.
    /// </summary>
    List<byte[,]>[] puzzles = new List<byte[,]>[4];
    string[] levelDataNames = new string[]{"Easy","Medium","Hard","Expert"};
    public static Dealer inst = null;
    private void Start()
    {
        Dealer.inst = this;
        for (int i = 0; i < this.puzzles.Length; i++)
        {
            this.puzzles[i] = new List<byte[,]>();
            UnityEngine.TextAsset textAsset = UnityEngine.Resources.Load<UnityEngine.TextAsset>(this.levelDataNames[i]);
            int count = 0;
            byte[,] puzzle = new byte[9, 9];
            byte[] bytes = textAsset.bytes;
            for (int j = 0; j < bytes.Length; j++)
            {
                // count fills the grid row by row: count 10 lands at [1,1].
                puzzle[count / 9, count % 9] = bytes[j];
                count++;
                if (count == 81)
                {
                    // A copy is stored because the same buffer is refilled for the next puzzle;
                    // trailing bytes short of 81 are never added.
                    this.puzzles[i].Add((byte[,])puzzle.Clone());
                    count = 0;
                }
            }
        }
    }
    public void Deal(Dealer.Level level)
    {
        int levelIndex = (int)level;
        // Random.Range(0, 1000) gives 0 to 999, reduced modulo the puzzle count; an empty list
        // throws on division by zero, and Level.None maps to index -1.
        int index = UnityEngine.Random.Range(0, 1000) % this.puzzles[levelIndex].Count;
        byte[,] puzzle = this.puzzles[levelIndex][index];
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                Cell cell = Board.inst.cells[i, j];
                cell.Init();
                // Byte 15 becomes an unlocked cell holding 5 and byte 7 a locked cell holding 7;
                // digit is set before locked so the lock setter sees it.
                if (puzzle[i, j] > 9)
                {
                    cell.digit = puzzle[i, j] - 10;
                    cell.locked = false;
                }
                else
                {
                    cell.digit = puzzle[i, j];
                    cell.locked = true;
                }
            }
        }
        Board.inst.boardState = level;
    }
    /// <summary>
    /// Returns a random permutation of 0 to size-1 by drawing each remaining value once: size 3
    /// might give [2,0,1].
    /// </summary>
    private int[] RandomMix(int size)
    {
        int[] array = new int[size];
        List<int> list = new List<int>();
        for (int i = 0; i < size; i++)
        {
            list.Add(i);
        }
        for (int j = 0; j < size; j++)
        {
            int index = UnityEngine.Random.Range(0, 1000) % list.Count;
            array[j] = list[index];
            list.RemoveAt(index);
        }
        return array;
    }
}
