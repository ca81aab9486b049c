/// <summary>
/// Six named choices with implicit values 0 through 5, in declaration order.
/// </summary>
public enum BlendMode { Copy, Multiply, MultiplyDouble, Add, AddSmoooth, Blend }
