/*
 * Connects the joystick on this object to the player. Moving it calls FPSController.Aim, and
 * lifting the touch calls GunHanddle.CloseZoom.
 */
using UnityEngine;
using UnityEngine.U2D;

//使用摇感摇客制化放大镜功能
public class ETCZoom : MonoBehaviour
{
    ETCJoystick _etc;
    public GameObject _player;
    
    FPSController _playerFps;
    GunHanddle _playerGunHan;
    
    void Start()
    {
        _playerFps = _player.GetComponent<FPSController>();
        _playerGunHan = _player.GetComponent<GunHanddle>();

        _etc = GetComponent<ETCJoystick>();
        
        _etc.onMove.AddListener(_playerFps.Aim);
        _etc.onTouchUp.AddListener(_playerGunHan.CloseZoom);

    }

}
