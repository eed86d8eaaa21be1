/*
 * Groups a Buy sprite and an Equip sprite so Unity can serialize them together.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonSprites
{
	public Sprite Buy;

	public Sprite Equip;
}
