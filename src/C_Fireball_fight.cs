using UnityEngine;

/// <summary>
/// The iron hero's fireball: once sent, it flies right toward the boss until the boss takes it
/// (Destroy) and it goes back to the pool.
/// </summary>
public class C_Fireball_fight : MonoBehaviour
{
    public float speed = 12f;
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
