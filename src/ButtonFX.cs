/*
 * Provides handlers for menu buttons: each one loads a scene by name or quits the application, and
 * two of them play hover and click clips once through a shared AudioSource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonFX : MonoBehaviour
{
    public int count;
    public AudioSource SfxSource;
    public AudioClip hoverFx;
    public AudioClip clickFx;

    void Start()
    {
        count=0;
    }

    public void GameClic()
    {
        SceneManager.LoadScene(sceneName:"Play");
    }

    public void HoverSound(){ SfxSource.PlayOneShot(hoverFx); }

    public void ClickSound(){ SfxSource.PlayOneShot (clickFx);  }

    public void AboutGameClic()
    {
        SceneManager.LoadScene(sceneName:"v");
    }

    public void MenuVClic()
    {
        SceneManager.LoadScene(sceneName:"Menu");
    }

    public void Avtor()
    {
        SceneManager.LoadScene(sceneName:"Avtor");
    }

    public void ExitClic()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }
}
