/// <summary>
/// A full-screen menu that its controller sets up once, in menu order.
/// </summary>
public interface IMenu
{
    void Init();
}
