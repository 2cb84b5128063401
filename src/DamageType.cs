// The attack classes, in the order of the class switch in csPositionSlot; the int value is the
// attackTypeEnum column of the synastry table.
public enum DamageType {
	one_hand,
	two_handed,
	bow,
	dual,
	punch,
	spear,
	ss
}
