/*
 * Raises the parent LiquidVolume's level by 0.01 on each particle collision until it reaches 1,
 * and moves this object's rigidbody to just below the liquid surface after each hit. Once the
 * volume is full, each hit gives the object a random rotation of up to ±15 degrees per axis.
 */
using UnityEngine;
using LiquidVolumeFX;

public class LiquidUpPouring : MonoBehaviour {
    private LiquidVolume Lv;
    private Rigidbody rb;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Lv = transform.parent.GetComponent<LiquidVolume>();
        UpdateColliderPos();
    }

    void OnParticleCollision(GameObject other)
    {
        if (Lv.level < 1)
        {

            Lv.level += 0.01f;
        }
        UpdateColliderPos();

    }

    void UpdateColliderPos()
    {
        // Subtracting localScale.y keeps the body under the surface; for example, a surface at 2.0
        // with scale 0.5 puts it at 1.5.
        Vector3 myPos = new Vector3(transform.position.x, Lv.liquidSurfaceYPosition - transform.localScale.y, transform.position.z);

        rb.position = myPos;
        if (Lv.level >= 1)
        {
            transform.localRotation = Quaternion.Euler(Random.value * 30 - 15, Random.value * 30 - 15, Random.value * 30 - 15);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

}
