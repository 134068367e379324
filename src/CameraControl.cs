/*
 * Keeps an orthographic camera rig centred on every active object tagged "Player" and zoomed so
 * they all fit on screen. Start collects the tagged transforms once. Each FixedUpdate first
 * recomputes m_DesiredPosition, then smooth-damps the rig toward it and the orthographic size
 * toward a fitted size. FindRequiredSize measures from m_DesiredPosition, so FindAveragePosition
 * must run before it. SetStartPositionAndSize applies both results at once, with no damping.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public float m_DampTime = 0.2f;                 
    public float m_ScreenEdgeBuffer = 4f;           
    public float m_MinSize = 6.5f;     

    public float m_MaxSize = 12f;
    public Vector3 offsetPosition;

    /// <summary>
    /// Filled once in Start, so objects tagged "Player" after that are not tracked.
    /// </summary>
    private Transform[] m_Targets;                  
    private Camera m_Camera;                        
    private float m_ZoomSpeed;                      
    private Vector3 m_MoveVelocity;                 
    private Vector3 m_DesiredPosition;              

    private void Start()
    {
        m_Camera = GetComponentInChildren<Camera>();
        GameObject[] go = GameObject.FindGameObjectsWithTag("Player");

        m_Targets = new Transform[go.Length];

        for (int i = 0; i < go.Length; i++)
        {
            m_Targets[i] = go[i].transform;
        }
    }

    private void FixedUpdate()
    {
        Move();
        Zoom();
    }

    private void Move()
    {
        FindAveragePosition();

        transform.position = Vector3.SmoothDamp(transform.position, m_DesiredPosition, ref m_MoveVelocity, m_DampTime);
    }
    public Vector3 GetDesiredCameraPosition()
    {
        return m_DesiredPosition;
    }

    private void FindAveragePosition()
    {
        Vector3 averagePos = new Vector3();
        int numTargers = 0;

        for (int i = 0; i < m_Targets.Length; i++)
        {
            // Inactive targets are skipped here and in FindRequiredSize, so they neither pull the
            // centre nor widen the view.
            if (!m_Targets[i].gameObject.activeSelf)
                continue;

            averagePos += m_Targets[i].position;
            numTargers++;
        }

        // With no active targets the sum stays zero, so the desired point becomes the origin at
        // rig height minus offsetPosition.
        if (numTargers > 0)
            averagePos /= numTargers;

        // Keeps the rig's own height, so only the horizontal position follows the players.
        averagePos.y = transform.position.y;
        averagePos -= offsetPosition;

        m_DesiredPosition = averagePos;
    }

    private void Zoom()
    {
        float requiredSize = FindRequiredSize();
        m_Camera.orthographicSize = Mathf.SmoothDamp(m_Camera.orthographicSize, requiredSize, ref m_ZoomSpeed, m_DampTime);

    }

    private float FindRequiredSize()
    {
        // Both points are converted into the rig's local space, so x and y are measured along the
        // rig's own axes.
        Vector3 desiredLocalPos = transform.InverseTransformPoint(m_DesiredPosition);

        float size = 0f;
        for (int i = 0; i < m_Targets.Length; i++)
        {
            if (!m_Targets[i].gameObject.activeSelf)
                continue;
            Vector3 targetLocalPos = transform.InverseTransformPoint(m_Targets[i].position);

            Vector3 desiredPosToTarget = targetLocalPos - desiredLocalPos;

            // The size is a half-height. A vertical gap counts as it is.
            size = Mathf.Max(size, Mathf.Abs(desiredPosToTarget.y));

            // A horizontal gap is turned into half-height units by dividing by the aspect ratio.
            // For example, at aspect 1.78 a target 8 units to the side needs 4.5.
            size = Mathf.Max(size, Mathf.Abs(desiredPosToTarget.x) / m_Camera.aspect);
        }

        // The buffer is added before clamping. For example, 4.5 + 4 = 8.5 lies inside [6.5, 12],
        // so 8.5 is returned.
        size += m_ScreenEdgeBuffer;

        size = Mathf.Max(size, m_MinSize);
        size = Mathf.Min(size, m_MaxSize);

        return size;
    }

    public void SetStartPositionAndSize()
    {
        FindAveragePosition();

        // Snaps the rig straight to the target instead of damping, so there is no glide at the
        // start.
        transform.position = m_DesiredPosition;

        m_Camera.orthographicSize = FindRequiredSize();
    }
}
