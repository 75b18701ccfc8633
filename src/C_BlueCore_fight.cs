using UnityEngine;

/// <summary>
/// The spider hero's blue core: once sent, it flies right toward the boss until the boss takes it
/// (Destroy) and it goes back to the pool.
/// </summary>
public class C_BlueCore_fight : MonoBehaviour
{
    public float speed = 10f;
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
