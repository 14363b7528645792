/*
 * Shows three different randomly chosen upgrade cards at the three spawnPoint positions and hands
 * them to XpBar, which hides them again later. Each upgrade handler changes a player or orbit
 * value and then calls XpBar.Resume to unpause the game.
 */
using System.Linq;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    public PlayerStat playerStat;
    public XpBar xpBar;
    public RectTransform[] spawnPoint, upgradeSelect;
    public GameObject[] spell;

    public GameObject unlockOrbital;
    public OrbitManager orbitManager;
    public GameObject increaseRadiusOrbital;

    public int a, b, c;

    public void ChoseRandomlyUpgrade()
    {
        // Tag lookup finds only active cards. There must be at least three of them, or the re-roll
        // loops below never finish.
        upgradeSelect = GameObject.FindGameObjectsWithTag("upgrade")
    .Select(o => o.GetComponent<RectTransform>()).Where(r => r != null).ToArray();
        a = Random.Range(0, upgradeSelect.Length);
        upgradeSelect[a].gameObject.SetActive(true);
        upgradeSelect[a].localScale = new Vector3(1, 1, 0);
        upgradeSelect[a].position = spawnPoint[0].position;

        // Re-roll until b differs from a; c likewise avoids both a and b.
        do
        {
            b = Random.Range(0, upgradeSelect.Length);
        } while (a == b);

        upgradeSelect[b].gameObject.SetActive(true);
        upgradeSelect[b].localScale = new Vector3(1, 1, 0);
        upgradeSelect[b].position = spawnPoint[1].position;

        do
        {
            c = Random.Range(0, upgradeSelect.Length);
        } while (c == a || c == b);

        upgradeSelect[c].gameObject.SetActive(true);
        upgradeSelect[c].localScale = new Vector3(1, 1, 0);
        upgradeSelect[c].position = spawnPoint[2].position;

        xpBar.upgradeSelect[0] = upgradeSelect[a];
        xpBar.upgradeSelect[1] = upgradeSelect[b];
        xpBar.upgradeSelect[2] = upgradeSelect[c];
    }

    public void IncreaseLootRange()
    {
        playerStat.lootRange++;
        xpBar.Resume();
    }

    public void UnlockOrbital()
    {
        spell[0].SetActive(true);
        // Destroying the unlock card drops it from later tag lookups, while activating the radius
        // card lets it be drawn.
        Destroy(unlockOrbital);
        increaseRadiusOrbital.SetActive(true);
        xpBar.Resume();
    }

    public void IncreaseGlobalDamage()
    {
        // Raises the multiplier by 0.1, for example from 1.0 to 1.1. This scales both basic-attack
        // and orbit damage.
        playerStat.atkSpell += 0.1f;
        xpBar.Resume();
    }

    public void IncreaseRadiusOrbital()
    {
        // Grows the orbit object's scale by one on X and Y, for example from 1 to 2.
        orbitManager.transform.localScale += new Vector3(1, 1, 0);
        xpBar.Resume();
    }
}
