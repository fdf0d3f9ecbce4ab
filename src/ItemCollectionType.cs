/// <summary>
/// Two values, head and body, naming a kind of item collection.
/// </summary>
public enum ItemCollectionType {
	head,
	body
}
