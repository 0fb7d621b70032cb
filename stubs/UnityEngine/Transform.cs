// Plain stand-in for the Unity engine's Transform: a place in a hierarchy with local position,
// rotation and scale. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            // Only the world position is restored after reparenting here; Unity's parent setter
            // also keeps the world rotation and scale by adjusting the local ones.
            set
            {
                Vector3 world = position;
                SetParent(value);
                position = world;
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform root => parentTransform is null ? this : parentTransform.root;
        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        /// <summary>
        /// Write-only in this stub, storing the rotation directly; Unity's localEulerAngles can
        /// also be read.
        /// </summary>
        public Vector3 localEulerAngles { set => localRot = Quaternion.Euler(value); }
        internal Quaternion rotation => parentTransform is null ? localRot : parentTransform.rotation * localRot;
        internal Vector3 lossyScale => parentTransform is null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

        public Vector3 position
        {
            get => parentTransform is null ? localPos
                : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos);
            set
            {
                if (parentTransform is null) { localPos = value; return; }
                Quaternion r = parentTransform.rotation;
                Vector3 local = new Quaternion(-r.x, -r.y, -r.z, r.w) * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPos = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
            }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>Moves in the object's own space: the translation is turned by its rotation.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }
}
