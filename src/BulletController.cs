/*
 * Moves a projectile along its local right axis each frame and destroys it on any collision or
 * when no camera sees it. On hitting an Enemy-tagged object it first plays a scream, marks the
 * enemy as stuck and deals damage at the first contact point.
 */
using UnityEngine;

public class BulletController : BaseBehaviour
{
    public float moveSpeed;
    public int damage;
    public GameObject zBlood;
    public GameObject cBlood;

    void Update()
    {
        transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
    }

    private void OnCollisionEnter(Collision col)
    {

        ContactPoint contact = col.contacts[0];
        if (col.gameObject.CompareTag("Enemy"))
        {
            EnemyController e = col.gameObject.GetComponent<EnemyController>();     

            AudioManager.instance.ZombieScreamsSound();

            e.KnifeStuck();
            e.ReduceHealth(damage, contact.point);

        }
        Destroy(gameObject);
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
