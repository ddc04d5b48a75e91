/*
 * On Awake, points the sibling tk2dCustomCameraAnchor at the main camera.
 */
using UnityEngine;

public class tk2dCustomCameraAnchorCameraSetter : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.GetComponent<tk2dCustomCameraAnchor>().AnchorCamera = Camera.main;
    }
}
