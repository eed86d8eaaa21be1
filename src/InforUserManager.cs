/*
 * Writes player stats into five text labels. UpdateDataInfor rounds each value to two decimals, so
 * 12.3456 shows as 12.35. The single-stat, weapon and hat updaters print the raw float instead.
 * Energy steal and crit chance get a percent sign; the other three stats have no suffix.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InforUserManager : MonoBehaviour
{
    public Text txt_Damage;
    public Text txt_Energy;
    public Text txt_HitRange;
    public Text txt_EnergySteal;
    public Text txt_CritChance;

    public void UpdateDataInfor(float damage, float energy, float hitRange, float energySteal, float critChance)
    {
        // Math.Round on a float widens it to double, and the result is appended to an empty string
        // to build the label text.
        txt_Damage.text = Math.Round(damage, 2) + "";
        txt_Energy.text = Math.Round(energy, 2) + "";
        txt_HitRange.text = Math.Round(hitRange, 2) + "";
        txt_EnergySteal.text = Math.Round(energySteal, 2) + "%";
        txt_CritChance.text = Math.Round(critChance, 2) + "%";
    }

    public void UpdateDamage(float damage)
    {
        txt_Damage.text = damage + "";
    }

    public void Updatenergy(float energy)
    {
        txt_Energy.text = energy + "";
    }

    public void UdpateHitRange(float hitRange)
    {
        txt_HitRange.text = hitRange + "";
    }

    public void UdpateEnergySteal(float energySteal)
    {
        txt_EnergySteal.text = energySteal + "%";
    }

    public void UdpateCritChance(float critChance)
    {
        txt_CritChance.text = critChance + "%";
    }

    /// <summary>
    /// Weapon stats update every label except energy.
    /// </summary>
    public void UpdateWeapons(float damage, float hitRange, float energySteal, float critChance)
    {
        txt_Damage.text = damage + "";
        txt_HitRange.text = hitRange + "";
        txt_EnergySteal.text = energySteal + "%";
        txt_CritChance.text = critChance + "%";
    }

    /// <summary>
    /// Hat stats leave the damage and hit range labels unchanged.
    /// </summary>
    public void UpdateHat(float energy, float energySteal, float critChance)
    {
        txt_Energy.text = energy + "";
        txt_EnergySteal.text = energySteal + "%";
        txt_CritChance.text = critChance + "%";
    }
}
