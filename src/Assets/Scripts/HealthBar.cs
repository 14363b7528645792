/*
 * Shows the player's current life on a UI slider every frame, with the slider's maximum set once
 * at start from maxLifePlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;
    public PlayerStat playerStat;

    public void Start()
    {
        slider.maxValue = playerStat.maxLifePlayer;
    }

    // Update is called once per frame
    public void Update()
    {
        slider.value = playerStat.lifePlayer;
    }
}
