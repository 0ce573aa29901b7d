/*
 * Fills a scrollable stats panel with one label/value row per counter read from
 * StatsTracker.instance. OpenPanel destroys the rows built last time, activates the panel,
 * rebuilds the rows through UpdateStats and MakeStat, and moves UI selection to the scroll bar.
 * ClosePanel hands selection back to the menu stats button and hides the panel. listOfStatItems
 * holds every row built since the last open, and the next open uses it to remove them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StatsPanel : MonoBehaviour
{
    public GameObject menuStatsButton;
    public GameObject scrollBar;
    public GameObject contentBox;
    public StatItem statItem;
    public List<StatItem> listOfStatItems;

    /// <summary>
    /// The list is created here so OpenPanel can iterate it even before any row exists.
    /// </summary>
    private void Awake()
    {
        listOfStatItems = new List<StatItem>();
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held, so ClosePanel can run more than once;
        // hiding the panel stops Update and ends the repeats.
        if (Input.GetKey(KeyCode.Escape))
        {
            ClosePanel();
        }
    }

    public void OpenPanel()
    {
        //clear items
        foreach (StatItem item in listOfStatItems)
        {
            Destroy(item.gameObject);
        }
        // The list is replaced because the old one still refers to the destroyed rows.
        listOfStatItems = new List<StatItem>();
        gameObject.SetActive(true);
        // Rows are rebuilt from the current counters on every open, so the figures are as fresh as
        // the last open.
        UpdateStats();
        EventSystem.current.SetSelectedGameObject(scrollBar);
    }

    public void ClosePanel()
    {
        // Selection goes back to the menu button before the panel is hidden, so focus is not left
        // on a deactivated object.
        EventSystem.current.SetSelectedGameObject(menuStatsButton);
        gameObject.SetActive(false);
    }

    public void UpdateStats()
    {
        // Top score always gets a row; every other counter gets one only when above zero, so a
        // fresh profile shows one row. Rows are added in the order of these calls.
        MakeStat("top score", StatsTracker.instance.topScore.ToString());
        if (StatsTracker.instance.fightersLaunched > 0)
        {
            MakeStat("fighters launched", StatsTracker.instance.fightersLaunched.ToString());
        }
        if (StatsTracker.instance.fightersLost > 0)
        {
            MakeStat("fighters lost", StatsTracker.instance.fightersLost.ToString());
        }
        if (StatsTracker.instance.fightersRecovered > 0)
        {
            // fightersRecovered is shown under the label runs completed.
            MakeStat("runs completed", StatsTracker.instance.fightersRecovered.ToString());
        }
        if (StatsTracker.instance.shotsFired > 0)
        {
            MakeStat("shots fired", StatsTracker.instance.shotsFired.ToString());
        }
        if (StatsTracker.instance.bombsFired > 0)
        {
            MakeStat("bombs launched", StatsTracker.instance.bombsFired.ToString());
        }
        if (StatsTracker.instance.cannons > 0)
        {
            MakeStat("cannons destroyed", StatsTracker.instance.cannons.ToString());
        }
        if (StatsTracker.instance.turrets > 0)
        {
            MakeStat("turrets destroyed", StatsTracker.instance.turrets.ToString());
        }
        if (StatsTracker.instance.fuelTanks > 0)
        {
            MakeStat("fuel tanks destroyed", StatsTracker.instance.fuelTanks.ToString());
        }
        if (StatsTracker.instance.powerGenerators > 0)
        {
            MakeStat("power generators destroyed", StatsTracker.instance.powerGenerators.ToString());
        }
        if (StatsTracker.instance.exhaustPorts > 0)
        {
            MakeStat("exhaust ports destroyed", StatsTracker.instance.exhaustPorts.ToString());
        }
        if (StatsTracker.instance.sensors > 0)
        {
            MakeStat("sensors destroyed", StatsTracker.instance.sensors.ToString());
        }
        if (StatsTracker.instance.engines > 0)
        {
            MakeStat("engines destroyed", StatsTracker.instance.engines.ToString());
        }
        if (StatsTracker.instance.shieldGenerators > 0)
        {
            MakeStat("shield generators destroyed", StatsTracker.instance.shieldGenerators.ToString());
        }
        if (StatsTracker.instance.dockedTurrets > 0)
        {
            MakeStat("docked turrets destroyed", StatsTracker.instance.dockedTurrets.ToString());
        }
        if (StatsTracker.instance.magnators > 0)
        {
            MakeStat("magnators destroyed", StatsTracker.instance.magnators.ToString());
        }
        if (StatsTracker.instance.fighterBays > 0)
        {
            MakeStat("fighter bays destroyed", StatsTracker.instance.fighterBays.ToString());
        }
        if (StatsTracker.instance.enemyFighters > 0)
        {
            MakeStat("enemy fighters destroyed", StatsTracker.instance.enemyFighters.ToString());
        }
        if (StatsTracker.instance.toughCannons > 0)
        {
            MakeStat("reinforced cannons destroyed", StatsTracker.instance.toughCannons.ToString());
        }
        if (StatsTracker.instance.toughTurrets > 0)
        {
            MakeStat("reinforced turrets destroyed", StatsTracker.instance.toughTurrets.ToString());
        }
        if (StatsTracker.instance.sensorWithShields > 0)
        {
            MakeStat("shielded sensors destroyed", StatsTracker.instance.sensorWithShields.ToString());
        }
        if (StatsTracker.instance.engineWithShields > 0)
        {
            MakeStat("shielded engines destroyed", StatsTracker.instance.engineWithShields.ToString());
        }
    }

    void MakeStat(string label, string score)
    {
        // Each row is a clone of the statItem template, and its labelText and scoreText receive
        // the two strings.
        StatItem newStatItem = Instantiate(statItem);
        newStatItem.labelText.text = label;
        newStatItem.scoreText.text = score;
        // SetParent keeps world scale by default, which can leave the clone rescaled under the
        // content box; resetting localScale to one undoes that.
        newStatItem.transform.SetParent(contentBox.transform);
        newStatItem.transform.localScale = Vector3.one;
        listOfStatItems.Add(newStatItem);
    }
}
