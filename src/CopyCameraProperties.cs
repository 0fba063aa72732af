using UnityEngine;

/// <summary>
/// Each frame copies another camera's transform, orthographic size and clip planes onto this
/// object's camera so that both keep the same view; other camera settings are not copied.
/// </summary>
public class CopyCameraProperties : MonoBehaviour
{
    public Camera originalCamera;

    private Camera currentCamera;

    void Start()
    {
        currentCamera = transform.GetComponent<Camera>();
    }

    void Update()
    {
        currentCamera.transform.position = originalCamera.transform.position;
        currentCamera.transform.rotation = originalCamera.transform.rotation;
        currentCamera.transform.localScale = originalCamera.transform.localScale;
        currentCamera.orthographicSize = originalCamera.orthographicSize;
        currentCamera.nearClipPlane = originalCamera.nearClipPlane;
        currentCamera.farClipPlane = originalCamera.farClipPlane;
    }
}
