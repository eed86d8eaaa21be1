/*
 * Declares Inspector-assigned references for the gameplay UI: a serializable group of Text fields,
 * and a MonoBehaviour holding six CanvasGroup panels.
 */
using System;
using DG.Tweening;
using StateGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable lets Unity save this plain class inline wherever a component field holds it.
/// </summary>
[Serializable]
public class TextComponent
{
    public Text _killedText;
    public Text _levelText;
    
    public Text _soulText;
    public Text _diamondText;
    
    public Text _energyText;
    public Text _bonusEnergyText;
    
    public Text _bossText;
    public Text _timeText;
    
    /// <summary>
    /// Header only adds an Inspector label above the winner fields.
    /// </summary>
    [Header("Winner")] public Text _soulWinnerText;
    public Text _diamondWinnerText;
    public Text _diamondBonusWinnerText;
}
public class UIGamePlay : MonoBehaviour
{
    public CanvasGroup playUICanvas;
    public CanvasGroup avatarCavnas;
    public CanvasGroup winCanvas;
    public CanvasGroup faliureCanvas;
    public CanvasGroup spinCanvas;
    public CanvasGroup pauseCanvas;
    
    void Start()
    {
        
    }
    
    void Update()
    {
   
    }
}
