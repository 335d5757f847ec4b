// Stand-in for the Unity engine's UI, events, input events, scene loading and web requests. The UI
// components only hold their values.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        // Persistent calls come from layouts: a component and a method name.
        internal List<(Object target, string method)> persistent = new List<(Object, string)>();

        internal UnityEventBase Copy(Func<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var call in persistent) copy.persistent.Add((map(call.target), call.method));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var call in persistent.ToArray())
                if (call.target != null) Engine.Send(call.target, call.method);
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        [SerializeField] float fill = 1;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public bool shouldHideMobileInput;
        public UnityEvent onEndEdit = new UnityEvent();

        // Focus only: the player's type command fills the field.
        public void ActivateInputField() { }
    }

    /// <summary>
    /// Setting horizontalNormalizedPosition here only stores the number; in Unity it moves the
    /// content.
    /// </summary>
    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
        public void StopMovement() { }
    }

    /// <summary>
    /// This stub lays out nothing; Unity's grid places the children by cell size, spacing and
    /// padding.
    /// </summary>
    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize, spacing;
        public RectOffset padding = new RectOffset();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position, delta;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is built at the start of the next frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
            return Engine.sceneLoading = new AsyncOperation();
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    // Hands on to System.Net.Http: the whole request is made when SendWebRequest is called.
    public class UnityWebRequest
    {
        /// <summary>
        /// Every request here has a 10 second timeout; Unity's timeout is 0 by default, meaning
        /// none.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        HttpRequestMessage request;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public string error;
        public float downloadProgress;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { request = new HttpRequestMessage(HttpMethod.Get, uri) };

        public static UnityWebRequest Post(string uri, string postData, string contentType) => new UnityWebRequest
        {
            request = new HttpRequestMessage(HttpMethod.Post, uri) { Content = new StringContent(postData, Encoding.UTF8, contentType) }
        };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                // Offline, this stub fails every request; in Unity, internetReachability only
                // reports the connection and does not block requests.
                if (Application.internetReachability == NetworkReachability.NotReachable) throw new HttpRequestException("Cannot resolve destination host");
                using HttpResponseMessage response = client.Send(request);
                downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
                downloadProgress = 1;
                if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { done = true };
        }
    }
}
