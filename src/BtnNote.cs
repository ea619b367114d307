/// <summary>
/// Note-mode toggle: a click flips GameController.inst.isNoting, and RefreshState shows the edit
/// sprite while noting and the note sprite otherwise.
/// </summary>
public class BtnNote : UnityEngine.MonoBehaviour
{
    public UISprite noteSprite;
    public UISprite editSprite;
    private void Start()
    {
    }
    private void Update()
    {
    }
    public void RefreshState()
    {
        if (GameController.inst.isNoting)
        {
            this.noteSprite.enabled = false;
            this.editSprite.enabled = true;
        }
        else
        {
            this.noteSprite.enabled = true;
            this.editSprite.enabled = false;
        }
    }
    private void OnClick()
    {
        GameController.inst.isNoting = !GameController.inst.isNoting;
    }
}
