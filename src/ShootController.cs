/*
 * Runs a turn-based shootout between the player and an Enemy object. While aiming, this object's
 * Animator runs and a LineRenderer and target light show the aim. Attack hides these and fires a
 * bullet after the player's attack animation. If EnemyController.ISEnemyDestroyed is still false,
 * the enemy fires back and costs one life, then aiming resumes through attackAgainByPlayer. If the
 * enemy was destroyed, control passes to GameManager.ResetNormalGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootController : MonoBehaviour
{

    [SerializeField]
    private float RotateSpeed, attackSpeed;

    private bool IsRotate = true;

    [SerializeField]
    private GameObject bulletPrefab, bulletSpawnPoint, Player, TargetLight;

    [SerializeField]
    private ParticleSystem shootPartical;
 
    [SerializeField]
    private AudioSource shootGunAudio, playerScreamSound;

    [SerializeField]
    private GameManager gameManager;


    public GameObject Enemy;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The aiming animation runs only while IsRotate is true, so it halts during a shot and
        // resumes when aiming is restored.
        if (IsRotate)
        {
            gameObject.GetComponent<Animator>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
    }

    public void Attack()
    {
        transform.gameObject.GetComponent<LineRenderer>().enabled = false;
        TargetLight.SetActive(false);
        IsRotate = false;
        StartCoroutine(Fire());
        // Hiding the shoot button blocks a second Attack while this sequence runs.
        gameManager.btnShoot.SetActive(false);
    }

    /// <summary>
    /// Timeline: attack trigger, 0.5 s, bullet spawned moving forward at attackSpeed, 0.5 s, enemy
    /// check, 1 s, then counterattack or reset, about 2 s in all.
    /// </summary>
    IEnumerator Fire()
    {
        Player.GetComponent<Animator>().SetTrigger("Melee Right Attack 01");
        yield return new WaitForSeconds(0.5f);
        GameObject bPrefab = Instantiate(bulletPrefab, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation);
        bPrefab.GetComponent<Rigidbody>().velocity = bulletSpawnPoint.transform.forward * attackSpeed;
        shootPartical.Play();
        shootGunAudio.Play();

        yield return new WaitForSeconds(0.5f);
        // Read after the bullet has had half a second to fly, so a hit can set the flag first.
        if (!EnemyController.ISEnemyDestroyed)
        {
            yield return new WaitForSeconds(1.0f);
            StartCoroutine(AttackbyEnemy());
        }
        else
        {
            yield return new WaitForSeconds(1.0f);
            gameManager.ResetNormalGame();
        }
    }

    IEnumerator AttackbyEnemy()
    {
        // The EnemyController is read from the Enemy's first child, whose spawn point and particle
        // the counterattack uses.
        var enemyController = Enemy.transform.GetChild(0).gameObject.GetComponent<EnemyController>();
        Enemy.GetComponent<Animator>().SetTrigger("Melee Right Attack 01");
        yield return new WaitForSeconds(0.5f);
        GameObject bulletPrefabnew = Instantiate(bulletPrefab, enemyController.EnemyBulletSpawnPoint.transform.position, enemyController.EnemyBulletSpawnPoint.transform.rotation);
        bulletPrefabnew.GetComponent<Rigidbody>().velocity = enemyController.EnemyBulletSpawnPoint.transform.forward * attackSpeed;
        Instantiate(enemyController.AttackPartical, Player.transform.position, Quaternion.identity);
        shootGunAudio.Play();

        // Damage is applied right away, not when the enemy's bullet arrives.
        GameManager.PlayerLife--;
        gameManager.UpdatePlayerLife();
        playerScreamSound.Play();
        Player.GetComponent<Animator>().SetTrigger("Take Damage");

        yield return new WaitForSeconds(0.2f);
        attackAgainByPlayer();

    }

    /// <summary>
    /// Undoes each step Attack took, restoring the aim line, light, rotation and shoot button.
    /// </summary>
    public void attackAgainByPlayer()
    {
        transform.gameObject.GetComponent<LineRenderer>().enabled = true;
        TargetLight.SetActive(true);
        IsRotate = true;
        gameManager.btnShoot.SetActive(true);
        gameObject.GetComponent<Animator>().enabled = true;
    }
}
