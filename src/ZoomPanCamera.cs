using UnityEngine;

/// <summary>
/// On the main camera: a drag pans and the wheel zooms while allowed. The view stays inside the
/// boundaries and zooms between ZoomInLimitSize and the largest size the boundaries hold.
/// </summary>
public class ZoomPanCamera : MonoBehaviour
{
    public float LeftBoundary;
    public float RightBoundary;
    public float TopBoundary;
    public float BottomBoundary;
    public float ZoomInLimitSize;
    public float ZoomSpeed = 0.1f;

    public bool AllowPan = true;
    public bool AllowZoom = true;

    private Camera _camera;
    private Vector3? _dragWorldPos;

    public void Awake()
    {
        _camera = GetComponent<Camera>();
    }

    public void Update()
    {
        if (!Input.GetMouseButton(0) || !AllowPan)
        {
            _dragWorldPos = null;
        }
        else if (_dragWorldPos == null)
        {
            _dragWorldPos = GetTouchWorldPos();
        }
        else
        {
            // 잡은 지점이 손가락 아래에 머물도록 이동
            MoveTo(transform.position + ((Vector3)_dragWorldPos - GetTouchWorldPos()));
        }

        if (AllowZoom && Input.mouseScrollDelta.y != 0)
        {
            _camera.orthographicSize = Mathf.Clamp(_camera.orthographicSize * (1f - Input.mouseScrollDelta.y * ZoomSpeed), ZoomInLimitSize, GetZoomOutLimitSize());
            MoveTo(transform.position);
        }
    }

    private Vector3 GetTouchWorldPos()
    {
        return _camera.ScreenToWorldPoint(Input.mousePosition);
    }

    private float GetZoomOutLimitSize()
    {
        return Mathf.Min((TopBoundary - BottomBoundary) * 0.5f, (RightBoundary - LeftBoundary) * 0.5f / _camera.aspect);
    }

    public void MoveToCenter(bool immediately)
    {
        Vector3 center = new Vector3((LeftBoundary + RightBoundary) * 0.5f, (TopBoundary + BottomBoundary) * 0.5f, transform.position.z);

        if (immediately)
        {
            transform.position = center;
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", center, "time", 0.3f));
        }
    }

    /// <summary>
    /// Centres the view on the point as far as the boundaries let it.
    /// </summary>
    public void MoveTo(Vector3 position)
    {
        float halfWidth = Mathf.Min(_camera.orthographicSize * _camera.aspect, (RightBoundary - LeftBoundary) * 0.5f);
        float halfHeight = Mathf.Min(_camera.orthographicSize, (TopBoundary - BottomBoundary) * 0.5f);

        transform.position = new Vector3(Mathf.Clamp(position.x, LeftBoundary + halfWidth, RightBoundary - halfWidth),
            Mathf.Clamp(position.y, BottomBoundary + halfHeight, TopBoundary - halfHeight), transform.position.z);
    }

    /// <summary>
    /// Zooms so that a world length fills the view's height (vertical) or width.
    /// </summary>
    public void ZoomWorldCoord(float length, bool vertical)
    {
        _camera.orthographicSize = vertical ? length * 0.5f : length * 0.5f / _camera.aspect;
    }
}
