/*
 * Holds an IContextValuesProvider that Set stores and Get returns.
 */
namespace ICE.Infrastructure
{
    public interface IContextProvider
    {
        void Set(IContextValuesProvider provider);
        IContextValuesProvider Get();
    }
}
