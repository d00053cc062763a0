// Stand-in for the rest of the Sniper Kit: the gun's scope and the player's aiming, both on the
// player object, and the type of AS_SniperKit.Environment.
using UnityEngine;

public class GunHanddle : MonoBehaviour
{
    // The zoom that the scope goes up at, set by Magnify's buttons.
    public int magnify = 1;

    // The scope's zoom now: 0 while it is down.
    public int zoom;

    public void CloseZoom()
    {
        zoom = 0;
    }
}

public class FPSController : MonoBehaviour
{
    // Degrees turned per unit of the stick's direction.
    public float sensitivity = 2;

    public void Aim(Vector2 direction)
    {
        transform.Rotate(new Vector3(-direction.y, direction.x, 0) * sensitivity);
        GunHanddle gun = GetComponent<GunHanddle>();
        gun.zoom = gun.magnify;
    }
}

public class AS_Environment
{
}
