/*
 * Electric arcs drawn from a tower to its target while the animation runs.
 */
public class ElectricAnimation : AnimationController
{
}
