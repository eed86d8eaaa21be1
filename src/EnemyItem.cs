/*
 * Groups the sprite renderers for an enemy's hat and weapon slots; Serializable lets Unity save
 * these references.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyItem
{
  public SpriteRenderer hatSprite;
  public SpriteRenderer weapon2hSprite;
  public SpriteRenderer weapon1Sprite;
  public SpriteRenderer weapon2Sprite;
  public SpriteRenderer fistweapon1Sprite;
  public SpriteRenderer fistweapon2Sprite;
}
