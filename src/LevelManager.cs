/*
 * Level-select screen: on start it enables buttons and shows medal icons from the saved medal
 * list. It also shows totals of three hearts per passed level and of teddy entries. Two arrow
 * methods slide this object with LeanTween between two panels, tracked by activePanel as 2 or 3,
 * and LoadLevel opens a level by build index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public List<Button> level1Buttons;
    public List<Button> level2Buttons;
    public Button leftArr;
    public Button rightArr;
    public GameObject helpScreen;
    public Text heartText;
    public Text teddyText;

    /// <summary>
    /// 2 for the first panel at local x 0, and 3 for the second at local x -2800.
    /// </summary>
    private int activePanel;

    public List<LevelPassed> levelPassed;

    // Start is called before the first frame update
    void Start()
    {
        CheckLevelsPassable();
        activePanel = 2;
        // Counts three per passed level whatever medal it got, so 4 passed levels show 12.
        heartText.text = (XMLManager.ins.le.Passed.Count * 3).ToString();
        teddyText.text = XMLManager.ins.tp.Gathered.Count.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadLevel(int index)
    {
        AudioManager.inst.Play("Click");
        // The button's number is used directly as the build index, so level n must sit at build
        // index n.
        ZenvirixCMS.Instance.StartCMSAction("Level_" + index);
        SceneManager.LoadScene(index);
    }

    public void CheckLevelsPassable()
    {
        // Covers 40 levels, so both button lists need at least 40 entries.
        for (int i = 1; i < 41; i++)
        {
            // Every passed level plus the next one is open: with 3 stored entries, levels 1 to 4
            // are enabled.
            if (i <= XMLManager.ins.le.Passed.Count + 1)
            {
                level1Buttons[i - 1].interactable = true;
                level2Buttons[i - 1].interactable = true;
            }
            else
            {
                level1Buttons[i - 1].interactable = false;
                level2Buttons[i - 1].interactable = false;
            }
            // A stored medal of 1, 2 or 3 shows child 2, 3 or 4 of each button. Levels with no
            // entry, or a stored 0, fall to default, which hides children 1 to 4.
            switch (i <= XMLManager.ins.le.Passed.Count ? XMLManager.ins.le.Passed[i - 1] : 0)
            {
                case 1:
                    {
                        level1Buttons[i - 1].transform.GetChild(2).gameObject.SetActive(true);
                        level2Buttons[i - 1].transform.GetChild(2).gameObject.SetActive(true);
                        break;
                    }
                case 2:
                    {
                        level1Buttons[i - 1].transform.GetChild(3).gameObject.SetActive(true);
                        level2Buttons[i - 1].transform.GetChild(3).gameObject.SetActive(true);
                        break;
                    }
                case 3:
                    {
                        level1Buttons[i - 1].transform.GetChild(4).gameObject.SetActive(true);
                        level2Buttons[i - 1].transform.GetChild(4).gameObject.SetActive(true);
                        break;
                    }
                default:
                    {
                        level1Buttons[i - 1].transform.GetChild(1).gameObject.SetActive(false);
                        level1Buttons[i - 1].transform.GetChild(2).gameObject.SetActive(false);
                        level1Buttons[i - 1].transform.GetChild(3).gameObject.SetActive(false);
                        level1Buttons[i - 1].transform.GetChild(4).gameObject.SetActive(false);
                        level2Buttons[i - 1].transform.GetChild(1).gameObject.SetActive(false);
                        level2Buttons[i - 1].transform.GetChild(2).gameObject.SetActive(false);
                        level2Buttons[i - 1].transform.GetChild(3).gameObject.SetActive(false);
                        level2Buttons[i - 1].transform.GetChild(4).gameObject.SetActive(false);
                        break;
                    }
            }
        }
    }

    public void OpenHelpScreen()
    {
        AudioManager.inst.Play("Click");
        ZenvirixCMS.Instance.StartCMSAction("Help");
        helpScreen.SetActive(true);
    }

    public void NextLevelsPanel()
    {
        AudioManager.inst.Play("Click");
        switch(activePanel)
        {
            case 2:
                {
                    activePanel++;
                    // Both arrows stay off during the 0.5 s slide; on completion only rightArr is
                    // re-enabled here, and only leftArr in PreviousLevelsPanel.
                    leftArr.interactable = false;
                    rightArr.interactable = false;
                    LeanTween.moveLocalX(gameObject, -2800, 0.5f).setOnComplete(ActivateRightBtn);
                    break;
                }
            case 3:
                {
                    // Already on the last panel, so only the click plays.
                    break;
                }
        }
    }

    public void PreviousLevelsPanel()
    {
        AudioManager.inst.Play("Click");
        switch (activePanel)
        {
            case 2:
                {
                    break;
                }
            case 3:
                {
                    activePanel--;
                    leftArr.interactable = false;
                    rightArr.interactable = false;
                    LeanTween.moveLocalX(gameObject, 0, 0.5f).setOnComplete(ActivateLeftBtn);
                    break;
                }
        }
    }

    void ActivateLeftBtn()
    {
        leftArr.interactable = true;
    }

    void ActivateRightBtn()
    {
        rightArr.interactable = true;
    }
}
