using UnityEngine;

/// <summary>
/// On-screen stick read through the "Horizontal" and "Vertical" input axes; AxisOptions limits
/// which of them count.
/// </summary>
public class Joystick : MonoBehaviour
{
    [SerializeField] private AxisOptions _axisOptions = AxisOptions.Both;

    public float Horizontal => _axisOptions == AxisOptions.Vertical ? 0 : Input.GetAxis("Horizontal");
    public float Vertical => _axisOptions == AxisOptions.Horizontal ? 0 : Input.GetAxis("Vertical");
    public Vector2 Direction => new Vector2(Horizontal, Vertical);

    public AxisOptions AxisOptions
    {
        get => _axisOptions;
        set => _axisOptions = value;
    }
}
