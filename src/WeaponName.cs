/// <summary>
/// Four weapon names; with no values given, they run 0 to 3.
/// </summary>
public enum WeaponName {
	sword,
	shotgun1,
	shotgun2,
	shotgun3,
}
