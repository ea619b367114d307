using Xunit;

public class BoardTests
{
    [Fact]
    public void CanPutDigitChecksRowColumnAndBoxIncludingTheCellItself()
    {
        Game.Start();
        Board board = Board.inst;
        foreach (Cell cell in board.cells) cell.digit = 0;
        board.cells[0, 0].digit = 5;
        Assert.False(board.CanPutDigit(5, 0, 8));
        Assert.False(board.CanPutDigit(5, 8, 0));
        Assert.False(board.CanPutDigit(5, 2, 2));
        Assert.False(board.CanPutDigit(5, 0, 0));
        Assert.True(board.CanPutDigit(5, 3, 3));
        Assert.True(board.CanPutDigit(4, 0, 1));
    }

    [Fact]
    public void RegionCellsAreTheBoxOfTheCell()
    {
        Game.Start();
        Cell[] region = Board.inst.GetRegionCells(7, 4);
        Assert.Equal(9, region.Length);
        Assert.All(region, c => Assert.True(c.row >= 6 && c.col >= 3 && c.col <= 5));
        Assert.Same(Board.inst.cells[6, 3], region[0]);
        Assert.Same(Board.inst.cells[8, 5], region[8]);
    }
}
