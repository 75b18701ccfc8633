using UnityEngine;

/// <summary>
/// A hero's shot in a duel: once sent, it flies right toward the boss until the boss takes it
/// (Destroy) and it goes back to the pool.
/// </summary>
public abstract class AHeroShot_fight : MonoBehaviour
{
    public float speed;
    bool moving;

    public void Move()
    {
        moving = true;
    }

    void Update()
    {
        if (moving)
        {
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }
    }

    public void Destroy()
    {
        moving = false;
        gameObject.GetComponent<PoolObject>().ReturnToPool();
    }
}
