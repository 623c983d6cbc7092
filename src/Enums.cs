public enum DirectionBounce {
	Left,
	Right
}

public enum BounceBeginType {
	Normal,
	Big
}

public enum CoinType {
	Simple,
	Big
}
