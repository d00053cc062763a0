/*
 * Keeps one persistent instance: the first to wake is stored in Instance and survives scene loads,
 * and later copies destroy their GameObject.
 */
using UnityEngine;

public class JALRITIA_GameManager : MonoBehaviour
{
    public static JALRITIA_GameManager Instance = null;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
