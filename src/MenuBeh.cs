/*
 * At menu start, saved mute choices are reapplied by toggling AudioManager, then the menu track is
 * requested. The play and quit buttons report an action, then change scene or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuBeh : MonoBehaviour
{
    private void Start()
    {
        // PlayerPrefs returns 0 for an unset key, so a first launch keeps both on. Music() flips
        // the current flag, so this mutes only while music is still on, and the PlayMusic call
        // below is then skipped.
        if(PlayerPrefs.GetFloat("MusicMute") == 1)
        {
            AudioManager.inst.Music();
            GameObject mut = GameObject.FindGameObjectWithTag("MusicBtn");
            mut.GetComponent<UnityEngine.UI.Image>().sprite = AudioManager.inst.musicmute;
        }
        if (PlayerPrefs.GetFloat("SoundMute") == 1)
        {
            AudioManager.inst.Sound();
            GameObject mut = GameObject.FindGameObjectWithTag("SoundBtn");
            mut.GetComponent<UnityEngine.UI.Image>().sprite = AudioManager.inst.soundmute;
        }
        AudioManager.inst.PlayMusic("MenuMusic");
    }
    
    public void PlayGame()
    {
        AudioManager.inst.Play("Click");
        ZenvirixCMS.Instance.StartCMSAction("PlayClick");
        SceneManager.LoadScene("LevelSelect");
    }

    public void QuitGame()
    {
        ZenvirixCMS.Instance.StartCMSAction("QuitGameClick");
        AudioManager.inst.Play("Click");
        Application.Quit();
    }
}
