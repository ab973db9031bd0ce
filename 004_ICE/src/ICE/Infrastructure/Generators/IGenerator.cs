/*
 * Produces a value of type T on each Generate call.
 */
namespace ICE.Infrastructure.Generators
{
    public interface IGenerator<T>
    {
        T Generate();        
    }
}
