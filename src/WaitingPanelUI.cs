using UnityEngine;

public class WaitingPanelUI : MonoBehaviour
{
    public Transform loadingImage;
    private void OnEnable()
    {
        StartRotation();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void StartRotation()
    {
       // One full turn every 10 seconds. OnCompleteImageRotation restarts it, so it keeps spinning
       // until stopped.
       RotateImage(0, -360, 10);
    }

    void RotateImage(float from, float to, float _time)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", _time, "onupdatetarget", this.gameObject, "onupdate", "ImageRotation", "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteImageRotation", "oncompletetarget", this.gameObject));
    }
    void ImageRotation(float newValue)
    {
        loadingImage.localRotation = Quaternion.Euler(0, 0 ,newValue);
    }
    void OnCompleteImageRotation()
    {
       StartRotation();
    }

    private void OnDestroy()
    {
        iTween.Stop(gameObject);
    }
    /// <summary>
    /// Stops only this panel's spin, the tween on its own object. OnEnable starts it again.
    /// </summary>
    private void OnDisable()
    {
        iTween.Stop(gameObject);
    }

}
