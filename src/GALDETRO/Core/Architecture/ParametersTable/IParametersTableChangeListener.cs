/*
 * A callback that receives the parameters table that changed.
 */
namespace GALDETRO.Core.Architecture.ParametersTable
{
    public interface IParametersTableChangeListener
    {
        void OnParametersTableChanged(IParametersTable parametersTable);
    }
}
