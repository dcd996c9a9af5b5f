// Stand-in for the Unity engine: Transform (world and local position, parent and children in sibling order, scale, rotation)
// and RectTransform (anchors).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        private Vector3 _localPosition;
        private Vector3 _localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        /// <summary>
        /// Rotation is not composed with the parent, so rotation and localRotation are the same
        /// value here, unlike in Unity. The eulerAngles property is stored apart and does not
        /// follow rotation.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 eulerAngles { get; set; }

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

        public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        public Vector3 position
        {
            // World position applies only the parents' positions and scales, never their
            // rotations, unlike Unity.
            get { return _parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
            set
            {
                if (_parent == null)
                {
                    _localPosition = value;
                    return;
                }
                Vector3 scale = _parent.lossyScale;
                Vector3 d = value - _parent.position;
                _localPosition = new Vector3(Div(d.x, scale.x), Div(d.y, scale.y), Div(d.z, scale.z));
            }
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
            if (!wasActive && gameObject.activeInHierarchy) gameObject.Activate();
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Moves this transform first among its parent's children (drawn first, under its siblings).</summary>
        public void SetAsFirstSibling() { MoveSibling(0); }

        /// <summary>Moves this transform last among its parent's children (drawn last, over its siblings).</summary>
        public void SetAsLastSibling() { MoveSibling(_parent == null ? 0 : _parent.children.Count - 1); }

        private void MoveSibling(int index)
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(index, this);
        }

        /// <summary>
        /// Matches only the names of direct children and takes no slash-separated path, unlike
        /// Unity's Find.
        /// </summary>
        public Transform Find(string name)
        {
            foreach (Transform child in children)
            {
                if (child.gameObject.name == name) return child;
            }
            return null;
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void Translate(Vector3 translation) { position += translation; }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchorMin { get; set; } = new Vector2(.5f, .5f);
        public Vector2 anchorMax { get; set; } = new Vector2(.5f, .5f);
    }
}
