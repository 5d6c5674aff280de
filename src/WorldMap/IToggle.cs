/// <summary>
/// A component that shows whether its ToggleMemberController is selected.
/// </summary>
public interface IToggle
{
    void Selected();

    void UnSelected();
}
