// Stand-in for the third-person controller asset package (Invector): only the members the scripts
// call, written from their use here; not that package.
using UnityEngine;

namespace Invector.CharacterController
{
    /// <summary>The player's character: its health.</summary>
    public class vCharacter : MonoBehaviour
    {
        public float currentHealth = 100;
    }

    /// <summary>Base of objects that deal damage on contact (NewBullet).</summary>
    public class vObjectDamage : MonoBehaviour { }
}

namespace Invector
{
    /// <summary>A pedestrian's motor: its health.</summary>
    public class v_AIMotor : MonoBehaviour
    {
        public float currentHealth = 100;
    }
}

/// <summary>The aiming canvas: keeps the player it aims for.</summary>
public class vControlAimCanvas : MonoBehaviour
{
    public GameObject player;

    public void SetPlayer(GameObject newPlayer) => player = newPlayer;
}
