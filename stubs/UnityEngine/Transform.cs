// Stand-in for Unity's Transform and RectTransform: the parent/child tree and real position,
// rotation and scale maths (world values are composed from the local ones through the parents).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        bool parentSet;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = new Vector3(1f, 1f, 1f);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Transform parent
        {
            get
            {
                // A placeholder's unknown parent is a blank one, made the first time it is asked for.
                if (parentTransform == null && !parentSet && owner.blank)
                    SetParent(Engine.CreateObject("parent", true).transform);
                return parentTransform;
            }
            set { SetParent(value); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            while (owner.blank && index >= children.Count)
                Engine.CreateObject("child" + children.Count, true).transform.SetParent(this);
            // On an object that is not blank, an index out of range throws the list's
            // ArgumentOutOfRangeException, unlike Unity, which throws a UnityException for a child
            // out of bounds.
            return children[index];
        }

        // Keeps the world position, rotation and scale, as Unity does.
        public void SetParent(Transform parent)
        {
            parentSet = true;
            if (ReferenceEquals(parent, parentTransform)) return;
            bool wasActive = owner.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null) parent.children.Add(this);
            position = pos;
            rotation = rot;
            localScl = parent == null ? scale : Divide(scale, parent.lossyScale);
            if (wasActive != owner.activeInHierarchy) Engine.ActiveChanged(owner, !wasActive);
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Rotate(float xAngle, float yAngle, float zAngle) { localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle); }

        public void LookAt(Transform target)
        {
            Vector3 forward = target.position - position;
            if (forward.magnitude > 1e-6f) rotation = Quaternion.LookRotation(forward, Vector3.up);
        }

        internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }

    // The anchors sit on the parent's pivot, so the anchored position is the local x and y.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
