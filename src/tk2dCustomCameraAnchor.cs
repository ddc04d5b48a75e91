/*
 * Keeps the transform pinned to one of nine anchor points of a camera's screen area, choosing the
 * landscape or portrait anchor from the orientation reported by OrientationManager. The position
 * is recomputed in Start, on each orientation event and again every LateUpdate, also in edit mode.
 * With a non-perspective tk2dCamera, the anchor is written as a local position inside that
 * camera's ScreenExtents. Otherwise the pixel corner is converted to a world point through the
 * Unity camera, and the current local z is kept as the depth.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("2D Toolkit/Camera/tk2dCustomCameraAnchor")]
/// <summary>
/// Anchors the transform to the screen
/// </summary>
public class tk2dCustomCameraAnchor: MonoBehaviour 
{
    /// <summary>
    /// Legacy integer anchor, where -1 means nothing is pending. Any other value is converted once
    /// into _landscapeAnchorPoint by the LandscapeAnchorPoint getter.
    /// </summary>
    [HideInInspector]
    int landscapeAnchor = -1;
	[SerializeField] tk2dBaseSprite.Anchor _landscapeAnchorPoint = tk2dBaseSprite.Anchor.UpperLeft;
    /// <summary>
    /// Legacy portrait anchor, handled the same way by PortraitAnchorPoint.
    /// </summary>
    [HideInInspector]
	int portraitAnchor = -1;

	[SerializeField] tk2dBaseSprite.Anchor _portraitAnchorPoint = tk2dBaseSprite.Anchor.UpperLeft;
    
    [SerializeField] Camera _anchorCamera;
    /// <summary>
    /// Camera that _anchorTk2dCamera was last looked up for; the AnchorCamera setter clears it so
    /// the next read searches again.
    /// </summary>
    Camera _anchorCameraCached = null;
    tk2dCamera _anchorTk2dCamera;
    Transform _myTransform;
    /// <summary>
    /// Defaults to Unknown until the first event arrives, and in edit mode it never gets one.
    /// </summary>
    ScreenOrientation orientation;
    
    /// <summary>
    /// Camera used for anchoring
    /// </summary>
    public Camera AnchorCamera
    {
        get { return _anchorCamera; }
        set 
        {
            _anchorCamera = value;
            _anchorCameraCached = null;
        }
    }
    
    tk2dCamera AnchorTk2dCamera
    {
        get
        {
            // The component search runs only after the assigned camera differs from the one last
            // looked up.
            if (_anchorCameraCached != _anchorCamera)
            {
                _anchorTk2dCamera = _anchorCamera.GetComponent<tk2dCamera>();
                _anchorCameraCached = _anchorCamera;
            }
            return _anchorTk2dCamera;
        }
    }
    
	/// <summary>
	/// Anchor to be used when screen is landscape
	/// </summary>
	public tk2dBaseSprite.Anchor LandscapeAnchorPoint 
    {
		get {
			// Because enums can't be initialized to -1
			if (landscapeAnchor != -1) {
				// Fallback from old system based on int values
				if (landscapeAnchor >= 0 && landscapeAnchor <= 2) {
					// Legacy values 0-2 and 6-8 are swapped by six, so old 1 becomes enum value 7
					// and old 7 becomes 1; any other value is cast unchanged.
					_landscapeAnchorPoint = (tk2dBaseSprite.Anchor)(landscapeAnchor + 6);				
				}
				else if (landscapeAnchor >= 6 && landscapeAnchor <= 8) {
					_landscapeAnchorPoint = (tk2dBaseSprite.Anchor)(landscapeAnchor - 6);
				}			
				else {
					_landscapeAnchorPoint = (tk2dBaseSprite.Anchor)landscapeAnchor;
				}
				// -1 meaning that the fallback has been transferred
				landscapeAnchor = -1;
			}


			return _landscapeAnchorPoint;
		}
		set {
			_landscapeAnchorPoint = value;
		}
	}
	/// <summary>
	/// Anchor to be used when screen is portrait
	/// </summary>
	public tk2dBaseSprite.Anchor PortraitAnchorPoint {
		get {
			// Because enums can't be initialized to -1
			if (portraitAnchor != -1) {
				// Fallback from old system based on int values
				if (portraitAnchor >= 0 && portraitAnchor <= 2) {
					// Same remapping as the landscape getter.
					_portraitAnchorPoint = (tk2dBaseSprite.Anchor)(portraitAnchor + 6);				
				}
				else if (portraitAnchor >= 6 && portraitAnchor <= 8) {
					_portraitAnchorPoint = (tk2dBaseSprite.Anchor)(portraitAnchor - 6);
				}				
				else {
					_portraitAnchorPoint = (tk2dBaseSprite.Anchor)portraitAnchor;
				}
				// -1 meaning that the fallback has been transferred
				portraitAnchor = -1;
			}
			return _portraitAnchorPoint;
		}
		set {
			_portraitAnchorPoint = value;
		}
	}
    
    /// <summary>
    /// Returns the transform. Performance optimization.
    /// </summary>
    Transform myTransform 
    {
        get 
        {
            if (_myTransform == null)
                _myTransform = transform;
            
            return _myTransform; 
        }
    }
    
    void Awake()
    {
        if (Application.isPlaying)
        {
            // Subscribes only while playing, then applies the current orientation at once.
            // OnDestroy removes the same handler from this static event so that it stops calling a
            // destroyed component.
            OrientationManager.orientationChanged += OrientationChanged;
            OrientationChanged(OrientationManager.GetOrientation());
        }
    }
    
    void OnDestroy()
    {
        if (Application.isPlaying)
            OrientationManager.orientationChanged -= OrientationChanged;
    }
    
	// Use this for initialization
	void Start () 
    {
		// Also runs in edit mode, where no orientation event is subscribed.
		UpdateTransform();		
	}
	
    void OrientationChanged(ScreenOrientation _orientation)
    {
        orientation = _orientation;
        UpdateTransform();	
    }
    
	void UpdateTransform()
    {   
		// Reading either anchor getter also converts any pending legacy integer.
		tk2dBaseSprite.Anchor anchor = LandscapeAnchorPoint;
        
        ScreenOrientation orient = orientation;
        // Unknown falls back to aspect ratio: 1024x768 counts as landscape, 768x1024 as portrait,
        // and a square screen as landscape.
        if (orient == ScreenOrientation.Unknown)
            orient = (Screen.width >= Screen.height)?ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
		
        if (orient == ScreenOrientation.Portrait || orient == ScreenOrientation.PortraitUpsideDown)
			anchor = PortraitAnchorPoint;
		
        // Without a camera the transform is left where it is.
        if (AnchorCamera == null)
            return;
        
        Vector3 anchorCameraPos = myTransform.localPosition;
        
        tk2dCamera anchorCameraSize = null;
        // A perspective tk2dCamera is treated like a plain camera and takes the ScreenToWorldPoint
        // path below.
        if (AnchorTk2dCamera != null && AnchorTk2dCamera.CameraSettings.projection != tk2dCameraSettings.ProjectionType.Perspective)
            anchorCameraSize = AnchorTk2dCamera;
        
        Rect screenExtents = new Rect();
        
        if (anchorCameraSize != null)
        {
            // These extents are later written as localPosition without any conversion to world
            // space.
            screenExtents = anchorCameraSize.ScreenExtents;
        }
        else
        {
            // Pixel rect of the camera, for example 0,0 to 1280,720 for a 1280x720 viewport.
            screenExtents.Set(0, 0, AnchorCamera.pixelWidth, AnchorCamera.pixelHeight);
        }
        
        float bottom = screenExtents.yMin;
        float top = screenExtents.yMax;
        // For a span of 0 to 720, midY is 360.
        float midY = (top + bottom) * 0.5f;
        
        float left = screenExtents.xMin;
        float right = screenExtents.xMax;
        float midX = (left + right) * 0.5f;
        
        Vector3 localPos = Vector3.zero;
        
        // Each case keeps the current local z. An anchor value outside these nine cases leaves
        // localPos at zero.
        switch (anchor)
        {
            case tk2dBaseSprite.Anchor.UpperLeft:
                localPos = new Vector3(left, top, anchorCameraPos.z);
                break;
            case tk2dBaseSprite.Anchor.UpperCenter:
                localPos = new Vector3(midX, top, anchorCameraPos.z);
                break;
            case tk2dBaseSprite.Anchor.UpperRight:
                localPos = new Vector3(right, top, anchorCameraPos.z);
                break;
            case tk2dBaseSprite.Anchor.MiddleLeft:
                localPos = new Vector3(left, midY, anchorCameraPos.z);
                break;
            case tk2dBaseSprite.Anchor.MiddleCenter:
                localPos = new Vector3(midX, midY, anchorCameraPos.z);
                break;
            case tk2dBaseSprite.Anchor.MiddleRight:
                localPos = new Vector3(right, midY, anchorCameraPos.z);
                break;
            case tk2dBaseSprite.Anchor.LowerLeft:
                localPos = new Vector3(left, bottom, anchorCameraPos.z);
                break;
            case tk2dBaseSprite.Anchor.LowerCenter:
                localPos = new Vector3(midX, bottom, anchorCameraPos.z);
                break;
            case tk2dBaseSprite.Anchor.LowerRight:
                localPos = new Vector3(right, bottom, anchorCameraPos.z);
                break;
        }
        
        if (anchorCameraSize == null)
        {
            // For example, UpperRight on 1280x720 with z 10 maps screen point (1280,720,10) to the
            // world point at that corner, 10 units in front of the camera.
            Vector3 wp = AnchorCamera.ScreenToWorldPoint(localPos);
            // Writes the position only when it differs, so a frame with no movement leaves the
            // transform untouched.
            if (myTransform.position != wp)
                myTransform.position = wp;
        }
        else
        {
            if (myTransform.localPosition != localPos)
                myTransform.localPosition = localPos;
        }
    }
    
    /// <summary>
    /// Forces update of transform. Use ONLY if you changed the camera settings after awake and you need it reposited immediately
    /// </summary>
    public void ForceUpdateTransform()
    {
        UpdateTransform();
    }
    
	void LateUpdate () 
    {
		// Runs every frame so that camera or screen-size changes are followed even without an
		// orientation event.
		UpdateTransform();
	}
}
