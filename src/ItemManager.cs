/*
 * Equips the player's saved weapon and hat from ids stored in PlayerPrefs, looks each one up in
 * the game database, and falls back to default items when a saved item is not owned. Equipping
 * places sprite renderers, sets up weapon trails and tints items by level; the level comes from a
 * "<id>_level" PlayerPrefs key or from the item's own Level, and it picks entry level-1 of the
 * database's ItemsColor. Start subscribes to the Spine animation's events, and a "Cought" event
 * finishes an item pickup by hiding the dropped item and equipping and saving the current weapon
 * and hat. RecoverItems reattaches the weapon's physics bodies to their parents. currentWeapon and
 * currentHat are the shared state that every method reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Spine;
using Event = Spine.Event;

public class ItemManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake, which other scripts use to reach this component; if
    /// several instances exist, the last one to run Awake wins.
    /// </summary>
    public static ItemManager instance;
    public SkeletonAnimation spine;
    public SpriteRenderer hatRenderer;
    public bool gotItemOpen = false;
    public SpriteRenderer droppingItem;
    /// <summary>
    /// Trail slots by weapon kind: 2 for two-handed, 1 for one-handed, 0 and 1 for dual blades, 3
    /// and 4 for fists. DeactivateAllTrails and InitWeaponTrails index 0 to 4, so at least five are
    /// required.
    /// </summary>
    public XftWeapon.XWeaponTrail[] weaponTrails;
    /// <summary>
    /// Renderer slots follow the same branches as the trails: 0 for two-handed and one-handed, 1
    /// and 2 for dual blades, 3 and 4 for fists.
    /// </summary>
    public SpriteRenderer[] weaponSpriteRenderers;
    /// <summary>
    /// Paired index by index with itemParents in RecoverItems, which uses slots 0, 1, 2, 4 and 5,
    /// so both arrays need at least six entries.
    /// </summary>
    public Rigidbody2D[] rigidBodies;
    public Transform[] itemParents;
    public int itemCount;
    public ItemDataGame currentWeapon;
    public ItemDataGame previousWeapon;
    public ItemDataGame currentHat;
    public ItemDataGame previousHat;
    /// <summary>
    /// Chooses the belt pickup sound over the item pickup sound when the "Cought" event fires.
    /// </summary>
    private bool isLastItemBelt;
    public GameObject beltKnot;
    public Rigidbody2D beltRb;
    public Color[] beltColors;
    bool isWeaponList=true;
    public List<string> ItemInInventory = new List<string>();
    /// <summary>
    /// Alpha given to every trail color, while the RGB comes from the item's level color.
    /// </summary>
    [Range(0, 1)]
    public float TrailsAlpha = 1;
    private bool unlockAll;
    public InventoryManager inventory;
    public SkeletonAnimation lightStickman;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // The handler is attached only when a Spine animation is assigned, so without one the
        // pickup completion in OnSpineEvent never runs.
        if (spine != null)
            spine.state.Event += OnSpineEvent;
        ResetInit();
    }

    /// <summary>
    /// Reacts only to the Spine event named "Cought". Other events on the same animation state pass
    /// through untouched.
    /// </summary>
    private void OnSpineEvent(TrackEntry trackentry, Event @event)
    {
        if (@event.Data.Name == "Cought")
        {
            if (isLastItemBelt)
                AudioManager.instance.GotItemBeltSound();
            else
                AudioManager.instance.GotItemItemSound();
            // Puts the dropped item sprite back at its parent origin and hides it, and sets the
            // animation time scale back to 1.
            droppingItem.transform.localPosition = Vector3.zero;
            spine.state.TimeScale = 1;
            droppingItem.gameObject.SetActive(false);
            // Passing true persists the weapon id and hat id. Only the weapon path calls
            // PlayerPrefs.Save; the hat path only sets the key.
            EquipCurrentWeapon(true);
            EquipCurrentHat(true);
        }
    }

    private bool registerNotifs = false;
    private bool isDuplicate = false;
    private bool endStory = false;
    private String currentIapId;

    public void ResetInit()
    {
        // With no saved choice, the defaults are "sword1h1" and "hat0". These are the same ids
        // that CheckIfCurrentItemsOwned falls back to.
        var weaponId = PlayerPrefs.GetString("currentWeapon", "sword1h1");
        currentWeapon = ConnectedDatabase.InsConnect.databaseGame.FindDataWeapons(weaponId);
        var hatId = PlayerPrefs.GetString("currentHat", "hat0");
        currentHat = ConnectedDatabase.InsConnect.databaseGame.FindDataHat(hatId);

        // Runs before anything is equipped, so an unowned saved item is swapped out before it
        // appears. On the first call previousHat and previousWeapon are still unset, so an unowned
        // item becomes the default.
        CheckIfCurrentItemsOwned();
        // The trails are initialised with Init(false) before EquipCurrentWeapon calls Init() on
        // the trails the weapon uses.
        InitWeaponTrails(); //initialize tralis
        EquipCurrentWeapon();
        EquipCurrentHat();
        // Only the combination of weapon "fist0" with hat "hat0" starts the looping "meditation"
        // animation on track 0 of the character's skeleton.
        if (currentWeapon.ID == "fist0" && currentHat.ID=="hat0")
            CharacterManager.instance.spine.state.SetAnimation(0, "meditation", true);
    }

    public void EquipCurrentWeapon(bool save=false)
    {
        // Recorded before the null check, so a null currentWeapon also sets previousWeapon to
        // null.
        previousWeapon = currentWeapon;

        if (currentWeapon != null)
            PlayerController.instance.SetPlayerEquipment(currentWeapon.ID);

        // Clears every trail and then activates those whose parent is active, before the active
        // renderers are switched below.
        DeactivateAllTrails();
        ToggleTrails(true);
        if (currentWeapon != null)
        {
            string levelString = currentWeapon.ID + "_level";
            int currentWeaponLevel = 1;
            // The saved level takes priority over the item's default Level. For example, a stored
            // "sword1h1_level" of 3 selects ItemsColor[2] and _lighting[2].
            if (PlayerPrefs.HasKey(levelString))
                currentWeaponLevel = PlayerPrefs.GetInt(levelString, 1);
            else
                currentWeaponLevel = currentWeapon.Level;
            // The level must be between 1 and the length of ItemsColor and of _lighting, otherwise
            // indexing throws.
            Color colorCurr = ConnectedDatabase.InsConnect.databaseGame.ItemsColor[currentWeaponLevel - 1];
            var lightingAnimation = PlayerController.instance._lighting[currentWeaponLevel - 1];
            PlayerController.instance.playerLighting.state.SetAnimation(0,lightingAnimation,true);
            // The branch order decides the kind: twoHanded is tested first, then any non-dual
            // weapon is treated as one-handed. Only dual-wield weapons reach the fist test.
            if (currentWeapon.locationWeapons.twoHanded == true)
            {
                weaponSpriteRenderers[0].gameObject.SetActive(true);
                weaponSpriteRenderers[1].gameObject.SetActive(false);
                weaponSpriteRenderers[2].gameObject.SetActive(false);
                weaponSpriteRenderers[3].gameObject.SetActive(false);
                weaponSpriteRenderers[4].gameObject.SetActive(false);//fist
                // The trail takes the level color's RGB with TrailsAlpha, while the sprite below
                // takes the full level color.
                weaponTrails[2].MyColor = new Color(colorCurr.r, colorCurr.g, colorCurr.b,TrailsAlpha);
                weaponTrails[2].PointStart.localPosition =
                    currentWeapon.startPos;
                weaponTrails[2].PointEnd.localPosition =
                    currentWeapon.endPos;
                weaponTrails[2].Init();
                weaponSpriteRenderers[0].sprite = currentWeapon.sprite;
                weaponSpriteRenderers[0].transform.localPosition =
                    currentWeapon.locationWeapons.leftPos;
                weaponSpriteRenderers[0].transform.localEulerAngles =
                    new Vector3(0f, 0f, currentWeapon.locationWeapons.leftRotZ);
                weaponSpriteRenderers[0].transform.localScale =
                    currentWeapon.locationWeapons.LocalScale;
                weaponSpriteRenderers[0].color = colorCurr;
            }
            else if (currentWeapon.locationWeapons.dualWield == false)
            {
                weaponSpriteRenderers[0].gameObject.SetActive(true);
                weaponSpriteRenderers[1].gameObject.SetActive(false);
                weaponSpriteRenderers[2].gameObject.SetActive(false);
                weaponSpriteRenderers[3].gameObject.SetActive(false);
                weaponSpriteRenderers[4].gameObject.SetActive(false);//fist
                weaponTrails[1].MyColor = new Color(colorCurr.r, colorCurr.g, colorCurr.b,TrailsAlpha);
                weaponTrails[1].PointStart.localPosition =
                    currentWeapon.startPos;
                weaponTrails[1].PointEnd.localPosition =
                    currentWeapon.endPos;
                weaponTrails[1].Init();
                weaponSpriteRenderers[0].sprite = currentWeapon.sprite;
                weaponSpriteRenderers[0].transform.localPosition =
                    currentWeapon.locationWeapons.leftPos;
                weaponSpriteRenderers[0].transform.localEulerAngles =
                    new Vector3(0f, 0f, currentWeapon.locationWeapons.leftRotZ);
                weaponSpriteRenderers[0].transform.localScale =
                    currentWeapon.locationWeapons.LocalScale;
                weaponSpriteRenderers[0].color = colorCurr;
            }
            else if (currentWeapon.ID.Contains("fist")) //fist
            {
                weaponSpriteRenderers[0].gameObject.SetActive(false);
                weaponSpriteRenderers[1].gameObject.SetActive(false);
                weaponSpriteRenderers[2].gameObject.SetActive(false);
                weaponSpriteRenderers[3].gameObject.SetActive(true);
                weaponSpriteRenderers[4].gameObject.SetActive(true);//fist
                weaponTrails[3].MyColor = new Color(colorCurr.r, colorCurr.g, colorCurr.b,TrailsAlpha);
                weaponTrails[4].MyColor = new Color(colorCurr.r, colorCurr.g, colorCurr.b,TrailsAlpha);
                weaponTrails[3].PointStart.localPosition =
                    currentWeapon.startPos;
                weaponTrails[3].PointEnd.localPosition =
                    currentWeapon.endPos;
                weaponTrails[4].PointStart.localPosition =
                    currentWeapon.startPos;
                weaponTrails[4].PointEnd.localPosition =
                    currentWeapon.endPos;
                weaponTrails[3].Init();
                weaponTrails[4].Init();
                weaponSpriteRenderers[2].gameObject.SetActive(false);
                weaponSpriteRenderers[3].sprite = currentWeapon.sprite;
                weaponSpriteRenderers[4].sprite = currentWeapon.sprite;
                weaponSpriteRenderers[3].transform.localPosition =
                    currentWeapon.locationWeapons.leftPos;
                weaponSpriteRenderers[3].transform.localEulerAngles =
                    new Vector3(0f, 0f, currentWeapon.locationWeapons.leftRotZ);
                weaponSpriteRenderers[3].transform.localScale =
                    currentWeapon.locationWeapons.LocalScale;
                weaponSpriteRenderers[4].transform.localPosition =
                    currentWeapon.locationWeapons.rightPos;
                weaponSpriteRenderers[4].transform.localEulerAngles =
                    new Vector3(0f, 0f, currentWeapon.locationWeapons.rightRotZ);
                weaponSpriteRenderers[4].transform.localScale =
                    currentWeapon.locationWeapons.LocalScale;
                weaponSpriteRenderers[3].color = colorCurr;
                weaponSpriteRenderers[4].color = colorCurr;
            }
            else
            {
                // Dual blades use renderers 1 and 2 with trails 0 and 1: the left hand gets
                // leftPos and leftRotZ, the right hand gets rightPos and rightRotZ.
                weaponSpriteRenderers[0].gameObject.SetActive(false);
                weaponSpriteRenderers[1].gameObject.SetActive(true);
                weaponSpriteRenderers[2].gameObject.SetActive(true);
                weaponSpriteRenderers[3].gameObject.SetActive(false);
                weaponSpriteRenderers[4].gameObject.SetActive(false);//fist
                weaponTrails[0].MyColor = new Color(colorCurr.r, colorCurr.g, colorCurr.b,TrailsAlpha);
                weaponTrails[1].MyColor = new Color(colorCurr.r, colorCurr.g, colorCurr.b,TrailsAlpha);
                weaponTrails[0].PointStart.localPosition =
                    currentWeapon.startPos;
                weaponTrails[0].PointEnd.localPosition =
                    currentWeapon.endPos;
                weaponTrails[1].PointStart.localPosition =
                    currentWeapon.startPos;
                weaponTrails[1].PointEnd.localPosition =
                    currentWeapon.endPos;
                weaponTrails[0].Init();
                weaponTrails[1].Init();
                weaponSpriteRenderers[1].sprite = currentWeapon.sprite;
                weaponSpriteRenderers[2].sprite = currentWeapon.sprite;
                weaponSpriteRenderers[1].transform.localPosition =
                    currentWeapon.locationWeapons.leftPos;
                weaponSpriteRenderers[1].transform.localEulerAngles =
                    new Vector3(0f, 0f, currentWeapon.locationWeapons.leftRotZ);
                weaponSpriteRenderers[1].transform.localScale =
                    currentWeapon.locationWeapons.LocalScale;
                weaponSpriteRenderers[2].transform.localPosition =
                    currentWeapon.locationWeapons.rightPos;
                weaponSpriteRenderers[2].transform.localEulerAngles =
                    new Vector3(0f, 0f, currentWeapon.locationWeapons.rightRotZ);
                weaponSpriteRenderers[2].transform.localScale =
                    currentWeapon.locationWeapons.LocalScale;
                weaponSpriteRenderers[1].color = colorCurr;
                weaponSpriteRenderers[2].color = colorCurr;
            }

            // Plays an attack right after equipping. The trails are then cleared, and IdleReset
            // switches to the idle animation 0.5 s later.
            PlayerController.instance.AttackAnimationPlay();
            if (save == true)
            {
                PlayerPrefs.SetString("currentWeapon", currentWeapon.ID);
                PlayerPrefs.Save();
            }

            DeactivateAllTrails();
            StartCoroutine(IdleReset());
        }
    }
    /// <summary>
    /// Repeats the level lookup and branch choice of EquipCurrentWeapon but only re-tints the
    /// visible renderers; trails and lighting keep their colors. currentWeapon must not be null.
    /// </summary>
    public void ChangeColorWeapon()
    {
        string levelString = currentWeapon.ID + "_level";
        int currentWeaponLevel = 1;
        if (PlayerPrefs.HasKey(levelString))
            currentWeaponLevel = PlayerPrefs.GetInt(levelString, 1);
        else
            currentWeaponLevel = currentWeapon.Level;
        Color colorCurr = ConnectedDatabase.InsConnect.databaseGame.ItemsColor[currentWeaponLevel - 1];
        if (currentWeapon.locationWeapons.twoHanded == true)
        {
            weaponSpriteRenderers[0].color = colorCurr;
        }
        else if (currentWeapon.locationWeapons.dualWield == false)
        {
            weaponSpriteRenderers[0].color = colorCurr;
        }
        else if (currentWeapon.ID.Contains("fist")) //fist
        {
            weaponSpriteRenderers[3].color = colorCurr;
            weaponSpriteRenderers[4].color = colorCurr;
        }
        else
        {
            weaponSpriteRenderers[1].color = colorCurr;
            weaponSpriteRenderers[2].color = colorCurr;
        }
    }
    /// <summary>
    /// Tints the hat by its level and, when a lighting skeleton is set, loops the matching light
    /// animation on track 1, leaving track 0 untouched.
    /// </summary>
    public void ChangeColorHat()
    {
        string levelString = currentHat.ID + "_level";
        int currentLevel;
        if (PlayerPrefs.HasKey(levelString))
            currentLevel = PlayerPrefs.GetInt(levelString, 1);
        else
            currentLevel = currentHat.Level;
        if (lightStickman != null)
        {
            lightStickman.state.SetAnimation(1, NameLight(currentLevel), true);
            
        }

        // Same range rule as the weapon: level 1 reads ItemsColor[0], and a level of 0 or below,
        // or one past the table, throws.
        hatRenderer.color = ConnectedDatabase.InsConnect.databaseGame.ItemsColor[currentLevel - 1];
    }

    private IEnumerator IdleReset()
    {
        // The 0.5 s delay gives the attack started by EquipCurrentWeapon time to play before the
        // weapon category's idle loop replaces it on track 0.
        yield return new WaitForSeconds(0.5f);
        PlayerController.instance.spine.state.SetAnimation(0, GetIdleString(), true);
        DeactivateAllTrails();
    }

    /// <summary>
    /// Places the hat sprite using the hat's location data and tints it through ChangeColorHat,
    /// which does its own level lookup. Passing true writes the "currentHat" key without calling
    /// PlayerPrefs.Save.
    /// </summary>
    public void EquipCurrentHat(bool save = false)
    {
        // previousHat records the hat being equipped, as previousWeapon does for weapons.
        previousHat = currentHat;
        if (currentHat != null)
        {
            string levelString = currentHat.ID + "_level";
            int currentHatLevel = 1;
            if (PlayerPrefs.HasKey(levelString))
                currentHatLevel = PlayerPrefs.GetInt(levelString, 1);
            else
                currentHatLevel = currentHat.Level;
            if (currentHat != null)
            {
                hatRenderer.sprite = currentHat.sprite;
                hatRenderer.transform.localPosition = currentHat.locationHats.Pos;
                hatRenderer.transform.localEulerAngles = new Vector3(0f, 0f, currentHat.locationHats.RotZ);
                hatRenderer.transform.localScale = currentHat.locationHats.LocalScale;
                ChangeColorHat();
            }

            if (save == true)
                PlayerPrefs.SetString("currentHat", currentHat.ID);
        }
    }

    /// <summary>
    /// Maps levels 1 to 5 to light animation names; any other level falls back to "white", the same
    /// as level 1.
    /// </summary>
    string NameLight(int level)
    {
        switch (level)
        {
            case 1: return "white";
            case 2: return "Blue";
            case 3: return "Green";
            case 4: return "Gold";
            case 5: return "Red";
            default:return"white";
        }
    }

    public string GetIdleString()
    {
        // The idle animation name is the weapon's category plus "Idle".
        return currentWeapon.idCategoty + "Idle";
    }

    public string GetAttackString(int comboIndex)
    {
        // The attack name is the category plus "Attack" plus the index, so GetAttackString(2)
        // yields "<idCategoty>Attack2".
        return currentWeapon.idCategoty + "Attack" + comboIndex;
    }

    public Vector2 GetImpactVector(int comboNo)
    {
        // Builds the impact vector from the x and y of the weapon's hitVectors entry for this
        // combo. comboNo must be a valid index into hitVectors.
        return new Vector2(currentWeapon.locationWeapons.hitVectors[comboNo].x,
            currentWeapon.locationWeapons.hitVectors[comboNo].y);
    }

    public void ToggleTrails(bool on)
    {
        // Both branches skip trails whose parent object is inactive in the hierarchy. Off fades
        // the trail out over 0.5 s; on calls Activate.
        if (!on)
        {
            foreach (var t in weaponTrails)
            {
                if (t.transform.parent.gameObject.activeInHierarchy)
                    t.StopSmoothly(0.5f);
            }
        }
        else
        {
            foreach (var t in weaponTrails)
            {
                if (t.transform.parent.gameObject.activeInHierarchy)
                    t.Activate();
            }
        }
    }

    public void DeactivateAllTrails()
    {
        // Each enabled trail gets a zero-length stop, one fade update and then Deactivate. Trails
        // that are not active and enabled are skipped.
        if(weaponTrails[0].isActiveAndEnabled)
        {
            weaponTrails[0].StopSmoothly(0);
            weaponTrails[0].UpdateFade();
            weaponTrails[0].Deactivate();
        }

        if(weaponTrails[1].isActiveAndEnabled)
        {
            weaponTrails[1].StopSmoothly(0);
            weaponTrails[1].UpdateFade();
            weaponTrails[1].Deactivate();
        }

        if(weaponTrails[2].isActiveAndEnabled)
        {
            weaponTrails[2].StopSmoothly(0);
            weaponTrails[2].UpdateFade();
            weaponTrails[2].Deactivate();
        }

        if(weaponTrails[3].isActiveAndEnabled)
        {
            weaponTrails[3].StopSmoothly(0);
            weaponTrails[3].UpdateFade();
            weaponTrails[3].Deactivate();
        }

        if(weaponTrails[4].isActiveAndEnabled)
        {
            weaponTrails[4].StopSmoothly(0);
            weaponTrails[4].UpdateFade();
            weaponTrails[4].Deactivate();
        }
    }

    public void InitWeaponTrails()
    {
        // Initialises all five trails with Init(false). EquipCurrentWeapon later calls Init() on
        // the ones the current weapon uses.
        weaponTrails[0].Init(false);
        weaponTrails[1].Init(false);
        weaponTrails[2].Init(false);
        weaponTrails[3].Init(false);
        weaponTrails[4].Init(false);
    }

    public void RecoverItems()
    {
        // The branch order matches EquipCurrentWeapon, but the slots differ: two-handed uses body
        // 2, one-handed body 1, dual blades bodies 0 and 1, fists bodies 4 and 5.
        if (currentWeapon.locationWeapons.twoHanded)
        {
            // Turning simulation off before reparenting stops physics from moving the body while
            // its local pose is restored from the weapon data.
            rigidBodies[2].simulated = false;
            rigidBodies[2].transform.SetParent(itemParents[2]);
            rigidBodies[2].transform.localPosition = currentWeapon.locationWeapons.leftPos;
            rigidBodies[2].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, currentWeapon.locationWeapons.rightRotZ));
            rigidBodies[2].transform.localScale = currentWeapon.locationWeapons.LocalScale;
        }
        else if (currentWeapon.locationWeapons.dualWield == false)
        {
            rigidBodies[1].simulated = false;
            rigidBodies[1].transform.SetParent(itemParents[1]);
            rigidBodies[1].transform.localPosition = currentWeapon.locationWeapons.leftPos;
            rigidBodies[1].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, currentWeapon.locationWeapons.rightRotZ));
            rigidBodies[1].transform.localScale = currentWeapon.locationWeapons.LocalScale;
        }
        else if (currentWeapon.ID.Contains("fist") == false)
        {
            // Both blade bodies take leftPos; only their rotations differ, with leftRotZ for body
            // 0 and rightRotZ for body 1.
            rigidBodies[0].simulated = false;
            rigidBodies[0].transform.SetParent(itemParents[0]);
            rigidBodies[0].transform.localPosition = currentWeapon.locationWeapons.leftPos;
            rigidBodies[0].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, currentWeapon.locationWeapons.leftRotZ));
            rigidBodies[0].transform.localScale = currentWeapon.locationWeapons.LocalScale;
       
            rigidBodies[1].simulated = false;
            rigidBodies[1].transform.SetParent(itemParents[1]);
            rigidBodies[1].transform.localPosition = currentWeapon.locationWeapons.leftPos;
            rigidBodies[1].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, currentWeapon.locationWeapons.rightRotZ));
            rigidBodies[1].transform.localScale = currentWeapon.locationWeapons.LocalScale;
        }
        else//fist
        {
         
            rigidBodies[4].simulated = false;
            rigidBodies[4].transform.SetParent(itemParents[4]);
            rigidBodies[4].transform.localPosition = currentWeapon.locationWeapons.leftPos;
            rigidBodies[4].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, currentWeapon.locationWeapons.leftRotZ));
            rigidBodies[4].transform.localScale = currentWeapon.locationWeapons.LocalScale;
           
            rigidBodies[5].simulated = false;
            rigidBodies[5].transform.SetParent(itemParents[5]);
            rigidBodies[5].transform.localPosition = currentWeapon.locationWeapons.leftPos;
            rigidBodies[5].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, currentWeapon.locationWeapons.rightRotZ));
            rigidBodies[5].transform.localScale = currentWeapon.locationWeapons.LocalScale;
        }
    }

    public void CheckIfCurrentItemsOwned()
    {
        // The inner else binds to the inner if: an unowned hat falls back to previousHat if that
        // hat is owned, and to "hat0" otherwise. The default hat is not itself checked for
        // ownership.
        if (!currentHat.isOwned)
            if (previousHat == null || previousHat.isOwned == false)
                previousHat = currentHat =
                    ConnectedDatabase.InsConnect.databaseGame.FindDataHat("hat0");//set current hat to default plain hat if not owned
            else
                currentHat = previousHat;
        // Same fallback for the weapon: previousWeapon if it is owned, otherwise "sword1h1", which
        // also becomes previousWeapon. currentHat and currentWeapon must be non-null here.
        if (!currentWeapon.isOwned)
            if (previousWeapon == null || previousWeapon.isOwned == false)
                previousWeapon = currentWeapon = ConnectedDatabase.InsConnect.databaseGame.FindDataWeapons("sword1h1");
                //set current weapon to default sword if not owned
            else
                currentWeapon = previousWeapon;
    }
    
}
