/*
 * Declares UnityEvent types that carry a colour or three HSV floats.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ColorChangedEvent : UnityEvent<Color> {}
public class HSVChangedEvent : UnityEvent<float,float,float> {}
