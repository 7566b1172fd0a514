// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        // Lifecycle state, kept by EngineObjects.
        internal bool _awoken;
        internal bool _enabledState;
        internal bool _started;
        internal bool _beingDestroyed;

        public Component()
        {
            _gameObject = EngineObjects.ConstructingOwner;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject == null ? null : _gameObject._transform; }
        }

        internal override string GetObjectName()
        {
            return _gameObject == null ? base.GetObjectName() : _gameObject.name;
        }

        internal override void SetObjectName(string value)
        {
            if (_gameObject == null)
            {
                base.SetObjectName(value);
            }
            else
            {
                _gameObject.name = value;
            }
        }

        internal virtual bool EnabledFlag
        {
            get { return true; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return _gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return _gameObject.GetComponentInChildren(type, false);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName)
        {
            _gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            _gameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            _gameObject.SendMessage(methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            _gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        /// <summary>Turning it off calls OnDisable, turning it on calls OnEnable (when the object is active).</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                EngineObjects.RefreshComponent(this);
            }
        }

        internal void SetEnabledSilently(bool value)
        {
            _enabled = value;
        }

        internal override bool EnabledFlag
        {
            get { return _enabled; }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> _coroutines;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Runs the routine's first step now, the rest from the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineCoroutines.Start(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineCoroutines.Stop(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            EngineCoroutines.Stop(this, routine);
        }

        public void StopAllCoroutines()
        {
            EngineCoroutines.StopAll(this);
        }
    }
}
