/*
 * Flies a hero's projectile to its target along an arced DOTween path. Hitting an object tagged
 * Enemy deals that hero's damage and spawns an impact effect. If the projectile hits nothing, it
 * is destroyed when the path ends.
 */
using UnityEngine;
using DG.Tweening;

public class Projectile : MonoBehaviour
{
    public int TypeOfProjectile;
    public Transform Attack;
    public Transform target;

    public GameObject Effect_Destroy;

    private Vector3 center;

    void Start()
    {
        // The distance ignores z, and it sets the flight time at 4 units per second: a distance of
        // 2 takes 0.5 s.
        float distance = Vector2.Distance(transform.position, target.position);
        center = (transform.position + target.position) / 2;

        Vector3[] pathway = new Vector3[5];
        pathway[0] = transform.position;

        // The five points form an arc. The start and target are fixed, the quarter and
        // three-quarter points are raised by 0.5, and the midpoint is raised by 0.65.
        pathway[2] = center + new Vector3(0, 0.65f, 0);

        pathway[1] = (transform.position + center) / 2 + new Vector3(0, 0.5f, 0);
        pathway[3] = (target.position + center) / 2 + new Vector3(0, 0.5f, 0);
        pathway[4] = target.position;

        // The timed Destroy on the next line ends at the same moment as the path, so the
        // projectile is removed even if OnComplete never runs.
        transform.DOPath(pathway, distance / 4f, PathType.CatmullRom, PathMode.TopDown2D, 10, null).SetLookAt(0.01f).SetEase(Ease.OutQuad, 3.0f).OnComplete(OnComplete);
        Destroy(gameObject, distance / 4f);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            if (gameObject.GetComponent<BoxCollider2D>() != null)
            {
                // The collider is disabled before anything else, so later overlaps with other
                // enemies cannot hit again before the destroy happens.
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
            transform.DOKill();
            // The multiplier adds the percent, the army-rank bonus and half a point for each item.
            // For example, damage 100, percent 1.0, rank bonus 0.2 and 2 items give 100 × (1.0 +
            // 0.2 + 100 / 100) = 220.
            coll.gameObject.GetComponent<Enemy>().EnemyHit(2, HeroProperties.HeroDamage[TypeOfProjectile] * (HeroProperties.HeroDamagePercent[TypeOfProjectile] + HeroProperties.HeroArmyRankDamage[TypeOfProjectile] + (HeroProperties.HeroItem[TypeOfProjectile] * 50) / 100.0f));
            GameObject Effect_Destroy_Clone = Instantiate(Effect_Destroy, gameObject.transform.position, Quaternion.identity) as GameObject;
            Destroy(Effect_Destroy_Clone, Effect_Destroy_Clone.GetComponent<ParticleSystem>().duration);

            // Types 7, 8, 9 and 15 stay for 0.75 s after the hit, while every other type is
            // removed at once.
            if (TypeOfProjectile == 7 || TypeOfProjectile == 8 || TypeOfProjectile == 9 || TypeOfProjectile == 15)
            {
                Destroy(gameObject, 0.75f);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    void OnComplete()
    {
        Destroy(gameObject);
    }

    private Vector2 GetForceFrom(Vector3 fromPos, Vector3 toPos)
    {
        return (new Vector2(toPos.x, toPos.y) - new Vector2(fromPos.x, fromPos.y)) * 155.0f;
    }
}
