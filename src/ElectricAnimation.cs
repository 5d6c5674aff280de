/*
 * Electric arcs drawn from a tower to its target while the animation runs: a jagged bolt that
 * flickers, as Lighting draws it.
 */
public class ElectricAnimation : Lighting
{
}
