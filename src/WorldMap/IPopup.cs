/// <summary>
/// A popup that can be opened, closed and switched between the two.
/// </summary>
public interface IPopup
{
    void Open();

    void Close();

    void Toggle();
}
