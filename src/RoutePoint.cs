/// <summary>
/// Holds one recorded sample of position, rotation, velocity, acceleration and steering, and
/// renders it as one text line: spaces split components within pos, rot and vel, semicolons split
/// groups, and invariant culture keeps a dot as decimal separator.
/// </summary>
public class RoutePoint
{
    /// <summary>
    /// ToString leaves recTime out of the text.
    /// </summary>
    public float recTime;
    public UnityEngine.Vector3 pos;
    public UnityEngine.Quaternion rot;
    public UnityEngine.Vector3 vel;
    public float accel;
    public float steer;
    /// <summary>
    /// Each value keeps at most two decimals with trailing zeros dropped, e.g. pos (1.5, 2, -3.456)
    /// becomes "1.5 2 -3.46".
    /// </summary>
    public override string ToString()
	{
		
		string r = string.Empty;
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", pos.x) + " ";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", pos.y) + " ";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", pos.z) + ";";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", rot.x) + " ";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", rot.y) + " ";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", rot.z) + " ";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", rot.w) + ";";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", vel.x) + " ";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", vel.y) + " ";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", vel.z) + ";";
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", accel) + ";";
		// No separator follows steer, so there are five groups and four semicolons.
		r += string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##}", steer);

		return r;
	}
}
