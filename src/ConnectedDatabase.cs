/*
 * Keeps a single scene-surviving holder of the item database, reachable through a static field,
 * and on start copies each item's saved ownership into its isOwned flag.
 */
using UnityEngine;

public class ConnectedDatabase : MonoBehaviour
{
    public static ConnectedDatabase InsConnect;
    public DatabaseGame databaseGame;
    private void Awake()
    {
        if (InsConnect == null)
        {
            DontDestroyOnLoad(gameObject);
            InsConnect = this;
        }
        else if (InsConnect != this)
        {
            // A later duplicate destroys itself, so the first instance stays the only holder.
            Destroy(gameObject);
        }
    }
    void Start()
    {
        if (databaseGame != null)
        {
            for (int i = 0; i < databaseGame.Games.Count; i++)
            {
                databaseGame.Games[i].isOwned = UtilsGame.isOwner(databaseGame.Games[i].ID);
            }
        }
    }

}
