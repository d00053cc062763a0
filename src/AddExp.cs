/*
 * Listens for AddExpEffect events and spawns a "+N" effect under _etc. Each physics step at or
 * after 21:00 local time, it also sets the next scene to Main and loads the Loading scene.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class AddExp : MonoBehaviour
{
    public GameObject _addExp;
    public GameObject _etc;

    void Start()
    {
        EventCenter.AddListener<int>(M_EventType.AddExpEffect, Dis);
    }

    void OnDestroy()
    {
        // Removes the Start subscription so EventCenter no longer calls Dis on a destroyed object.
        EventCenter.RemoveListener<int>(M_EventType.AddExpEffect, Dis);
    }


    void FixedUpdate()
    {
        if (DateTime.Now.Hour >= 21)
        {
            Globe.nextSceneName = "Main";
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }
    }

    private void Dis(int num)
    {
        GameObject expEffect = Instantiate(_addExp, _etc.transform);
        expEffect.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "+" + num.ToString();
    }
}
