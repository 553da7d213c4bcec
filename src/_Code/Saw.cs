using UnityEngine;

public class Saw : MonoBehaviour
{
    Player player;
    // Start is called before the first frame update
    void Start()
    {
        player=FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Spins one degree per frame while the player is alive and stops after death.
        if (player.isDead==false)
        {
            transform.Rotate(0f, 0f, 1f);
        }
        else
        {
            transform.Rotate(0f, 0f, 0f);
        }
        

    }
}
