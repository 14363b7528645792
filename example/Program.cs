/*
 * Steps the game for the number of seconds in the first argument, 130 if there is none, at 50
 * frames of 0.02 s per second. It stops early once the active scene is no longer Game and then
 * prints the scene it ended in. Every 500 frames, which is ten seconds, it prints the timer, life,
 * level, xp and enemy count.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The player's part: press Play, run right, jump now and then, take the first upgrade offered.
float seconds = args.Length > 0 ? float.Parse(args[0]) : 130;
Scenes.Register();
SceneManager.LoadScene("Menu");
GameObject.Find("Menu").GetComponent<MenuManager>().PlayButton();
var stat = GameObject.Find("Player").GetComponent<PlayerStat>();
var xpBar = GameObject.Find("XpBar").GetComponent<XpBar>();
var timer = GameObject.Find("SpawnEnnemyManager").GetComponent<SpawnEnnemyManager>().textTime;
Input.axes["Horizontal"] = 1;
for (int frame = 0; frame < seconds * 50 && SceneManager.GetActiveScene().name == "Game"; frame++)
{
    if (XpBar.GameIsPaused)
    {
        var upgrade = xpBar.upgradeSelect[0].gameObject.name;
        Console.WriteLine("Upgrade taken: " + upgrade);
        // The offer's object name doubles as the name of the UpgradeManager method, which is
        // called by reflection.
        typeof(UpgradeManager).GetMethod(upgrade).Invoke(xpBar.upgradeManager, null);
    }
    if (frame % 500 == 0 && frame > 0)
        Console.WriteLine($"time {timer.text} s, life {stat.lifePlayer:0.0}, level {stat.level}, xp {stat.xp}, enemies {GameObject.FindGameObjectsWithTag("ennemy").Length}");
    if (frame % 50 == 0)
        Input.down.Add("Jump");
    if (frame % 50 == 10)
        Input.up.Add("Jump");
    PlayerLoop.Frame(0.02f);
}
Console.WriteLine("Ends in scene " + SceneManager.GetActiveScene().name);
