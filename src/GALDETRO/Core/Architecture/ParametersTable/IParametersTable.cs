/*
 * A table of parameters that IParametersTableChangeListener is told about when it changes.
 */
namespace GALDETRO.Core.Architecture.ParametersTable
{
    public interface IParametersTable
    {
    }
}
