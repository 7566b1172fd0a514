// Stand-in for Unity's renderers, materials, textures, colliders and camera (UnityEngine): data only, written from the project's callers.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool _enabled = true;
        [SerializeField]
        private Material _sharedMaterial;
        [SerializeField]
        private int _sortingOrder;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool isVisible
        {
            // Counts as visible whenever it is enabled and its object is active, unlike Unity,
            // which asks whether any camera sees it.
            get { return _enabled && gameObject.activeInHierarchy; }
        }

        public Material sharedMaterial
        {
            get { return _sharedMaterial; }
            set { _sharedMaterial = value; }
        }

        /// <summary>Like Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (_sharedMaterial == null)
                {
                    _sharedMaterial = new Material();
                }
                else if (!_sharedMaterial.IsInstance)
                {
                    // The copy keeps the source's name, while Unity adds " (Instance)" to the
                    // copied material's name.
                    _sharedMaterial = new Material(_sharedMaterial);
                }
                return _sharedMaterial;
            }
            set { _sharedMaterial = value; }
        }

        public int sortingOrder
        {
            get { return _sortingOrder; }
            set { _sortingOrder = value; }
        }

        public Bounds bounds
        {
            // A box of zero size at the transform's position, unlike Unity, which encloses the
            // drawn mesh or sprite in world space.
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        [SerializeField]
        private float _time = 5f;

        public float time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// Does nothing, unlike Unity, which removes the trail's points.
        /// </summary>
        public void Clear()
        {
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Color _color = Color.white;
        [SerializeField]
        private Sprite _sprite;
        [SerializeField]
        private Vector2 _size;

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public Vector2 size
        {
            get { return _size; }
            set { _size = value; }
        }
    }

    public class Sprite : Object
    {
        [SerializeField]
        private Bounds _bounds;

        public Bounds bounds
        {
            get { return _bounds; }
            set { _bounds = value; }
        }
    }

    public class Material : Object
    {
        [SerializeField]
        private Vector2 _mainTextureOffset;
        [SerializeField]
        private Vector2 _mainTextureScale = Vector2.one;
        [SerializeField]
        private Color _color = Color.white;
        [SerializeField]
        private Texture _mainTexture;
        internal bool IsInstance;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            _mainTextureOffset = source._mainTextureOffset;
            _mainTextureScale = source._mainTextureScale;
            _color = source._color;
            _mainTexture = source._mainTexture;
            IsInstance = true;
        }

        public Vector2 mainTextureOffset
        {
            get { return _mainTextureOffset; }
            set { _mainTextureOffset = value; }
        }

        public Vector2 mainTextureScale
        {
            get { return _mainTextureScale; }
            set { _mainTextureScale = value; }
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Texture mainTexture
        {
            get { return _mainTexture; }
            set { _mainTexture = value; }
        }
    }

    public class Texture : Object
    {
        [SerializeField]
        private int _width;
        [SerializeField]
        private int _height;

        public int width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int height
        {
            get { return _height; }
            set { _height = value; }
        }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Collider : Component
    {
        [SerializeField]
        private bool _enabled = true;
        [SerializeField]
        private bool _isTrigger;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool isTrigger
        {
            get { return _isTrigger; }
            set { _isTrigger = value; }
        }
    }

    public sealed class BoxCollider : Collider
    {
        [SerializeField]
        private Vector3 _size = Vector3.one;
        [SerializeField]
        private Vector3 _center;

        public Vector3 size
        {
            get { return _size; }
            set { _size = value; }
        }

        public Vector3 center
        {
            get { return _center; }
            set { _center = value; }
        }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField]
        private bool _isTrigger;

        public bool isTrigger
        {
            get { return _isTrigger; }
            set { _isTrigger = value; }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField]
        private Vector2 _size = Vector2.one;

        public Vector2 size
        {
            get { return _size; }
            set { _size = value; }
        }
    }

    /// <summary>A camera; the screen and the world share coordinates (x, y) here.</summary>
    public sealed class Camera : Behaviour
    {
        [SerializeField]
        private float _orthographicSize = 5f;
        [SerializeField]
        private bool _orthographic = true;

        /// <summary>The first live camera on an object tagged or named "MainCamera", or null.</summary>
        public static Camera main
        {
            // An object merely named "MainCamera" also matches here, while Unity goes by the
            // "MainCamera" tag alone.
            get
            {
                foreach (Object o in EngineObjects.FindObjectsOfType(typeof(Camera)))
                {
                    Camera camera = (Camera)o;
                    if (camera.enabled && (camera.gameObject.tag == "MainCamera" || camera.gameObject.name == "MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public float orthographicSize
        {
            get { return _orthographicSize; }
            set { _orthographicSize = value; }
        }

        public bool orthographic
        {
            get { return _orthographic; }
            set { _orthographic = value; }
        }

        /// <summary>
        /// Gives the point back as it is, unlike Unity, which maps pixel coordinates through the
        /// camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        /// <summary>
        /// Gives the point back as it is, unlike Unity, which projects world coordinates to pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }
}
