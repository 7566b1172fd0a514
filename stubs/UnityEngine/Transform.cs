// Stand-in for Unity's Transform and RectTransform (UnityEngine): written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale in a parent/children tree. World values are
    /// parent position + parent rotation * (parent scale * local position).
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localEulerAngles;
        private Vector3 _localScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set
            {
                _localRotation = value;
                _localEulerAngles = value.eulerAngles;
            }
        }

        public Vector3 localEulerAngles
        {
            get { return _localEulerAngles; }
            set
            {
                _localEulerAngles = new Vector3(NormalizeAngle(value.x), NormalizeAngle(value.y), NormalizeAngle(value.z));
                _localRotation = Quaternion.Euler(value);
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return _parent == null ? _localEulerAngles : rotation.eulerAngles; }
            set
            {
                if (_parent == null)
                {
                    localEulerAngles = value;
                }
                else
                {
                    rotation = Quaternion.Euler(value);
                }
            }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            return DivideSafe(local, lossyScale);
        }

        public void Translate(Vector3 translation)
        {
            // Moves along world axes; Unity's Translate without a Space argument moves along the
            // transform's own axes (Space.Self), so the two differ once the transform is rotated.
            position = position + translation;
        }

        public void Rotate(Vector3 eulers)
        {
            // Adds the angles to the stored Euler angles, whereas Unity composes a rotation in
            // local space (rotation times Quaternion.Euler of the angles); results differ when
            // more than one axis turns.
            localEulerAngles = _localEulerAngles + eulers;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        private static Vector3 DivideSafe(Vector3 v, Vector3 by)
        {
            return new Vector3(by.x == 0f ? 0f : v.x / by.x, by.y == 0f ? 0f : v.y / by.y, by.z == 0f ? 0f : v.z / by.z);
        }

        private static float NormalizeAngle(float angle)
        {
            angle %= 360f;
            if (angle < 0f)
            {
                angle += 360f;
            }
            return angle;
        }

        /// <summary>Same as SetParent(value, true).</summary>
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t._parent != null)
                {
                    t = t._parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) || p._destroyed)
            {
                p = null;
            }
            if (p == _parent && p != null)
            {
                return;
            }
            for (Transform t = p; t != null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make a transform a child of itself or of its own child: " + name);
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            AttachTo(p);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                _localScale = p == null ? worldScale : DivideSafe(worldScale, p.lossyScale);
            }
            EngineObjects.RefreshTree(gameObject);
        }

        // Moves this transform under p (or to the top) without touching local values or the lifecycle.
        internal void AttachTo(Transform p)
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = p;
            if (p != null)
            {
                p._children.Add(this);
            }
        }

        internal void CopyLocalFrom(Transform other)
        {
            _localPosition = other._localPosition;
            _localRotation = other._localRotation;
            _localEulerAngles = other._localEulerAngles;
            _localScale = other._localScale;
        }

        /// <summary>Finds a child by name, or a descendant by a path "a/b/c"; inactive ones too.</summary>
        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            Transform current = this;
            string[] parts = n.Split('/');
            foreach (string part in parts)
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current._children)
                {
                    if (!child._destroyed && child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public int GetSiblingIndex()
        {
            return _parent == null ? 0 : _parent._children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // Roots have no sibling list here: GetSiblingIndex gives 0 for them and
            // SetSiblingIndex does nothing, whereas Unity also orders root objects within the
            // scene.
            if (_parent == null)
            {
                return;
            }
            List<Transform> siblings = _parent._children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t._parent)
            {
                if (ReferenceEquals(t, p))
                {
                    return true;
                }
            }
            return false;
        }

        public void DetachChildren()
        {
            foreach (Transform child in _children.ToArray())
            {
                child.SetParent(null, true);
            }
        }

        /// <summary>Enumerates the children (by index, like Unity, so the list may change meanwhile).</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < _children.Count; i++)
            {
                yield return _children[i];
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField]
        private Vector2 _sizeDelta;
        [SerializeField]
        private Vector2 _anchoredPosition;

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        public Vector2 anchoredPosition
        {
            // Kept apart from localPosition in this stub; in Unity setting anchoredPosition moves
            // the transform.
            get { return _anchoredPosition; }
            set { _anchoredPosition = value; }
        }

        public Rect rect
        {
            // Assumes a centred pivot and takes sizeDelta as the full size; Unity derives rect
            // from pivot, anchors and sizeDelta, so the two agree only when the anchors coincide
            // and the pivot is (0.5, 0.5).
            get { return new Rect(-_sizeDelta.x / 2f, -_sizeDelta.y / 2f, _sizeDelta.x, _sizeDelta.y); }
        }
    }
}
