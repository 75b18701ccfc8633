// Stand-in for Unity's Transform: position, rotation and scale relative to the parent, the world
// values composed through the parents with real vector and quaternion math, and the children.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parent_transform;
        readonly List<Transform> children = new List<Transform>();
        internal Vector3 local_position;
        internal Quaternion local_rotation = Quaternion.identity;
        internal Vector3 local_scale = Vector3.one;

        public Vector3 localPosition
        {
            get { return local_position; }
            set { local_position = value; }
        }

        public Quaternion localRotation
        {
            get { return local_rotation; }
            set { local_rotation = value; }
        }

        public Vector3 localScale
        {
            get { return local_scale; }
            set { local_scale = value; }
        }

        public Vector3 position
        {
            get { return parent_transform == null ? local_position : parent_transform.TransformPoint(local_position); }
            set { local_position = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent_transform == null ? local_rotation : parent_transform.rotation * local_rotation; }
            set
            {
                // Unity normalizes what it is given; a zero quaternion comes out as no rotation.
                if (value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0) value = Quaternion.identity;
                local_rotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parent_transform == null ? local_scale : Vector3.Scale(parent_transform.lossyScale, local_scale); }
        }

        public Transform parent
        {
            get { return parent_transform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// Moves by a distance given in the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        /// <summary>
        /// Turns the object's forward (z) axis toward the target, its up as near world up as can be.
        /// </summary>
        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.sqrMagnitude == 0) return;
            forward.Normalize();
            float yaw = Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
            float pitch = -Mathf.Atan2(forward.y, Mathf.Sqrt(forward.x * forward.x + forward.z * forward.z)) * Mathf.Rad2Deg;
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Finds a child by name, or a descendant by a path of names separated by '/'.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world_position = position, world_scale = lossyScale;
            Quaternion world_rotation = rotation;
            parent_transform?.children.Remove(this);
            parent_transform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world_position;
                rotation = world_rotation;
                Vector3 parent_scale = parent == null ? Vector3.one : parent.lossyScale;
                local_scale = new Vector3(world_scale.x / parent_scale.x, world_scale.y / parent_scale.y, world_scale.z / parent_scale.z);
            }
            Engine.ActiveChanged(gameObject, was);
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 in_parent = local_rotation * Vector3.Scale(local_scale, point) + local_position;
            return parent_transform == null ? in_parent : parent_transform.TransformPoint(in_parent);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 in_parent = parent_transform == null ? point : parent_transform.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(local_rotation) * (in_parent - local_position);
            return new Vector3(p.x / local_scale.x, p.y / local_scale.y, p.z / local_scale.z);
        }

        /// <summary>
        /// Hands this transform's place in the hierarchy and its values to another.
        /// </summary>
        internal void Become(Transform other)
        {
            other.game_object = game_object;
            other.parent_transform = parent_transform;
            other.children.AddRange(children);
            foreach (Transform child in children) child.parent_transform = other;
            children.Clear();
            if (parent_transform != null) parent_transform.children[parent_transform.children.IndexOf(this)] = other;
            other.local_position = local_position;
            other.local_rotation = local_rotation;
            other.local_scale = local_scale;
            parent_transform = null;
            destroyed = true;
        }

        internal void Detach()
        {
            parent_transform?.children.Remove(this);
            parent_transform = null;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        /// <summary>
        /// Set: turns the object about z so that its x axis points along the vector (as the game's
        /// objects lie in the xy plane).
        /// </summary>
        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        }

        /// <summary>
        /// The object's green axis in world space.
        /// </summary>
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        /// <summary>
        /// Turns the object by the Euler angles about its own axes.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            local_rotation = local_rotation * Quaternion.Euler(eulers);
        }

        /// <summary>
        /// Moves the object to the front of its parent's children (drawn first, under the others).
        /// </summary>
        public void SetAsFirstSibling()
        {
            if (parent_transform == null) return;
            parent_transform.children.Remove(this);
            parent_transform.children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            if (parent_transform == null) return;
            parent_transform.children.Remove(this);
            parent_transform.children.Add(this);
        }

        /// <summary>
        /// Turns by Euler angles about the object's own axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }
}
