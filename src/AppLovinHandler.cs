/// <summary>
/// Singleton kept in the static manager field: Awake keeps its GameObject across scene loads and
/// resets three saved ad flags to 0, then Start waits one second and loads scene index 1.
/// </summary>
public class AppLovinHandler:UnityEngine.MonoBehaviour
{
    public static AppLovinHandler manager;

    private void Awake()
    {
        AppLovinHandler.manager=this;
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        UnityEngine.PlayerPrefs.SetInt("addisplay",0);
        UnityEngine.PlayerPrefs.SetInt("AdShow",0);
        UnityEngine.PlayerPrefs.SetInt("showAd",0);
    }
    private void Start()
    {
        base.StartCoroutine("Loadlevel");
    }
    private System.Collections.IEnumerator Loadlevel()
    {
        yield return new UnityEngine.WaitForSeconds(1f);
       UnityEngine.Application.LoadLevel(1);
    }
}
