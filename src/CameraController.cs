using UnityEngine;

/// <summary>
/// Moves the world camera at once or over a time.
/// </summary>
public class CameraController : MonoBehaviour
{
    private Camera _camera = null;

    private Vector3 _to_position;
    private Quaternion _to_rotation;
    private float _to_field_of_view;
    // Seconds left of each move; 0 when none.
    private float _position_time = 0f;
    private float _rotation_time = 0f;
    private float _field_of_view_time = 0f;

    public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
    public float fieldOfView { get { return cam.fieldOfView; } set { cam.fieldOfView = value; } }

    private Camera cam
    {
        get
        {
            if (_camera == null) _camera = GetComponent<Camera>();
            return _camera;
        }
    }

    public void SetPosition(Vector3 value, float time)
    {
        _to_position = value;
        _position_time = time;
        if (time <= 0f) position = value;
    }

    public void SetRotation(Quaternion value, float time)
    {
        _to_rotation = value;
        _rotation_time = time;
        if (time <= 0f) rotation = value;
    }

    public void SetFieldOfView(float value, float time)
    {
        _to_field_of_view = value;
        _field_of_view_time = time;
        if (time <= 0f) fieldOfView = value;
    }

    // Stops every move in progress.
    public void reset()
    {
        _position_time = 0f;
        _rotation_time = 0f;
        _field_of_view_time = 0f;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (_position_time > 0f)
        {
            position = Vector3.Lerp(position, _to_position, Mathf.Min(1f, dt / _position_time));
            _position_time -= dt;
        }
        if (_rotation_time > 0f)
        {
            rotation = Quaternion.Lerp(rotation, _to_rotation, Mathf.Min(1f, dt / _rotation_time));
            _rotation_time -= dt;
        }
        if (_field_of_view_time > 0f)
        {
            fieldOfView = Mathf.Lerp(fieldOfView, _to_field_of_view, Mathf.Min(1f, dt / _field_of_view_time));
            _field_of_view_time -= dt;
        }
    }
}
