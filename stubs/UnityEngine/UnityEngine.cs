// A plain stand-in for the Unity engine: only the members that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Adds fresh components of the same types and copies no field values. Unity instead clones
        /// the object with its components' serialized values and its children; the "(Clone)" suffix
        /// matches Unity.
        /// </summary>
        public static Object Instantiate(Object _original)
        {
            GameObject _source = (GameObject)_original;
            GameObject _copy = new GameObject(_source.name + "(Clone)");
            foreach (Component _component in _source.mComponents)
                if (!(_component is Transform))
                    _copy.AddComponent(_component.GetType());
            return _copy;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which keeps the object alive when a new scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object _target)
        {
        }

        public static Object FindObjectOfType(Type _type)
        {
            foreach (GameObject _gameObject in GameObject.mScene)
                foreach (Component _component in _gameObject.mComponents)
                    if (_type.IsInstanceOfType(_component))
                        return _component;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its end at once; a yielded WWW has already finished downloading.
        public void StartCoroutine(IEnumerator _routine)
        {
            while (_routine.MoveNext())
            {
            }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> mScene = new List<GameObject>();
        internal List<Component> mComponents = new List<Component>();
        private bool mActive = true;

        public GameObject(string _name) : this(_name, true)
        {
        }

        private GameObject(string _name, bool _inScene)
        {
            name = _name;
            AddComponent(typeof(Transform));
            if (_inScene)
                mScene.Add(this);
        }

        public Transform transform { get { return GetComponent<Transform>(); } }

        public bool activeSelf { get { return mActive; } }

        /// <summary>
        /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool _value)
        {
            mActive = _value;
        }

        public static GameObject Find(string _name)
        {
            // Ignores the active flag, unlike Unity, whose GameObject.Find returns only active
            // objects.
            return mScene.Find(_gameObject => _gameObject.name == _name);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type _type)
        {
            Component _component = (Component)Activator.CreateInstance(_type);
            _component.gameObject = this;
            mComponents.Add(_component);
            Call(_component, "Awake");
            return _component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component _component in mComponents)
                if (_component is T)
                    return _component as T;
            return null;
        }

        // There is no hierarchy here, so the children are the object itself.
        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>();
        }

        public void SendMessage(string _methodName)
        {
            // When no component has the method, nothing happens. Unity's SendMessage instead logs
            // an error by default.
            foreach (Component _component in mComponents.ToArray())
                Call(_component, _methodName);
        }

        private static void Call(Component _component, string _methodName)
        {
            MethodInfo _method = _component.GetType().GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (_method != null)
                _method.Invoke(_component, null);
        }

        internal static GameObject LoadPrefab(string _name, string[] _componentNames)
        {
            GameObject _prefab = new GameObject(_name, false);
            foreach (string _componentName in _componentNames)
                foreach (Assembly _assembly in AppDomain.CurrentDomain.GetAssemblies())
                    if (_assembly.GetType(_componentName.Trim()) is Type _type)
                        _prefab.AddComponent(_type);
            return _prefab;
        }
    }

    public class Animator : Behaviour
    {
        public List<string> mTriggers = new List<string>();

        public void SetTrigger(string _name)
        {
            mTriggers.Add(_name);
        }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public string sortingLayerName;
        public Material material = new Material();
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public override string ToString()
        {
            return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")";
        }
    }

    public static class Time
    {
        public static float time;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> mValues = new Dictionary<string, string>();

        public static void SetString(string _key, string _value)
        {
            mValues[_key] = _value;
        }

        public static string GetString(string _key)
        {
            string _value;
            return mValues.TryGetValue(_key, out _value) ? _value : "";
        }

        public static void DeleteAll()
        {
            mValues.Clear();
        }
    }

    public static class Resources
    {
        public static Object Load(string _path, Type _type)
        {
            string _file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".prefab");
            return GameObject.LoadPrefab(Path.GetFileName(_path), File.ReadAllLines(_file));
        }
    }

    public class WWWForm
    {
        internal Dictionary<string, string> mFields = new Dictionary<string, string>();

        public void AddField(string _fieldName, string _value)
        {
            mFields[_fieldName] = _value;
        }
    }

    // Posts the form when made and holds the answer, so yielding it waits for nothing; a failure is kept in error, not thrown.
    public class WWW
    {
        private static HttpClient mClient = new HttpClient();

        public string text = "";
        public string error;

        public WWW(string _url, WWWForm _form)
        {
            try
            {
                HttpResponseMessage _response = mClient.PostAsync(_url, new FormUrlEncodedContent(_form.mFields)).Result;
                text = _response.Content.ReadAsStringAsync().Result;
                if (!_response.IsSuccessStatusCode)
                    error = (int)_response.StatusCode + " " + _response.ReasonPhrase;
            }
            catch (AggregateException _exception)
            {
                error = _exception.InnerException.Message;
            }
        }

        public static string UnEscapeURL(string _value)
        {
            return WebUtility.UrlDecode(_value);
        }
    }
}
