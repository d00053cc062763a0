/*
 * Gives a MonoBehaviour subclass a static Instance that points at the first copy to wake, and
 * destroys the GameObjects of later copies, optionally keeping the first across scene loads.
 */
using UnityEngine;

/// <summary>
/// Self-typed constraint: a subclass declares itself as class X : JALRITIA_Instance&lt;X&gt;.
/// </summary>
public class JALRITIA_Instance<T> : MonoBehaviour where T : JALRITIA_Instance<T>
{
    [HeaderAttribute("控制控件是否永久不删除")]
    public bool isDontDestroy;

    /// <summary>
    /// Stays null until some copy's Awake runs, so reading Instance earlier returns null.
    /// </summary>
    private static T _Instance;
    public static T Instance

    {
        get { return _Instance; }
    }

    void Awake()
    {
        if (Instance == null)
        {
            _Instance = gameObject.GetComponent<T>();
            if (isDontDestroy)
            {
                DontDestroyOnLoad(this.gameObject);
            }
        }
        else
        {
            // Removes the whole GameObject, not just this component, so other components on a
            // duplicate go with it.
            Destroy(this.gameObject);
        }

    }
}
