/*
 * Level-select button that, every frame, shows a lock or unlock graphic and enables its UIButton
 * depending on whether its level is at or below GameData.inst.maxLevel. Clicking it starts that
 * level.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
    public UIWidget lockButton;
    public UIWidget unlockButton;

    public Dealer.Level level;
    
    void Start()
    {

    }

    void Update()
    {
        if (level <= GameData.inst.maxLevel)
        {
            lockButton.gameObject.SetActive(false);
            unlockButton.gameObject.SetActive(true);
            GetComponent<UIButton>().enabled = true;
        }
        else
        {
            lockButton.gameObject.SetActive(true);
            unlockButton.gameObject.SetActive(false);
            GetComponent<UIButton>().enabled = false;
        }
    }

    void OnClick()
    {
        // The level test is repeated here, so a locked level never starts even if a click arrives.
        if (level > GameData.inst.maxLevel) return;

        GameController.inst.NewGame(level);
        GameController.inst.ShowPlayScreen();
    }
}
