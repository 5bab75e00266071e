/// <summary>
/// A weapon offered at a discount; id is its gun number.
/// </summary>
public class WeaponInfo {
    public long id;
}
