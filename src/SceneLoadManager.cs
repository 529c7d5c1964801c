/*
 * Loads scenes asynchronously by name. It chooses the horizontal or vertical start scene from
 * DiversionRate's IsLoadHorizontalOnMobile flag, or loads the main mobile scene.
 */
using UnityEngine.SceneManagement;

public class SceneLoadManager : ASingletonObject<SceneLoadManager>
{
    public void LoadSceneAsync(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName);
    }

    public void ToStart()
    {
        LoadSceneAsync(ASingletonObject<DiversionRate>.Instance.IsLoadHorizontalOnMobile ? "StartMobileHorizontal" : "StartMobileVertical");
    }

    public void ToMain()
    {
        LoadSceneAsync("MainMobile");
    }
}
