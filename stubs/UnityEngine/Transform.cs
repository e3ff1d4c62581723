// Stand-in for the Unity engine (UnityEngine): Transform, a position and rotation in a hierarchy
// (no scale).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// World position and rotation are recomputed through the parent chain on each read and
    /// converted into parent space on each write.
    /// </summary>
    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                SetParent(value, Vector3.zero, Quaternion.identity);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal void SetParent(Transform value, Vector3 local, Quaternion localRot)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            localPosition = local;
            localRotation = localRot;
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(x, y, z);
            else rotation = Quaternion.Euler(x, y, z) * rotation;
        }

        /// <summary>
        /// Only direct children match by name; Unity also accepts a path.
        /// </summary>
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
    }
}
