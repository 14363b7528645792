/*
 * Fills a slider with the player's xp. When it reaches the maximum, it raises the level, resets
 * xp, pauses for an upgrade choice and raises the next maximum. Pause freezes time and asks
 * UpgradeManager for three cards. Resume hides those cards, restores time and reactivates the
 * whole card pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class XpBar : MonoBehaviour
{
    public PlayerStat playerStat;
    public Slider slider;
    public static bool GameIsPaused;
    public GameObject pauseMenuUI;
    public UpgradeManager upgradeManager;

    public RectTransform[] upgradeSelect;

    public void Update()
    {
        slider.value = playerStat.xp;
        if (slider.value == slider.maxValue)
        {
            playerStat.level++;
            playerStat.xp = 0;
            CheckGamePaused();
            // The maximum grows by the new level: a maximum of 5 on reaching level 2 becomes 7.
            SetupMaxValue();
        }
    }

    public void SetupMaxValue()
    {
        slider.maxValue += playerStat.level;
    }

    public void CheckGamePaused()
    {
        if (GameIsPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }

    public void Resume()
    {
        upgradeSelect[0].localScale = new Vector3(0, 0, 0);
        upgradeSelect[1].localScale = new Vector3(0, 0, 0);
        upgradeSelect[2].localScale = new Vector3(0, 0, 0);
        Time.timeScale = 1f;
        GameIsPaused = false;
        for (int i = 0; i < upgradeManager.upgradeSelect.Length; i++)
        {
            upgradeManager.upgradeSelect[i].gameObject.SetActive(true);
        }
    }

    void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
        upgradeManager.ChoseRandomlyUpgrade();
    }
}
