/// <summary>
/// Something the player's attack can hit.
/// </summary>
public interface ICanHited {
    void GetHit();
}
