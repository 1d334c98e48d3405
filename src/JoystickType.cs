/// <summary>
/// Names three joystick modes as enum values: fixed, floating and dynamic.
/// </summary>
public enum JoystickType
{
	Fixed,
	Floating,
	Dynamic
}
