using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on ExtInit's persistent object and loads the scenes by name.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    public static SceneLoader current;

    private void Awake()
    {
        current = this;
    }

    public void GotoScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public void GotoGameOverScene(string scene)
    {
        GotoScene(scene);
    }
}
