/// <summary>
/// Pressing Escape, detected on key release, returns to the home screen: homeScreen is shown,
/// playScreen hidden, and GameController marks the current game inactive.
/// </summary>
public class AdInitScript : UnityEngine.MonoBehaviour
{
        public UnityEngine.Transform homeScreen;
        public UnityEngine.Transform playScreen;   
        private void Update()
        {
            if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape))
            {
                this.homeScreen.gameObject.SetActive(true);
                this.playScreen.gameObject.SetActive(false);
                GameController.inst.IsCurrentGameActive=false;
            }
        }
}
