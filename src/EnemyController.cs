/*
 * Reacts when an object tagged Bullet hits the enemy: it spawns the destroy particles at the
 * enemy's position, plays the death sound and destroys the Enemy object half a second later.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    [SerializeField]
    public GameObject Enemy;

    [SerializeField]
    public GameObject DestroyPartical;

    [SerializeField]
    public GameObject EnemyBulletSpawnPoint;

    [SerializeField]
    public GameObject AttackPartical;

    /// <summary>
    /// Static, so every instance shares one flag; each new enemy's Start clears it and any bullet
    /// hit sets it.
    /// </summary>
    public static bool ISEnemyDestroyed;

    [SerializeField]
    private AudioSource enemyDeathSound;

    // Start is called before the first frame update
    private void Start()
    {
        ISEnemyDestroyed = false;
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Bullet") {
            Instantiate(DestroyPartical, Enemy.transform.position, Quaternion.identity);
            ISEnemyDestroyed = true;
            enemyDeathSound.Play();
            Destroy(Enemy, 0.5f);
        }
    }
}
