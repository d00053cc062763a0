/*
 * Adds a listener to every Button that is active when this Awake runs; the listener plays _sound
 * through _audio. Buttons created or enabled later get no sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnSoundManger : MonoBehaviour
{
    Object[] _allBtnObj;
    Button[] _allBtn;

    public AudioSource _audio;
    public AudioClip _sound;

    void Awake()
    {
        _allBtnObj = FindObjectsOfType(typeof(Button));

        foreach (var item in _allBtnObj)
        {
            if (item != null)
            {
                ((Button)item).onClick.AddListener(() =>
                {
                    _audio.PlayOneShot(_sound);
                });
            }
        }
    }

    void Update()
    {
        
    }
}
