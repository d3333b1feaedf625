using UnityEngine;

/// <summary>
/// Panel that slides in from offset when enabled or on INMove, and back out on OUTMove or when
/// OUT_move is set. It moves in unscaled time, so it also slides while paused, and stays active.
/// </summary>
public class MoveUI : MonoBehaviour
{
    public Vector3 offset = new Vector3(0, -1000, 0);
    public float speed = 4000;
    public bool OUT_move;
    Vector3 inPosition;
    Vector3 target;

    void Awake()
    {
        inPosition = transform.localPosition;
    }

    void OnEnable()
    {
        INMove();
    }

    public void INMove()
    {
        transform.localPosition = inPosition + offset;
        target = inPosition;
    }

    public void OUTMove()
    {
        target = inPosition + offset;
    }

    void Update()
    {
        if (OUT_move)
        {
            OUT_move = false;
            OUTMove();
        }
        Vector3 gap = target - transform.localPosition;
        float step = speed * Time.unscaledDeltaTime;
        transform.localPosition = gap.magnitude <= step ? target : transform.localPosition + gap.normalized * step;
    }
}
