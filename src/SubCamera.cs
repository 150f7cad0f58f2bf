/*
 * Keeps a second camera's field of view and clip planes equal to the main camera's, copying them
 * at the end of every frame while the object is active.
 */
using UnityEngine;
using System.Collections;

public class SubCamera : MonoBehaviour 
{
    [SerializeField] private Camera _main_camera = null;
    [SerializeField] private Camera _sub_camera = null;

    void Start()
    {
        StartCoroutine (main_loop ());
    }

    IEnumerator main_loop()
    {
        while (true) {
            _sub_camera.fieldOfView = _main_camera.fieldOfView;
            _sub_camera.nearClipPlane = _main_camera.nearClipPlane;
            _sub_camera.farClipPlane = _main_camera.farClipPlane;
            yield return new WaitForEndOfFrame ();
        }
    }
}
