/// <summary>
/// Kinds of pickup a Coin component can be given: plain coin, badge or super badge.
/// </summary>
public enum CollectibleType {
	normalCollectible,
	badge,
	superBadge
}
