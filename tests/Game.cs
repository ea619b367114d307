using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the start's own code and drives it as a player would.
static class Game
{
    public static void Start(string prefsFile = null)
    {
        Program.Start(prefsFile);
        Assert.NotNull(GameController.inst);
    }

    public static void Do(string command) { Assert.Null(Program.Command(command)); }

    public static void Tap(string name) { Do("tap " + name); }

    public static Cell Cell(int row, int col) { return Board.inst.cells[row, col]; }

    // Starts a new game of the level, with the level panel and the play screen as a player gets them.
    public static void NewGame(string level = "Easy")
    {
        Start();
        Tap("Play");
        Tap(level);
    }

    public static Cell FirstOpen(int skip = 0)
    {
        foreach (Cell cell in Board.inst.cells)
        {
            if (!cell.locked && skip-- == 0) return cell;
        }
        return null;
    }

    public static void Select(Cell cell) { Tap(cell.name); }

    public static void Enter(Cell cell, int digit)
    {
        Select(cell);
        Tap("Digit" + digit);
    }

    public static int Wrong(Cell cell) { return cell.digit % 9 + 1; }

    public static T Find<T>(string name) where T : Component
    {
        return Engine.objects.Find(o => o.name == name && o.GetComponent<T>() != null).GetComponent<T>();
    }

    public static string Text(string name) { return Find<UILabel>(name).text; }

    public static bool Shown(string name) { return Engine.objects.Find(o => o.name == name && UICamera.IsDrawn(o)) != null; }
}
