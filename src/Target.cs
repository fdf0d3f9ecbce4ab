/// <summary>
/// Four values: empty, legs, head and body; default(Target) is empty.
/// </summary>
public enum Target {
	empty,
	legs,
	head,
	body
}
