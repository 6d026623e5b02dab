using UnityEngine;

/// <summary>
/// The social service of this platform; its class name keys the achievement ids in Data/achievements.
/// </summary>
public class GameCenterManager : Helper.Social.Social
{
    #region Fields

    /// <summary> The singleton instance. </summary>
    private static GameCenterManager m_instance;

    #endregion

    #region Properties

    /// <summary>
    /// Get the singleton instance, made on first use.
    /// </summary>
    public static GameCenterManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameObject("Game Center Manager").AddComponent<GameCenterManager>();
            }
            return m_instance;
        }
    }

    #endregion

    #region Monobehaviour

    /// <summary>
    /// Keep the first instance and load the achievements.
    /// </summary>
    protected override void Awake()
    {
        if (m_instance != null && m_instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
        m_instance = this;
        base.Awake();
    }

    #endregion
}
