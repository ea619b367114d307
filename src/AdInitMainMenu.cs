/// <summary>
/// Hides startappGo on each enable, then shows it when Escape is pressed while the device reports
/// any network reachability.
/// </summary>
public class AdInitMainMenu:UnityEngine.MonoBehaviour
{
     public UnityEngine.GameObject startappGo;
	private void Awake()
    {
	}
    private void Update()
    {
        if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) && UnityEngine.Application.internetReachability!=UnityEngine.NetworkReachability.NotReachable)
        {
            startappGo.SetActive(true);
        }
    }
    private void OnEnable()
    {
        startappGo.SetActive(false);
    }
}
