/// <summary>
/// On each enable, stores 1 under "addisplay3" when that saved value is 0 or absent.
/// </summary>
public class AdInitGameOver:UnityEngine.MonoBehaviour
{
    private void Awake()
    {
    }
    private void OnEnable()
    {
        if(UnityEngine.PlayerPrefs.GetInt("addisplay3")==0)
        {
            UnityEngine.PlayerPrefs.SetInt("addisplay3",1);
        }
    }
}
