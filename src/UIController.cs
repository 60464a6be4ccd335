/*
 * Drives the in-level pause, finish and audio buttons. Restart, next level and menu requests go to
 * GameManager, and mute toggles go to AudioManager. PauseGame freezes time and sets the music and
 * sound button sprites from AudioManager's flags, so they show the current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{

    public GameObject optionsButton, optionsPanel, controlPanel;
    public GameObject coinsAndTime;

    public GameObject levelCompletePanel;
    public GameObject musicButton, soundButton;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }
    }

    public void PauseGame()
    {
        // A time scale of zero stops physics and time-scaled motion, but Update still runs, so
        // Escape keeps reaching PauseGame while paused.
        Time.timeScale = 0f;

        AudioManager.inst.Play("Click");
        AudioManager.inst.Stop("Step");

        optionsButton.SetActive(false);
        optionsPanel.SetActive(true);

        if (!AudioManager.inst.musicEnabled)
        {
            musicButton.GetComponent<Image>().sprite = AudioManager.inst.musicmute;
        }
        else
        {
            musicButton.GetComponent<Image>().sprite = AudioManager.inst.music;
        }

        if (!AudioManager.inst.soundEnabled)
        {
            soundButton.GetComponent<Image>().sprite = AudioManager.inst.soundmute;
        }
        else
        {
            soundButton.GetComponent<Image>().sprite = AudioManager.inst.sound;
        }

        controlPanel.SetActive(false);
    }

    public void ResumeGame()
    {
        AudioManager.inst.Play("Click");

        optionsButton.SetActive(true);
        optionsPanel.GetComponent<Animator>().SetTrigger("Close");

        controlPanel.SetActive(true);
    }

    public void RestartLevel()
    {
        // Time.timeScale persists across scene loads, so it is restored first; otherwise the
        // reloaded level would start frozen.
        Time.timeScale = 1f;
        GameManager.instance.Restart();
    }

    public void Finish()
    {
        // Hides the in-play HUD and controls before GameManager records the finish.
        levelCompletePanel.SetActive(true);
        coinsAndTime.SetActive(false);
        controlPanel.SetActive(false);
        GameManager.instance.FinishedLevel();

    }

    public void NextLevel()
    {
        GameManager.instance.NextLevel();
    }

    public void Music()
    {

        AudioManager.inst.Music();
    }

    public void Sound()
    {
        AudioManager.inst.Sound();
    }

    public void MainMenu()
    {
        GameManager.instance.MainMenu();
    }

}
