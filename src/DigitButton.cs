/// <summary>
/// Number-pad button whose digit is parsed at Start from the text of its first child UILabel. A
/// click logs the selected cell, then calls ShowInformation when no cell is selected or it is
/// locked; otherwise it calls Good when the digit equals the cell's stored digit, else Bad.
/// </summary>
public class DigitButton : UnityEngine.MonoBehaviour
{
    public int digit;
    private void Start()
    {
        this.digit = int.Parse(this.gameObject.GetComponentsInChildren<UILabel>(true)[0].text);
    }
    public void InitOwn()
    {
    }
    private void OnClick()
    {
        Cell curCell = Board.inst.curCell;
        if (curCell)
        {
            NGUIDebug.Log("Current Cell Clicked : "+ curCell.name);
            NGUIDebug.Log("Digit : "+this.digit);
            NGUIDebug.Log("Current Digit : "+curCell.digit);
        }
        if (!curCell || curCell.locked)
        {
            GameController.inst.ShowInformation();
            return;
        }
        if (curCell.digit == this.digit)
        {
            GameController.inst.Good();
        }
        else
        {
            GameController.inst.Bad();
        }
    }
    private void RotateHint()
    {
    }
}
