/*
 * Keeps the settings buttons for sound, music, notifications and blood effect in step with the
 * UserObject flags, and saves each change through AudioManager or UtilsGame. It also builds the
 * user's progress objects and loads diamonds and souls from PlayerPrefs, and takes reward items
 * from the item pool. Awake publishes the static instance. Start must run before any toggle,
 * because it loads the saved flags that AudioCheck and the toggle methods read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{

    [SerializeField] private Image[] SoundImage;
    [SerializeField] private Image[] MusicImage;
    public Image[] btn_EffectBlood;
    public Image btn_Notification;

    public Sprite[] spriteSound;
    public Sprite[] spriteMusic;
    public Sprite[] spritesNotification;
    public Sprite[] spriteEffectBlood;

    public ItemReward reward;

    /// <summary>
    /// A field initializer runs when the component is created, before Awake, so this holds whatever
    /// ItemManager.instance is at that moment; UpdateCurrentItem reads ItemManager.instance again
    /// instead.
    /// </summary>
    private ItemManager itemManager = ItemManager.instance;
    public ItemDataGame currentWeapon;
    public ItemDataGame currentHat;

    private ItemPoolManager itemPool;
    private Coroutine rwSpawnCorountine;

    public static GameControl instance { get; set; }
    public Level Level { get; set; }
    public Story StoryUser { get; set; }
    public Endless EndlessUser { get; set; }

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        itemPool = ItemPoolManager.instance;
        // The flags are loaded before AudioCheck because every sprite choice there reads them.
        UserObject.isSound = AudioManager.instance.isSound();
        UserObject.isMusic = AudioManager.instance.isMusic();
        UserObject.isBlood = UtilsGame.isEffectBlood();
        AudioCheck();
    }

    public void UpdateCurrentItem()
    {
        currentWeapon = ItemManager.instance.currentWeapon;
        currentHat = ItemManager.instance.currentHat;
    }

    /// <summary>
    /// Type is set before Initialize, so Initialize runs with the new type already assigned; the
    /// item is activated only after both.
    /// </summary>
    public void SpawnReward(Item.ItemType type, float range)
    {
        Item item = itemPool.GetPooledObject();
        item.Type = type;
        item.Initialize();
        item.gameObject.SetActive(true);
    }

    public void DespawnItems()
    {
        itemPool.ReturnAllPool();
    }

    /// <summary>
    /// Each call replaces Level, Story and Endless with new objects, so any earlier progress held
    /// in them is dropped.
    /// </summary>
    public void InitUser()
    {
        Level = new Level();

        StoryUser = new Story();
        StoryUser.OnInit();

        EndlessUser = new Endless();
        EndlessUser.OnInit();

        UserObject.souls = UtilsGame.GetSouls();

        // The key is suffixed with Application.identifier. When it is missing, zero is written so
        // the key exists on later runs; otherwise the saved value is loaded.
        if (!PlayerPrefs.HasKey("USER_CURRENT_DIAMOND" + Application.identifier))
        {
            UserObject.diamondUser = 0;
            UtilsGame.SetDiamondUser();
        }
        else
        {
            UserObject.diamondUser = UtilsGame.GetDiamondUser();
        }

        if (!PlayerPrefs.HasKey("USER_CURRENT_SOUL" + Application.identifier))
        {
            UserObject.souls = 0;
            UtilsGame.SetUserSouls();
        }
        else
        {
            UserObject.souls = UtilsGame.GetSouls();
        }

        // The menu texts are refreshed only after both values are settled.
        MenuUIController.instance.UpdateDiamodText();
        MenuUIController.instance.UpdateSoulText();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// For sound and music, index 0 is used when the flag is on and index 1 when it is off.
    /// Notification and blood use the reverse, index 1 when enabled. For example, isSound true and
    /// isBlood true give spriteSound[0] and spriteEffectBlood[1].
    /// </summary>
    public void AudioCheck()
    {
        if (UserObject.isSound) { for (int i = 0; i < SoundImage.Length; i++) { SoundImage[i].sprite = spriteSound[0]; } }
        else { for (int i = 0; i < SoundImage.Length; i++) { SoundImage[i].sprite = spriteSound[1]; } }

        if (UserObject.isMusic) { for (int i = 0; i < MusicImage.Length; i++) { MusicImage[i].sprite = spriteMusic[0]; } }
        else { for (int i = 0; i < MusicImage.Length; i++) { MusicImage[i].sprite = spriteMusic[1]; } }

        if (UtilsGame.isNotification()) { btn_Notification.sprite = spritesNotification[1]; }
        else { btn_Notification.sprite = spritesNotification[0]; }

        if (UserObject.isBlood) { for (int i = 0; i < btn_EffectBlood.Length; i++) { btn_EffectBlood[i].sprite = spriteEffectBlood[1]; } }
        else { for (int i = 0; i < btn_EffectBlood.Length; i++) { btn_EffectBlood[i].sprite = spriteEffectBlood[0]; } }
    }

    /// <summary>
    /// The sprite is chosen for the state being switched to, before the flag flips. With isSound
    /// true: spriteSound[1], setSound(false), the flag becomes false, then ToggleSound(false).
    /// </summary>
    public void SoundToggle()
    {
        if (!UserObject.isSound) { for (int i = 0; i < SoundImage.Length; i++) { SoundImage[i].sprite = spriteSound[0]; } }
        else { for (int i = 0; i < SoundImage.Length; i++) { SoundImage[i].sprite = spriteSound[1]; } }

        AudioManager.instance.setSound(!UserObject.isSound);
        UserObject.isSound = !UserObject.isSound;
        AudioManager.instance.ToggleSound(UserObject.isSound);
    }

    public void MusicToggle()
    {
        if (!UserObject.isMusic) { for (int i = 0; i < MusicImage.Length; i++) { MusicImage[i].sprite = spriteMusic[0]; } }
        else { for (int i = 0; i < MusicImage.Length; i++) { MusicImage[i].sprite = spriteMusic[1]; } }

        AudioManager.instance.setMusic(!UserObject.isMusic);
        UserObject.isMusic = !UserObject.isMusic;
        AudioManager.instance.ToggleMusic(UserObject.isMusic);
    }

    /// <summary>
    /// Reads the saved notification setting directly instead of a UserObject flag, and saves the
    /// opposite value.
    /// </summary>
    public void NotificationToggle()
    {
        if (UtilsGame.isNotification()) { btn_Notification.sprite = spritesNotification[0]; UtilsGame.setNotification(false); }
        else { btn_Notification.sprite = spritesNotification[1]; UtilsGame.setNotification(true); }
    }

    /// <summary>
    /// Uses the same pattern as SoundToggle, with the blood sprite indices reversed, and makes no
    /// audio call.
    /// </summary>
    public void EfffectToggle()
    {
        if (UserObject.isBlood) { for (int i = 0; i < btn_EffectBlood.Length; i++) { btn_EffectBlood[i].sprite = spriteEffectBlood[0]; } }
        else { for (int i = 0; i < btn_EffectBlood.Length; i++) { btn_EffectBlood[i].sprite = spriteEffectBlood[1]; } }

        UtilsGame.setEffectBlood(!UserObject.isBlood);
        UserObject.isBlood = !UserObject.isBlood;
    }

    public IDictionary<string, float> CharacterAttr()
    {
        // A new empty dictionary is returned on every call.
        return new Dictionary<string, float>();
    }

    public void PreventUI()
    {

    }

}
