// The stand-in's particle collisions, as Unity's particle system with collision messages would
// report them: once a frame, a playing particle system whose object has a script with
// OnParticleCollision sends its particles straight ahead (along its forward axis seen in the plane,
// or its right when that points away from the plane); the first enabled 2D collider they meet, not
// counting those it stands in, is reported to both: OnParticleCollision(the other object).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class ParticleCollisions
    {
        const float step = 0.25f, reach = 50f;

        internal static void Step()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                ParticleSystem particles = go.GetComponent<ParticleSystem>();
                if (particles == null || !particles.isPlaying || !go.activeInHierarchy || !Listens(go)) continue;
                GameObject hit = Ahead(go.transform);
                if (hit == null) continue;
                Engine.Message(go, "OnParticleCollision", hit);
                Engine.Message(hit, "OnParticleCollision", go);
            }
        }

        static bool Listens(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour && c.GetType().GetMethod("OnParticleCollision", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) return true;
            }
            return false;
        }

        static GameObject Ahead(Transform from)
        {
            Vector3 forward = from.rotation * Vector3.forward;
            if (forward.x * forward.x + forward.y * forward.y < 0.01f) forward = from.right;
            float length = Mathf.Sqrt(forward.x * forward.x + forward.y * forward.y);
            Vector2 direction = new Vector2(forward.x / length, forward.y / length);
            Vector3 origin = from.position;
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D collider && collider.enabled && !collider.Holds(new Vector3(origin.x, origin.y, go.transform.position.z))) colliders.Add(collider);
                }
            }
            for (float d = 0; d <= reach; d += step)
            {
                Vector2 point = new Vector2(origin.x, origin.y) + direction * d;
                foreach (Collider2D collider in colliders)
                {
                    if (collider.Holds(new Vector3(point.x, point.y, collider.transform.position.z))) return collider.gameObject;
                }
            }
            return null;
        }
    }
}
