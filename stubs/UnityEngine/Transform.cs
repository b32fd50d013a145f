// A plain stand-in for the Unity engine: transforms with parents; children follow their parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal void CopyTo(Transform t)
        {
            t.localPosition = localPosition;
            t.localRotation = localRotation;
            t.localScale = localScale;
            if (this is RectTransform from && t is RectTransform to) {
                to.sizeDelta = from.sizeDelta;
            }
        }

        /// <summary>Setting it links the transform without moving anything (as cloning needs).</summary>
        public Transform parent {
            get { return parentTransform; }
            // Internal here and keeps local values; Unity's setter is public and keeps the world
            // position.
            internal set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Private here; Unity's lossyScale is public.
        /// </summary>
        Vector3 lossyScale {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position {
            get {
                if (parentTransform == null) {
                    return localPosition;
                }
                return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set {
                if (parentTransform == null) {
                    localPosition = value;
                } else {
                    Vector3 s = parentTransform.lossyScale;
                    Vector3 p = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                    localPosition = new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
                }
            }
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Quaternion rotation {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        /// <summary>Keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parent = p;
            position = pos;
            rotation = rot;
            Vector3 s = p == null ? new Vector3(1, 1, 1) : p.lossyScale;
            localScale = new Vector3(Div(scale.x, s.x), Div(scale.y, s.y), Div(scale.z, s.z));
        }

        /// <summary>The direct child of that name, active or not; null when none.</summary>
        public Transform FindChild(string name)
        {
            // Unity's FindChild also takes a path with '/' separators.
            foreach (Transform c in children) {
                if (c.gameObject.name == name) {
                    return c;
                }
            }
            return null;
        }

        public void Translate(Vector3 v) { position += rotation * v; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.sqrMagnitude > 1e-12f) {
                rotation = Quaternion.LookRotation(d, Vector3.up);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }
}
