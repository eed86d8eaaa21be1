/*
 * Plain serializable stat holders: PlayerStats copies five named values to and from a string-keyed
 * dictionary, and PlayerStatusBuff keeps four buff timers that start at 0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using HotTotemCrypto;

[System.Serializable]
public class PlayerStats
{
    public float damage;
    public float critical;
    public float attackRange;
    public float energy;
    public float energySteal;
    public float baseEnergy = 500;

    /// <summary>
    /// Every key must be present, or the indexer throws KeyNotFoundException; extra keys are
    /// ignored.
    /// </summary>
    public void UpdateStats(IDictionary<string, float> stats)
    {
        damage = stats["damage"];
        critical = stats["critical"];
        attackRange = stats["attackRange"];
        energy = stats["energy"];
        energySteal = stats["energySteal"];
    }

    public IDictionary<string, float> GetBaseStats()
    {
        // Returns a new dictionary with the same five keys, so its output can be passed back to
        // UpdateStats; baseEnergy is not included.
        Dictionary<string, float> stats = new Dictionary<string, float>();
        stats.Add("damage", damage);
        stats.Add("critical", critical);
        stats.Add("attackRange", attackRange);
        stats.Add("energy", energy);
        stats.Add("energySteal", energySteal);

        return stats;
    }

}

[System.Serializable]
public class PlayerStatusBuff
{
    public float buffCritTime = 0;
    public float buffDamageTime = 0;
    public float buffEnergyTime = 0;
    public float buffRangeTime = 0;
}
