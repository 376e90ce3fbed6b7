using UnityEngine;

/// <summary>
/// A target of the dodge shooting level (tagged "Enemy1"). DodgeGamePlayer shoots it down.
/// </summary>
public class DodgeGameEnemy3 : MonoBehaviour
{
    public void Shoot()
    {
        Destroy(gameObject);
    }
}
