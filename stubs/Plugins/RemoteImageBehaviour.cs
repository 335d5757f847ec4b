// Replacement for the image downloader plug-in: downloads an image and shows it on the object's Image.
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace ImageDownloader
{
    public class RemoteImageBehaviour : MonoBehaviour
    {
        /// <summary>
        /// A failed download leaves the Image as it was.
        /// </summary>
        public void Load(string url, bool useCache)
        {
            StartCoroutine(Download(url));
        }

        IEnumerator Download(string url)
        {
            UnityWebRequest www = UnityWebRequest.Get(url);
            yield return www.SendWebRequest();
            Texture2D texture = new Texture2D(1, 1);
            if (!string.IsNullOrEmpty(www.error) || !texture.LoadImage(www.downloadHandler.data))
            {
                Debug.Log("image download failed: " + url);
                yield break;
            }
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = Path.GetFileNameWithoutExtension(url);
            GetComponent<Image>().sprite = sprite;
        }
    }
}
