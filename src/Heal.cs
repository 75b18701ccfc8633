/*
 * Heal pickup that lasts 4 seconds and clears ShuttleGameManager's HealSpawned flag when it
 * expires or is tapped. An EasyTouch simple tap whose picked object is this pickup heals the
 * "Shuttle"-tagged ShuttleController and destroys the pickup. The tap handler is attached only
 * while the pickup is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Heal : MonoBehaviour
{

    float timer;

    Animator animator;

    // Use this for initialization
    void Start()
    {
        timer = 0;
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 4)
        {
            Destroy(gameObject);
            ShuttleGameManager.Instance.HealSpawned = false;
        }
    }

    void OnEnable()
    {
        EasyTouch.On_SimpleTap += HealTheShuttle;
    }
    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= HealTheShuttle;
    }

    void HealTheShuttle(Gesture gesture)
    {
        // This needs an object tagged "Shuttle" with a ShuttleController. The lookup runs on every
        // tap, before the picked-object check.
        ShuttleController shuttle = GameObject.FindGameObjectWithTag("Shuttle").GetComponent<ShuttleController>();
        if (gesture.pickedObject == this.gameObject)
        {
            ShuttleGameManager.Instance.HealSpawned = false;
            shuttle.Heal();
            Destroy(this.gameObject);
        }
    }
}
