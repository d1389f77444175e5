/*
 * Shows an exit confirmation panel while Escape is held and quits the application on confirm.
 * Cancelling hides the panel and sets the No button's image to a sprite loaded from the Button
 * resources folder.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitApp : MonoBehaviour
{

    public GameObject exitApp;
    public Sprite[] btn;
    public GameObject noObj;

    void Start()
    {
        btn = Resources.LoadAll<Sprite>("Button");
    }

    void Update()
    {
        SetExitAPP();
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    void SetExitAPP()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            exitApp.SetActive(true);
        }
    }

    public void YseExit()
    {
        Application.Quit();
    }

    public void NoClose()
    {
        exitApp.SetActive(false);
        // Index 2 requires at least three sprites under Resources/Button.
        noObj.GetComponent<Image>().sprite = btn[2];
    }
}
